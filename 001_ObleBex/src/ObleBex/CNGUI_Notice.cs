namespace ObleBex
{
	public class CNGUI_Notice
	{
	}
}
