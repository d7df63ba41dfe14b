using System.Collections.Generic;
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// Row of the achievement list: icon, name, count toward the goal and reward. The claim button
	/// shows while the achievement is reached and not yet rewarded; a completed list shows no button.
	/// </summary>
	public class CAchievementPrefab_Bar : cUIScrollListBase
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
		/// This row's place in its list (GetList), where the claim is recorded.
		/// </summary>
		public UIListItem ListItem
		{
			get
			{
				UIListItem item = new UIListItem();
				item.Target = gameObject;
				item.Index = GetList().IndexOf(SaveData);
				return item;
			}
		}

		// The progress list; the daily row uses the daily list.
		protected virtual List<CAchievement> GetList()
		{
			return CAchievementManager.GetInstance.MemProgressAchievement;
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

		/// <summary>
		/// complete_ marks a row of the completed list. reward_ gets this row as its data.
		/// </summary>
		public void SetData(CAchievement data_, bool complete_, UIEventListener.VoidDelegate reward_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			SaveData = data_;
			MemIcon.sellectTextureNum = data_.MemIcon;
			MemName.text = data_.MemName;
			MemGoal.text = data_.MemValue + " / " + data_.MemSuccessValue;
			MemReward.text = data_.MemIndemnification.ToString();

			bool claimable = false == complete_ && ObleBex.eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS == data_.MemStatus;
			MemRewardBtn.SetActive(claimable);
			MemComplete.SetActive(complete_ || ObleBex.eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD == data_.MemStatus);

			UIEventListener.Get(MemRewardBtn).parameter = this;
			UIEventListener.Get(MemRewardBtn).onClick = reward_;
		}
	}
}
