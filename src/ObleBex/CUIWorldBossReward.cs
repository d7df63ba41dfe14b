using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The world boss reward window ("WorldBossRewardWin"): the rewards of the room, one row each
	/// in drop target order (find, join, most damage, last hit).
	/// </summary>
	public class CUIWorldBossReward : INGUIWin
	{
		private const int ROW_COUNT = 4;

		private GameObject[] MemRow = new GameObject[ROW_COUNT];
		private UILabel[] MemName = new UILabel[ROW_COUNT];
		private UITexture[] MemIcon = new UITexture[ROW_COUNT];

		public override void Init()
		{
			base.Init();

			for (int i = 0; i < ROW_COUNT; ++i)
			{
				Transform row = MemWin.transform.FindChild("Reward/Slot" + i);
				if (null == row)
				{
					continue;
				}

				MemRow[i] = row.gameObject;

				Transform name = row.FindChild("Name");
				MemName[i] = (null == name) ? null : name.GetComponent<UILabel>();

				Transform icon = row.FindChild("Icon");
				MemIcon[i] = (null == icon) ? null : icon.GetComponent<UITexture>();
			}

			Transform ok = MemWin.transform.FindChild("Reward/OkBtn");
			if (null != ok)
			{
				UIEventListener.Get(ok.gameObject).onClick = CloseDelegate;
			}
		}

		public override void Open()
		{
			base.Open();

			List<CWorldBossRewardData_Data> list = CWorldBossRewardData.GetInstance.GetList();

			for (int i = 0; i < ROW_COUNT; ++i)
			{
				bool isshow = i < list.Count;

				if (null != MemRow[i])
				{
					MemRow[i].SetActive(isshow);
				}

				if (false == isshow)
				{
					continue;
				}

				if (null != MemName[i])
				{
					MemName[i].text = list[i].MemName;
				}
				if (null != MemIcon[i])
				{
					MemIcon[i].sellectTextureNum = list[i].MemTexNum;
				}
			}
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.CloseGUI("WorldBossRewardWin");

			// The rewards of a won fight are the last screen of the boss zone: the way on is the town.
			if (CFrameManager.GetInstance.CurrentFrame is CFrameWorldBoss)
			{
				CNGUIMngr.GetInstance.OpenSmallLoad();
				AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldLeave();
			}
		}
	}
}
