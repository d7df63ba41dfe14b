namespace ObleBex
{
	public class CUI_DungeonEnterPopup
	{
	}
}
