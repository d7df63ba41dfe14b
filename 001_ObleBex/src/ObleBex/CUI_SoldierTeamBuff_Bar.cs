namespace ObleBex
{
	public class CUI_SoldierTeamBuff_Bar
	{
	}
}
