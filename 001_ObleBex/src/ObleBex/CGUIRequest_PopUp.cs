namespace ObleBex
{
	public class CGUIRequest_PopUp
	{
	}
}
