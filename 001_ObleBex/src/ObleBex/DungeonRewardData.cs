namespace ObleBex
{
	public class DungeonRewardData
	{
	}
}
