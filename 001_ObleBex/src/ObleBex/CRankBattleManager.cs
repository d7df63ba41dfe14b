namespace ObleBex
{
	public class CRankBattleManager
	{
	}
}
