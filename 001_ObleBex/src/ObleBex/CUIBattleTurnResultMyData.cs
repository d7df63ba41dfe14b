namespace ObleBex
{
	public class CUIBattleTurnResultMyData
	{
	}
}
