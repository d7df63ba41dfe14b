namespace ObleBex
{
	public class CGUIMainStatus
	{
	}
}
