namespace ObleBex
{
	public class CWorldBossManager
	{
	}
}
