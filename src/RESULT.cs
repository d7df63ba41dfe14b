/// <summary>
/// The icon that CUIAchievementPopupWin.SetPopupData shows for a reward.
/// </summary>
public enum RESULT
{
	OK = 0,
	HONOROK = 1,
	CASHOK = 2,
	REWARD = 3,
}
