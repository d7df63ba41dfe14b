namespace ObleBex
{
	public class CGUIInventoryAlarmPopup
	{
	}
}
