namespace ObleBex
{
	public class CGUIInfoPopup
	{
	}
}
