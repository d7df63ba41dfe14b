using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The ghost tower's back window: the floor to climb next with its reward, the enter button
	/// (it opens the dungeon entry window for the tower) and the achievement button with its new
	/// mark.
	/// </summary>
	public class CUITowerOfGhostsWinBack : INGUIWin
	{
		private UILabel MemFloor;
		private UILabel MemRewardText;
		private UITexture MemRewardImg;
		private GameObject MemAchNew;

		public override void Init()
		{
			base.Init();

			MemFloor = CClearCharacterInfo.Find<UILabel>(MemWin.transform, "Tower/Floor/text");
			MemRewardText = CClearCharacterInfo.Find<UILabel>(MemWin.transform, "Tower/Reward/text");
			MemRewardImg = CClearCharacterInfo.Find<UITexture>(MemWin.transform, "Tower/Reward/Img");

			SetClick("Tower/EnterBtn", EnterDelegate);
			SetClick("Tower/CloseBtn", CloseDelegate);
			SetClick("Tower/BottomMenu/Achievement", AchieveDelegate);

			Transform achnew = MemWin.transform.FindChild("Tower/BottomMenu/Achievement/New");
			MemAchNew = (null == achnew) ? null : achnew.gameObject;
		}

		private void SetClick(string path_, UIEventListener.VoidDelegate delegate_)
		{
			Transform child = MemWin.transform.FindChild(path_);
			if (null != child)
			{
				UIEventListener.Get(child.gameObject).onClick = delegate_;
			}
		}

		public override void Open()
		{
			base.Open();
			SetFloorData();
			SetAchievementActive();
		}

		/// <summary>
		/// Shows the floor to climb next and its reward.
		/// </summary>
		private void SetFloorData()
		{
			int floor = CPlayerManager.GetInstance.MyPlayerData.MemBestFloorTowerOfGhosts;

			if (null != MemFloor)
			{
				MemFloor.text = floor.ToString();
			}

			CTowerOfGhostsData data = COtherXMLParser.GetInstance.GetTowerOfGhostData(floor - 1);
			if (null != MemRewardText)
			{
				MemRewardText.text = (null == data) ? string.Empty : data.MemItemText;
			}
			if (null != MemRewardImg)
			{
				MemRewardImg.sellectTextureNum = (null == data) ? 0 : data.MemItemImgNumber;
			}
		}

		/// <summary>
		/// Shows the achievement button's new mark while an achievement waits for its reward.
		/// </summary>
		public void SetAchievementActive()
		{
			if (null == MemAchNew)
			{
				return;
			}

			MemAchNew.SetActive(CAchievementManager.GetInstance.AchievementIconAlim());
		}

		private void EnterDelegate(GameObject obj_, object data_)
		{
			CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = true;
			CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST;
			CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
		}

		private void AchieveDelegate(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.OpenGUI("AchievementWin");
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = false;
			Close();
		}
	}
}
