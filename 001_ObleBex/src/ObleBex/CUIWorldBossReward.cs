namespace ObleBex
{
	public class CUIWorldBossReward
	{
	}
}
