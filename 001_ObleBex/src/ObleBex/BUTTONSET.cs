namespace ObleBex
{
	public class BUTTONSET
	{
	}
}
