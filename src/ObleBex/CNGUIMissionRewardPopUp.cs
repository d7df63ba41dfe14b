/*
 * Builds and drives a popup that lists mission rewards in three tabs (ACCESS, LEVEL, DUNGEON).
 * Init locates child widgets by name and creates one tab helper per tab. Open registers the close
 * delegate, selects the ACCESS tab and fills the scroll list. Clicking a tab refills the list for
 * that tab's type. Update redraws the connect-time and day-reset countdown labels each frame.
 * UpdateData and UpdateNewCount let outside code patch single reward bars and the tab badges while
 * the popup is open.
 */
namespace ObleBex
{
	using System.Collections.Generic;
	using UnityEngine;
 
	/// <summary>
	/// Widget fields stay null if Init finds no child with the matching name, and later methods use
	/// them without checks.
	/// </summary>
	class CNGUIMissionRewardPopUp : INGUIWin
	{
		private GameObject MemBtnOk = null;
		private UIScrollView2 MemScrollView = null;
		private UIGrid MemScrollGrid = null;

		private CMissionRewardTab[] MemMissionRewardTab = null;
		private UILabel MemTimeValue = null;
		private UILabel MemInitRemainTime = null;

		public CNGUIMissionRewardPopUp()
		{
		}

		 // 창을 활성
		public override void Init ( )
		{
			base.Init ();
			// The tab array is created only once, so a repeated Init reuses it and overwrites its
			// slots; slots 0 to 2 stay null unless children named Tap0 to Tap2 exist.
			if(null == MemMissionRewardTab)
				MemMissionRewardTab = new CMissionRewardTab[3];

			for ( int i = 0; i < MemWin.transform.childCount; ++i )
			{
				Transform child = MemWin.transform.GetChild(i);

				switch ( child.name )
				{
				case "Name":
					child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2116);
					break;
				case "OK_Btn":
					MemBtnOk = child.gameObject;
					MemBtnOk.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1533);
					UIEventListener.Get(MemBtnOk).onClick = ClickClose;
					break;
				case "Scroll":
					MemScrollView = child.GetComponent<UIScrollView2>();
					MemScrollGrid = child.FindChild("Grid").GetComponent<UIGrid>();
					break;
				case "TimeValue":
					MemTimeValue = child.GetComponent<UILabel>();
					MemTimeValue.transform.FindChild("Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2120);
					break;
				case "Tap0":
					// Slot order is fixed as ACCESS, LEVEL, DUNGEON, and UpdateNewCount relies on
					// that index mapping.
					MemMissionRewardTab[0] = new CMissionRewardTab(eMISSION_REWARD_TYPE.ACCESS, child, ClickTab);
					break;
				case "Tap1":
					MemMissionRewardTab[1] = new CMissionRewardTab(eMISSION_REWARD_TYPE.LEVEL, child, ClickTab);
					break;
				case "Tap2":
					MemMissionRewardTab[2] = new CMissionRewardTab(eMISSION_REWARD_TYPE.DUNGEON, child, ClickTab);
					break;
				case "InitRemainTime":
					MemInitRemainTime = child.GetComponent<UILabel>();
					break;
				}
			}
		}

		/// <summary>
		/// Each tab's listener parameter is the tab object itself, so data_ is the clicked tab and
		/// reference equality selects it; that tab is checked and the list reloads for its type,
		/// and every other tab is unchecked.
		/// </summary>
		private void ClickTab(GameObject obj_, object data_)
		{
			for ( int i = 0; i < MemMissionRewardTab.Length; ++i )
			{
				CMissionRewardTab rewardTab = MemMissionRewardTab[i];
				if (rewardTab.Equals(data_) == true)
				{
					rewardTab.ChageTab(true);
					UpdateMissionRewardListByType(rewardTab.Type);
				}
				else
				{
					rewardTab.ChageTab(rewardTab.Equals(data_));
				}				
			}
		}

		private void ClickClose(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.CloseGUI("MissionRewardPopUpWin");
		}
		
		// ui 윈도우 파괴.
		public override void  Destroy ( )
		{
			base.Destroy ( );
		}

		// 창을 연다
		public override void Open ( )
		{
			base.Open ();
			// Registers Close with the manager under the window name; Close removes it again
			// before base.Close.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);			

			for(int i = 0;i < MemMissionRewardTab.Length;++i)
			{
				CMissionRewardTab rewardTab = MemMissionRewardTab[i];
				// Every time the popup opens, ACCESS is the selected tab, matching the list loaded
				// two lines below.
				rewardTab.ChageTab(eMISSION_REWARD_TYPE.ACCESS == rewardTab.Type);
			}

			
			UpdateNewCount();
			UpdateMissionRewardListByType(eMISSION_REWARD_TYPE.ACCESS);
		}

		private void UpdateMissionRewardListByType(eMISSION_REWARD_TYPE type_)
		{
			// If the parser returns null, the method exits before RemoveAll, so the previous list
			// stays on screen.
			List<CMissionRewardData> missionRewardDataList = COtherXMLParser.GetInstance.GetMemMissionRewardData(type_);

			if(null == missionRewardDataList)			
				return;

			MemScrollView.RemoveAll();
			// The scroll view gets the item count and a callback that binds row index to the
			// matching data entry, so each bar shows missionRewardDataList[index] for the captured
			// type_.
			MemScrollView.Init(missionRewardDataList.Count, (item, index)
		 	=>
			{
				ScrollList.CMissionRewardBar bar = item.Target.GetComponent<ScrollList.CMissionRewardBar>();

				bar.SetData(type_, missionRewardDataList[index]);
		 	});

			// After the refill, the grid is repositioned and the scroll is reset to the start so
			// the new list begins at its first row.
			MemScrollGrid.Reposition();
			MemScrollView.ResetPosition();
			MemScrollView.SetDragAmount(0, 0, false);
		}

		// 창을 닫는다
		public override void Close ( )
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close ( );
		}
		// 업데이트
		public override void Update ( )
		{
			// Minutes elapsed since MemConnetUpdateTime are added to MemConnetTime; for example,
			// 90 elapsed minutes and a stored 30 display 120.
			System.TimeSpan tick = new System.TimeSpan(System.DateTime.Now.Ticks - CPlayerManager.GetInstance.MyPlayerData.MemConnetUpdateTime);
			int time = (int)tick.TotalMinutes + CPlayerManager.GetInstance.MyPlayerData.MemConnetTime;
			MemTimeValue.text = time.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1746);

			if(null != MemInitRemainTime)
			{
				// Current time is shifted by the server offset in seconds before being subtracted
				// from MemDayInitTime.
				System.DateTime realtime = System.DateTime.Now.AddSeconds(CPlayerManager.GetInstance.MemServerTimeTotalSec);
				
				System.TimeSpan initRemainTime = CPlayerManager.GetInstance.MemDayInitTime - realtime;

				int hours = (int)initRemainTime.TotalHours;
				// Hours come from TotalHours, so they can go past 23; minutes and seconds are not
				// zero-padded, so 5 h 3 min 7 s shows as 5:3:7.
				string initNewDayTime = hours.ToString() + ":" + initRemainTime.Minutes.ToString() + ":" + initRemainTime.Seconds.ToString();
				// Square-bracket hex values are NGUI color tags that color the title and the
				// countdown differently.
				MemInitRemainTime.text = string.Format("[FE7538FF]{0} {1} : [FFFFFFFF]{2} ", COtherGameTextXml.GetInstance.GetGameTextData(1917), COtherGameTextXml.GetInstance.GetGameTextData(1516), initNewDayTime);
			}
		}

		public void UpdateData(ulong pk_, byte state_)
		{
			// Every bar whose MemServerRewardPK equals pk_ is updated, not only the first one;
			// rows without a CMissionRewardBar are skipped.
			for (int i = 0; i < MemScrollView.List.Count; ++i)
			{
				ScrollList.CMissionRewardBar bar = MemScrollView.List[i].Target.GetComponent<ScrollList.CMissionRewardBar>();

				if(null == bar)
					continue;

				if(bar.MemServerRewardPK != pk_)
					continue;

				bar.UpdateDate(state_);
			}			
		}

		public void UpdateNewCount(){
			MemMissionRewardTab[0].SetNewCount(CPlayerManager.GetInstance.MemSpecialRwdAccessCnt);
			MemMissionRewardTab[1].SetNewCount(CPlayerManager.GetInstance.MemSpecialRwdLevelCnt);
			MemMissionRewardTab[2].SetNewCount(CPlayerManager.GetInstance.MemSpecialRwdDungeonCnt);
		}

		/// <summary>
		/// Wraps one tab toggle with its checked and unchecked name labels, gradation object and
		/// new-count badge.
		/// </summary>
		private class CMissionRewardTab
		{
			private UIToggle MemTab = null;
			private UILabel MemNewCnt = null;

			private UILabel MemChkName = null;
			private UILabel MemUnChkName = null;

			private GameObject MemGradation = null;

			/// <summary>
			/// Stays MAX only until the constructor assigns the real type.
			/// </summary>
			private eMISSION_REWARD_TYPE MemType = eMISSION_REWARD_TYPE.MAX;
			public CMissionRewardTab(eMISSION_REWARD_TYPE type_, Transform root_, UIEventListener.VoidDelegate delegate_)
			{
				MemType = type_;
				MemTab = root_.GetComponent<UIToggle>();
				UIEventListener.Get(MemTab.gameObject).onClick = delegate_;
				// Setting the parameter to this is what lets ClickTab identify the clicked tab.
				UIEventListener.Get(MemTab.gameObject).parameter = this;

				string name = string.Empty;
				// Both name labels get the same text; a type outside the three cases leaves it
				// empty.
				switch(type_)
				{
				case eMISSION_REWARD_TYPE.ACCESS:
					name = COtherGameTextXml.GetInstance.GetGameTextData(2117);
					break;
				case eMISSION_REWARD_TYPE.LEVEL:
					name = COtherGameTextXml.GetInstance.GetGameTextData(2118);
					break;
				case eMISSION_REWARD_TYPE.DUNGEON:
					name = COtherGameTextXml.GetInstance.GetGameTextData(2119);
					break;
				}
				
				for(int i = 0;i < root_.childCount; ++i)
				{
					Transform child = root_.GetChild(i);
					switch(child.name)
					{
					case "New":
						MemNewCnt = child.GetComponent<UILabel>();
						break;
					case "Checkname":
						{
							MemChkName = child.GetComponent<UILabel>();
							MemChkName.text = name;
						}
						break;
					case "name":
						{
							MemUnChkName = child.GetComponent<UILabel>();
							MemUnChkName.text = name;
						}
						break;
					case "Gradation":
						MemGradation = child.gameObject;
						break;
					}
				}
			}

			public bool CheckEqualsThis(GameObject equalsObj_)
			{
				return MemTab.gameObject.Equals(equalsObj_);
			}
			
			/// <summary>
			/// The checked label and gradation are shown only when enabled, and the unchecked label
			/// only when disabled, so exactly one name label is visible.
			/// </summary>
			public void ChageTab(bool isEnable_)
			{
				MemTab.value = isEnable_;
				MemUnChkName.gameObject.SetActive(isEnable_ == false);
				MemChkName.gameObject.SetActive(isEnable_ == true);
				MemGradation.gameObject.SetActive(isEnable_ == true);
			}

			public void SetNewCount(int count){
				MemNewCnt.text = count.ToString();
				// Badge text is always updated, but the badge is shown only for counts above zero.
				MemNewCnt.gameObject.SetActive(count>0);
			}

			public eMISSION_REWARD_TYPE Type
			{
				get
				{
					return MemType;
				}
			}
		}
	}
}
