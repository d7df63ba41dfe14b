namespace ScrollList
{
	public class COneDayAchievementPrefab_Bar
	{
	}
}
