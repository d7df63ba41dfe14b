using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// Row of the daily achievement list: icon, name, goal and reward, with a claim button while
	/// the achievement is reached and not yet rewarded.
	/// </summary>
	public class COneDayAchievementPrefab_Bar : cUIScrollListBase
	{
		// The achievement shown.
		public CAchievement SaveData;

		private GameObject MemRoot;
		private UITexture MemIcon;
		private UILabel MemName;
		private UILabel MemGoal;
		private UILabel MemReward;
		private GameObject MemRewardBtn;
		private GameObject MemComplete;

		/// <summary>
		/// This row's place in the daily list, where the claim is recorded.
		/// </summary>
		public UIListItem ListItem
		{
			get
			{
				UIListItem item = new UIListItem();
				item.Target = gameObject;
				item.Index = CAchievementManager.GetInstance.MemOneDayAchievement.IndexOf(SaveData);
				return item;
			}
		}

		private void FindObject()
		{
			MemRoot = gameObject;
			Transform root = transform;
			MemIcon = root.FindChild("Icon").GetComponent<UITexture>();
			MemName = root.FindChild("Name").GetComponent<UILabel>();
			MemGoal = root.FindChild("Goal").GetComponent<UILabel>();
			MemReward = root.FindChild("Reward").GetComponent<UILabel>();
			MemRewardBtn = root.FindChild("RewardBtn").gameObject;
			MemComplete = root.FindChild("Complete").gameObject;
		}

		public void SetData(CAchievement data_, UIEventListener.VoidDelegate reward_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			SaveData = data_;
			MemIcon.sellectTextureNum = data_.MemIcon;
			MemName.text = data_.MemName;
			MemGoal.text = data_.MemSuccessValue.ToString();
			MemReward.text = data_.MemIndemnification.ToString();

			MemRewardBtn.SetActive(ObleBex.eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS == data_.MemStatus);
			MemComplete.SetActive(ObleBex.eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD == data_.MemStatus);

			UIEventListener.Get(MemRewardBtn).parameter = this;
			UIEventListener.Get(MemRewardBtn).onClick = reward_;
		}
	}
}
