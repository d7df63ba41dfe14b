namespace ScrollList
{
	public class CAchievementPrefab_Bar
	{
	}
}
