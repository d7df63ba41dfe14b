namespace ObleBex
{
	public class CUIBattleTurnResultMyDataSkill
	{
	}
}
