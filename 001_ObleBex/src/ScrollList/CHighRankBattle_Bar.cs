namespace ScrollList
{
	public class CHighRankBattle_Bar
	{
	}
}
