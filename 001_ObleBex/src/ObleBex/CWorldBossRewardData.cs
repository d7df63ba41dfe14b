namespace ObleBex
{
	public class CWorldBossRewardData
	{
	}
}
