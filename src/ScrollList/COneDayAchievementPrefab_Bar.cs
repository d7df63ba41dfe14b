using System.Collections.Generic;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// Row of the daily achievement list: the achievement row, over the daily list, with a claim
	/// button while the achievement is reached and not yet rewarded.
	/// </summary>
	public class COneDayAchievementPrefab_Bar : CAchievementPrefab_Bar
	{
		protected override List<CAchievement> GetList()
		{
			return CAchievementManager.GetInstance.MemOneDayAchievement;
		}

		public void SetData(CAchievement data_, UIEventListener.VoidDelegate reward_)
		{
			SetData(data_, false, reward_);
		}
	}
}
