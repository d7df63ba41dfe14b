/*
 * Shows the world boss result popup. SetData must run before Init: it stores the damage figures
 * and takes the boss level from the current room, and max HP and name from monster data. Init
 * picks the win or loss title from the remaining boss HP and fills each damage figure with its
 * share of max HP. The OK button either leaves straight for town or, after a kill, marks the room
 * and raises a popup that leads to town.
 */
using AsyncSocketSampleApp;
using UnityEngine;

namespace ObleBex
{
	public class CGUIWBRewardPopup : INGUIWin
	{
		private string MemBossName = string.Empty;

		private int MemBossLv;

		private int MemBossHp;

		private int MemBossMaxHp;

		private int MemMvpMaxDam;

		private int MemMyMaxDam;

		private int MemMyDam;

		public override bool BeforeLoading()
		{
			return true;
		}

		public void SetData(int mvpMaxDam_, int myMaxDam_, int myDam_, int bossHp_)
		{
			MemMvpMaxDam = mvpMaxDam_;
			MemMyMaxDam = myMaxDam_;
			MemMyDam = myDam_;
			// The level shown comes from MemNowRoom, while the monster lookup below uses
			// MemMyRoomInfo.level.
			MemBossLv = CWorldBossManager.GetInstance.MemNowRoom.level;
			MemBossHp = bossHp_;
			// The monster code is 9000 plus the room level, e.g. level 5 looks up 9005.
			int commonCode = 9000 + CWorldBossManager.GetInstance.MemMyRoomInfo.level;
			CMonsterData monsterData = COtherXMLParser.GetInstance.GetMonsterData(commonCode);
			MemBossMaxHp = monsterData.MemHp;
			MemBossName = monsterData.MemName;
		}

		public override void Init()
		{
			UIButton component = MemWin.transform.FindChild("Popup/btn_ok").GetComponent<UIButton>();
			UIEventListener.Get(component.gameObject).onClick = EnterDelegate;
			MemWin.transform.FindChild("Popup/LostTitle").gameObject.SetActive(value: true);
			MemWin.transform.FindChild("Popup/WinTitle").gameObject.SetActive(value: false);
			// Remaining HP of exactly 0 counts as a win; any other value keeps the loss title set
			// just above.
			if (MemBossHp == 0)
			{
				MemWin.transform.FindChild("Popup/LostTitle").gameObject.SetActive(value: false);
				MemWin.transform.FindChild("Popup/WinTitle").gameObject.SetActive(value: true);
			}
			MemWin.transform.FindChild("Popup/BossName").GetComponent<UILabel>().text = "LV." + MemBossLv + " " + MemBossName;
			MemWin.transform.FindChild("Popup/txtInfo1/txtDamage").GetComponent<UILabel>().text = MemMvpMaxDam.ToString();
			// Percentages are damage ÷ max HP × 100, truncated toward zero, e.g. 1234 of 5000
			// gives 24.68 and shows "(24%)".
			MemWin.transform.FindChild("Popup/txtInfo1/txtDamPer").GetComponent<UILabel>().text = "(" + (int)((float)MemMvpMaxDam / (float)MemBossMaxHp * 100f) + "%)";
			MemWin.transform.FindChild("Popup/txtInfo2/txtDamage").GetComponent<UILabel>().text = MemMyMaxDam.ToString();
			MemWin.transform.FindChild("Popup/txtInfo2/txtDamPer").GetComponent<UILabel>().text = "(" + (int)((float)MemMyMaxDam / (float)MemBossMaxHp * 100f) + "%)";
			MemWin.transform.FindChild("Popup/txtInfo3/txtDamage").GetComponent<UILabel>().text = MemMyDam.ToString();
			MemWin.transform.FindChild("Popup/txtInfo3/txtDamPer").GetComponent<UILabel>().text = "(" + (int)((float)MemMyDam / (float)MemBossMaxHp * 100f) + "%)";
			MemWin.transform.FindChild("Popup/txtInfo4/txtDamage").GetComponent<UILabel>().text = MemBossHp.ToString();
			MemWin.transform.FindChild("Popup/txtInfo4/txtDamPer").GetComponent<UILabel>().text = "(" + (int)((float)MemBossHp / (float)MemBossMaxHp * 100f) + "%)";
			// Base Init runs after the labels are filled.
			base.Init();
		}

		public override void Update()
		{
		}

		public override void Destroy()
		{
		}

		public override void Close()
		{
			base.Close();
		}

		private void EnterDelegate(GameObject obj_, object data_)
		{
			// On a kill, isbattle is set to 2 before the OK-only popup opens with the MOVE_TOWN
			// target; otherwise the town move happens at once.
			if (MemBossHp == 0)
			{
				CWorldBossManager.GetInstance.MemNowRoom.isbattle = 2;
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1506), COtherGameTextXml.GetInstance.GetGameTextData(833), COtherGameTextXml.GetInstance.GetGameTextData(1533), null, ePopUpWhere.MOVE_TOWN, null);
			}
			else
			{
				MoveTown();
			}
		}

		/// <summary>
		/// Shows the small loading screen, leaves the world on the client, then closes this popup.
		/// </summary>
		public void MoveTown()
		{
			CNGUIMngr.GetInstance.OpenSmallLoad();
			FrmClient.GetInstance.OnWorldLeave();
			Close();
		}
	}
}
