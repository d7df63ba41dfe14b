namespace ObleBex
{
	public class BattleMapInfoData
	{
	}
}
