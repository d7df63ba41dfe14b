/*
 * Builds and runs the mercenary-rental popup shown before entering a dungeon. Init looks up the
 * popup's widgets and wires their click handlers. Open resets the selection and builds the scroll
 * list from the messenger's friend list, with the virtual friend's soldier placed first. Each
 * friend is either available or still on rental cooldown, and a sort dropdown reorders the
 * available ones by rank or by level. RentalBtn toggles one selected friend, keeping the selection
 * both in this class's fields and in SoldierBaseData. DungeonEnterBtn then sends the
 * create-dungeon or rental requests that match that selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleBex
{
	/// <summary>
	/// Open and every click handler use the widget references that Init finds by path under MemWin,
	/// so those paths must match the popup's prefab.
	/// </summary>
	public class CUI_RentalSoldier : ObleBex.INGUIWin
	{
		UIButton MemCloseBtn;
		UIButton MemInBtn;
		UIButton MemSortBtn;

		GameObject MemMultiDrop;
		UILabel MemMultiDropName;
		
		UIScrollView3 MemScrollView;

		UILabel MemEmptyText;

		// 드랍다운
		GameObject MemMultiSortBtn;
		GameObject MemMultiSortRankBtn;
		GameObject MemMultiSortLevelBtn;
		UILabel MemMultiName;
		eSortTabState MemState = eSortTabState.RANK_DESCENDING;

		UILabel MemExplain;
		List<CMyFriendData> MemSoldierBarData = new List<CMyFriendData>();

		UISprite MemToolTipBack;
		GameObject ToolTip;

		/// <summary>
		/// Friend pk of the currently selected friend; 0 means no friend is selected. It is also
		/// passed to each list bar when that bar is bound.
		/// </summary>
		UInt32 MemFriendData = 0;
		/// <summary>
		/// Character pk of the selected friend, sent in the prepare request when a real friend's
		/// mercenary is rented.
		/// </summary>
		UInt32 MemFriendCharpk = 0;

		/// <summary>
		/// Copied from the selected friend's data; nonzero marks the virtual friend, and
		/// DungeonEnterBtn then takes the path that skips the prepare request.
		/// </summary>
		Byte MemVirtualFriendPk = 0;

		/// <summary>
		/// Number of rows in MemSoldierBarData, updated whenever that list is rebuilt; it is also
		/// the count the scroll view is refreshed with.
		/// </summary>
		int MemChoiseCount = 0;
		private const int MemTime = 5;

		/// <summary>
		/// NONE has no case in SortList or Sort, so under NONE the available friends stay in
		/// friend-list order.
		/// </summary>
		public enum eSortTabState
		{
			NONE,
			RANK_DESCENDING,
			LEVEL_DESCENDING
		}

		public override void Update()
		{
		}

		public override bool BeforeLoading()
		{
			return true;
		}

		/// <summary>
		/// Looks up each widget once, assigns localized texts by id, and hooks the handlers; the
		/// dropdown, tooltip backdrop and empty text start hidden.
		/// </summary>
		public override void Init()
		{
			// Btn
			MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1948);

			ToolTip = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Type_ToolTip").gameObject;

			MemInBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Botton_In").GetComponent<UIButton>();
			MemInBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2155);

			MemCloseBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Botton_Out").GetComponent<UIButton>();
			MemCloseBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1949);
			UIEventListener.Get(MemCloseBtn.gameObject).onClick = CancelDelegate;

			MemSortBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/SortClass").GetComponent<UIButton>();
			UIEventListener.Get(MemSortBtn.gameObject).onClick = OpenSort;
			MemMultiDropName = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/SortClass/Label").GetComponent<UILabel>();
			MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);

			MemMultiDrop = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/MultiDrop").gameObject;
			MemMultiName = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/MultiDrop/SortClass/Label").GetComponent<UILabel>();
			MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
			MemMultiSortBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/MultiDrop/SortClass").gameObject;
			// The header and both options share MultiTap, which tells them apart by GameObject
			// name, so renaming these objects changes the behaviour.
			UIEventListener.Get(MemMultiSortBtn.gameObject).onClick = MultiTap;
			MemMultiSortRankBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/MultiDrop/Select1").gameObject;
			MemMultiSortRankBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
			UIEventListener.Get(MemMultiSortRankBtn.gameObject).onClick = MultiTap;
			MemMultiSortLevelBtn = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/MultiDrop/Select2").gameObject;
			MemMultiSortLevelBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
			UIEventListener.Get(MemMultiSortLevelBtn.gameObject).onClick = MultiTap;

			MemScrollView = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Scroll").GetComponent<UIScrollView3>();

			MemEmptyText = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/EmptyText").GetComponent<UILabel>();
			MemEmptyText.text = COtherGameTextXml.GetInstance.GetGameTextData(1950);

			MemExplain = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/Explain").GetComponent<UILabel>();

			MemToolTipBack = MemWin.transform.FindChild("DungeonSoldierRentalPopUp/ToolTipBack").GetComponent<UISprite>();
			UIEventListener.Get(MemToolTipBack.gameObject).onClick = ToolTipCCloseBtn;

			UIEventListener.Get(MemInBtn.gameObject).onClick = DungeonEnterBtn;

			MemToolTipBack.gameObject.SetActive(false);
			MemMultiDrop.SetActive(false);
			MemEmptyText.gameObject.SetActive(false);
		}

		// 열기
		public override void Open()
		{
			//변수 초기화
			MemFriendData = 0;
			MemFriendCharpk = 0;

			// The selection is cleared here and in SoldierBaseData together, so the two copies
			// agree before any bar is drawn.
			SoldierBaseData.GetInstance.SetFriendData(MemFriendData);
			MemVirtualFriendPk = 0;
			SoldierBaseData.GetInstance.SetVirtualFriendPk(MemVirtualFriendPk);
			
			// Registers Close with the GUI manager under this window's name; Close removes the
			// same entry.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, new ObleBex.INGUICloseType.SubWindowInit(this.Close));

			base.Open();

			// The virtual friend and soldier are set up before the list is built, because both
			// list builders read GetVirtualFriendSoldier to decide the first row.
			SoldierBaseData.GetInstance.VirtualFriendSetting();
			SoldierBaseData.GetInstance.VirtualSoldierSetting();

			// SoldierScrollSetting must run first: it initialises the scroll view with the
			// callback that binds rows by index into MemSoldierBarData, and SortList then refills
			// that same list and only re-selects the count.
			SoldierScrollSetting();
			SortList();
			ChangeCount();
			
			// These are reset after the list is built, so the popup always opens with nothing
			// rented.
			SoldierBaseData.GetInstance.SetRentalOk(false);
			SoldierBaseData.GetInstance.SetRentalFriendMercenary(null);
		}

		// 닫기
		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

			SoldierBaseData.GetInstance.SetRentalFriendMercenary(null);
			// The row list is emptied on close, and Open rebuilds it.
			MemSoldierBarData.Clear();

			//던전입장 다시사용
			(CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemEnterClick = false;
			
			base.Close();
		}

		public GameObject GetTutorialBtn() { return MemInBtn.gameObject; }

		// 용병 빌리고 던전 입장
		void DungeonEnterBtn(GameObject ptr_, System.Object obj_)
		{
			// Entering costs one point of satiation; if SetSatiationDown refuses, nothing is sent.
			if(!CPlayerManager.GetInstance.MyPlayerData.SetSatiationDown(1))
				return;

			// With no rental chosen, the dungeon is created directly. When a nonzero click-random
			// value exists, it is sent as a battle option before the create request.
			if(!SoldierBaseData.GetInstance.GetRentalOk())
			{
				Int32 ClickRandom = CBuffManager.GetInstance.GetClickRandom();
				if(ClickRandom != 0)
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.OnBattleOption(ClickRandom);
				}

				CNGUIMngr.GetInstance.NotCoercively = true;
				AsyncSocketSampleApp.FrmClient.GetInstance.OnSendCreateDungeon(CMapDataManager.GetInstance.MemSelectDunID);
				CNGUIMngr.GetInstance.OpenSmallLoad();
			}

			// RentalBtn sets the rental mercenary and the rental flag together, so in normal use
			// only one of these two blocks runs.
			if (SoldierBaseData.GetInstance.GetRentalFriendMercenary() != null)
			{
				// A real friend's mercenary is rented by friend pk, then a one-entry prepare
				// request is sent that carries the friend's character pk and the chosen
				// mercenary's pk.
				if(MemVirtualFriendPk == 0 )
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.RentalSoldier(MemFriendData);

					_stFriendBattlePrepareRequest[] addFriendMercenary_ = new _stFriendBattlePrepareRequest[1];
					addFriendMercenary_[0] = new _stFriendBattlePrepareRequest();

					addFriendMercenary_[0].friendcharpk = MemFriendCharpk;
					addFriendMercenary_[0].vecMercenaryPk = new List<_stMercenaryPk>();

					_stMercenaryPk PK;
					PK = new _stMercenaryPk();
					// MemMerPK is converted to UInt32 because _stMercenaryPk holds an unsigned pk.
					PK.pk_ = Convert.ToUInt32(SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMerPK);

					addFriendMercenary_[0].vecMercenaryPk.Add(PK);					
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSendPrepareFriendMercenary(1, addFriendMercenary_);
					CNGUIMngr.GetInstance.OpenSmallLoad();
				}
				else
				{
					// For the virtual friend, RentalSoldier is called with no friend pk and the
					// dungeon is created right away, repeating the battle-option step of the
					// no-rental path.
					Int32 ClickRandom = CBuffManager.GetInstance.GetClickRandom();
					if(ClickRandom != 0)
					{
						AsyncSocketSampleApp.FrmClient.GetInstance.OnBattleOption(ClickRandom);
					}

					CNGUIMngr.GetInstance.NotCoercively = true;
					AsyncSocketSampleApp.FrmClient.GetInstance.RentalSoldier();
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSendCreateDungeon(CMapDataManager.GetInstance.MemSelectDunID);
					CNGUIMngr.GetInstance.OpenSmallLoad();
				}
			}
		}

		void CancelDelegate(GameObject obj_, System.Object data_)
		{
			Close();
		}

		// 용병 숫자 텍스트
		public void ChangeCount()
		{
			MemExplain.text = COtherGameTextXml.GetInstance.GetGameTextData(876);
		}

		// 드랍다운 리스트 선택
		private void MultiTap(GameObject obj_, System.Object data_)
		{
			// Tapping the dropdown header only closes it and leaves the sort order unchanged.
			// Select1 and Select2 update both header labels, store the new state and rebuild the
			// list.
			if(obj_.name ==	"SortClass")				MemMultiDrop.SetActive(false);
			if(obj_.name == "Select1")
			{
				MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
				MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
				MemMultiDrop.SetActive(false);
				MemState = eSortTabState.RANK_DESCENDING; 
				SortList();
			}
			if(obj_.name == "Select2")
			{
				MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
				MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
				MemMultiDrop.SetActive(false);
				MemState = eSortTabState.LEVEL_DESCENDING; 
				SortList();
			}
		}

		// 드랍다운 열기
		private void OpenSort(GameObject obj_, System.Object data_)
		{
			MemMultiDrop.SetActive(true); 
		}

		// 랭크 소팅
		int Sort_Rank(CMyFriendData a, CMyFriendData b)
		{
			int LSoldierRankA = 0;
			int LSoldierRankB = 0;
			int LSoldierbackA = 0;
			int LSoldiermiddleA = 0;
			int LSoldierfrontA = 0;
			
			int LSoldierbackB = 0;
			int LSoldiermiddleB = 0;
			int LSoldierfrontB = 0;

			// If a friend has several mercenaries in the same slot, the last one in MercenaryList
			// wins.
			for (int i = 0; i < a.MercenaryList.Count; i++)
			{
				if(a.MercenaryList[i].MemSlot != 0)
				{
					if(a.MercenaryList[i].MemSlot == 1)	LSoldierbackA = (int)a.MercenaryList[i].MemMercenary.MemRank;
					if(a.MercenaryList[i].MemSlot == 2)	LSoldiermiddleA = (int)a.MercenaryList[i].MemMercenary.MemRank;
					if(a.MercenaryList[i].MemSlot == 3)	LSoldierfrontA = (int)a.MercenaryList[i].MemMercenary.MemRank;
				}
			}

			if(LSoldierbackA != 0)					LSoldierRankA = LSoldierbackA;
			else if(LSoldiermiddleA != 0)			LSoldierRankA = LSoldiermiddleA;
			else if(LSoldierfrontA != 0)			LSoldierRankA = LSoldierfrontA;

			for (int i = 0; i < b.MercenaryList.Count; i++)
			{
				if(b.MercenaryList[i].MemSlot != 0)
				{
					if(b.MercenaryList[i].MemSlot == 1)		LSoldierbackB = (int)b.MercenaryList[i].MemMercenary.MemRank;
					if(b.MercenaryList[i].MemSlot == 2)		LSoldiermiddleB = (int)b.MercenaryList[i].MemMercenary.MemRank;
					if(b.MercenaryList[i].MemSlot == 3)		LSoldierfrontB = (int)b.MercenaryList[i].MemMercenary.MemRank;
				}
			}
			if(LSoldierbackB != 0)					LSoldierRankB = LSoldierbackB;
			else if(LSoldiermiddleB != 0)			LSoldierRankB = LSoldiermiddleB;
			else if(LSoldierfrontB != 0)			LSoldierRankB = LSoldierfrontB;
			
			int LSoldierLevelA = 0;
			int LSoldierLevelB = 0;

			int LSoldierLevelbackA = 0;
			int LSoldierLevelmiddleA = 0;
			int LSoldierLevelfrontA = 0;

			int LSoldierLevelbackB = 0;
			int LSoldierLevelmiddleB = 0;
			int LSoldierLevelfrontB = 0;

			for (int i = 0; i < a.MercenaryList.Count; i++)
			{
				if(a.MercenaryList[i].MemSlot != 0)
				{
					if(a.MercenaryList[i].MemSlot == 1)	LSoldierLevelbackA = a.MercenaryList[i].MemLevel;
					if(a.MercenaryList[i].MemSlot == 2)	LSoldierLevelmiddleA = a.MercenaryList[i].MemLevel;
					if(a.MercenaryList[i].MemSlot == 3)	LSoldierLevelfrontA = a.MercenaryList[i].MemLevel;
				}
			}

			if(LSoldierLevelbackA != 0)						LSoldierLevelA = LSoldierLevelbackA;
			else if(LSoldierLevelmiddleA != 0)				LSoldierLevelA = LSoldierLevelmiddleA;
			else if(LSoldierLevelfrontA != 0)				LSoldierLevelA = LSoldierLevelfrontA;

			// When B has a nonzero virtual friend pk, every entry is skipped, so B's level stays 0
			// for the tie-break.
			for (int i = 0; i < b.MercenaryList.Count; i++)
			{
				if(b.MemVirtualFriendPk != 0)				continue;

				if(b.MercenaryList[i].MemSlot != 0)
				{
					if(b.MercenaryList[i].MemSlot == 1)		LSoldierLevelbackB = b.MercenaryList[i].MemLevel;
					if(b.MercenaryList[i].MemSlot == 2)		LSoldierLevelmiddleB = b.MercenaryList[i].MemLevel;
					if(b.MercenaryList[i].MemSlot == 3)		LSoldierLevelfrontB = b.MercenaryList[i].MemLevel;
				}
			}
			if(LSoldierLevelbackB != 0)						LSoldierLevelB = LSoldierLevelbackB;
			else if(LSoldierLevelmiddleB != 0)				LSoldierLevelB = LSoldierLevelmiddleB;
			else if(LSoldierLevelfrontB != 0)				LSoldierLevelB = LSoldierLevelfrontB;

			// A positive result places A after B. Returning 1 when A is lower therefore puts
			// higher ranks, and then higher levels, first.
			if(LSoldierRankA < LSoldierRankB)									return 1;
			if(LSoldierRankA == LSoldierRankB)
			{
				if(LSoldierLevelA < LSoldierLevelB)								return 1;
				if(LSoldierLevelA == LSoldierLevelB)							return string.Compare(a.MemFriendNick, b.MemFriendNick);
				if(LSoldierLevelA > LSoldierLevelB)								return -1;
			}
			if(LSoldierRankA > LSoldierRankB)									return -1;
			return 0;
		}

		// 레벨 소팅
		int Sort_Level(CMyFriendData a, CMyFriendData b)
		{
			int LSoldierRankA = 0;
			int LSoldierRankB = 0;
			int LSoldierbackA = 0;
			int LSoldiermiddleA = 0;
			int LSoldierfrontA = 0;
			
			int LSoldierbackB = 0;
			int LSoldiermiddleB = 0;
			int LSoldierfrontB = 0;

			for (int i = 0; i < a.MercenaryList.Count; i++)
			{
				if(a.MercenaryList[i].MemSlot != 0)
				{
					if(a.MercenaryList[i].MemSlot == 1)	LSoldierbackA = a.MercenaryList[i].MemLevel;
					if(a.MercenaryList[i].MemSlot == 2)	LSoldiermiddleA = a.MercenaryList[i].MemLevel;
					if(a.MercenaryList[i].MemSlot == 3)	LSoldierfrontA = a.MercenaryList[i].MemLevel;
				}
			}
			
			if(LSoldierbackA != 0)					LSoldierRankA = LSoldierbackA;
			else if(LSoldiermiddleA != 0)			LSoldierRankA = LSoldiermiddleA;
			else if(LSoldierfrontA != 0)			LSoldierRankA = LSoldierfrontA;
			
			for (int i = 0; i < b.MercenaryList.Count; i++)
			{
				if(b.MemVirtualFriendPk != 0)			continue;

				if(b.MercenaryList[i].MemSlot != 0)
				{
					if(b.MercenaryList[i].MemSlot == 1)		LSoldierbackB = b.MercenaryList[i].MemLevel;
					if(b.MercenaryList[i].MemSlot == 2)		LSoldiermiddleB = b.MercenaryList[i].MemLevel;
					if(b.MercenaryList[i].MemSlot == 3)		LSoldierfrontB = b.MercenaryList[i].MemLevel;
				}
			}
			if(LSoldierbackB != 0)					LSoldierRankB = LSoldierbackB;
			else if(LSoldiermiddleB != 0)			LSoldierRankB = LSoldiermiddleB;
			else if(LSoldierfrontB != 0)			LSoldierRankB = LSoldierfrontB;
			
			int LSoldierLevelA = 0;
			int LSoldierLevelB = 0;

			if(LSoldierRankA < LSoldierRankB)									return 1;
			if(LSoldierRankA == LSoldierRankB)
			{
				if(LSoldierLevelA < LSoldierLevelB)								return 1;
				if(LSoldierLevelA == LSoldierLevelB)							return string.Compare(a.MemFriendNick, b.MemFriendNick);
				if(LSoldierLevelA > LSoldierLevelB)								return -1;
			}
			if(LSoldierRankA > LSoldierRankB)									return -1;
			return 0;
		}

		// 용병 리스트 설정
		void SortList()
		{
			MemSoldierBarData.Clear();
			List<CMyFriendData> WorkFriendData = new List<CMyFriendData>();
			foreach (CMyFriendData LData in CMessengerManager.GetInstance.MemFriendList)
			{
				if(LData.MercenaryList==null)																			continue;
				if(!(LData.MercenaryList.Count>0))																		continue;
				// Remaining cooldown is MemFriendrent_ minus the current ticks plus the player's
				// MemCompTick offset. Example: a rent value 1000 ticks ahead of now with a zero
				// offset gives 1000, which is above 0, so the friend is skipped here and listed in
				// the bottom group.
				long lTime = ((LData.MemFriendrent_ -  DateTime.Now.Ticks) + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks);
				if(lTime>0)																								continue;
				WorkFriendData.Add(LData);
			}

			switch(MemState)
			{
				case eSortTabState.RANK_DESCENDING:
				WorkFriendData.Sort(Sort_Rank);
				break;
				
				case eSortTabState.LEVEL_DESCENDING:
				WorkFriendData.Sort(Sort_Level);
				break;
			}

			
			if(SoldierBaseData.GetInstance.GetVirtualFriendSoldier() != null)
			{
				MemSoldierBarData.Add(SoldierBaseData.GetInstance.GetVirtualFriendSoldier());
			}
			for(int i=0; i<WorkFriendData.Count; ++i)	MemSoldierBarData.Add(WorkFriendData[i]);

			List<CMyFriendData> WorkFriendDataBot = new List<CMyFriendData>();
			WorkFriendDataBot.Clear();
			foreach (CMyFriendData LData in CMessengerManager.GetInstance.MemFriendList)
			{
				if(LData.MercenaryList==null)																			continue;
				if(!(LData.MercenaryList.Count>0))																		continue;
				long lTime = ((LData.MemFriendrent_ -  DateTime.Now.Ticks) + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks);
				// The reverse of the test above: only friends with time left (lTime > 0) go into
				// the bottom group, so each friend lands in exactly one of the two groups.
				if(lTime<=0)																							continue;
				WorkFriendDataBot.Add(LData);
			}
			
			var tempSource = WorkFriendDataBot.OrderBy(p => p.MemFriendrent_);
			foreach(CMyFriendData LData2 in tempSource)
			{
				MemSoldierBarData.Add(LData2);
			}
			MemChoiseCount = MemSoldierBarData.Count;

			// Only the row count is refreshed; rows are redrawn through the callback installed in
			// SoldierScrollSetting.
			MemScrollView.ReSelectData(MemSoldierBarData.Count);
		}
		
		// 리스트 처음에 대여용병 -> 소팅 
		void Sort()
		{
			switch(MemState)
			{
			case eSortTabState.RANK_DESCENDING:
				MemSoldierBarData.Sort(Sort_Rank);
				break;
				
			case eSortTabState.LEVEL_DESCENDING:
				MemSoldierBarData.Sort(Sort_Level);
				break;
			}
			
			MemScrollView.ReSelectData(MemSoldierBarData.Count);
		}

		public UISprite GetToolTipBack()
		{
			return MemToolTipBack;
		}

		// 스킬 툴팁
		private void ToolTipCCloseBtn(GameObject ptr_, System.Object obj_)
		{
			ToolTip.SetActive(false);
			MemToolTipBack.gameObject.SetActive(false);
		}

		// 용병이 없을 시 방패 용병
		public void SoldierScrollSetting()
		{
			MemSoldierBarData.Clear();
			List<CMyFriendData> data = new List<CMyFriendData>();

			if(SoldierBaseData.GetInstance.GetVirtualFriendSoldier() != null)
			{
				MemSoldierBarData.Add(SoldierBaseData.GetInstance.GetVirtualFriendSoldier());
			}
			foreach (CMyFriendData LData in CMessengerManager.GetInstance.MemFriendList)
			{
				bool bCheck = true;
				// Unlike SortList there is no null check here, so a friend whose MercenaryList is
				// null is not skipped.
				if(LData.MercenaryList.Count == 0)
					continue;
				for(int i = 0; i < LData.MercenaryList.Count; i++)
				{
					// A single mercenary in slot 0 sets bCheck to false and drops the whole
					// friend.
					if(LData.MercenaryList[i].MemSlot != 0)
						continue;
					bCheck = false;
					break;
				}
				if(bCheck == false)
					continue;
				data.Add(LData);
			}
			var tempSource = data.OrderBy(p => p.MemFriendrent_);
			foreach(CMyFriendData LData2 in tempSource)
			{
				MemSoldierBarData.Add(LData2);
			}
			
			MemChoiseCount = MemSoldierBarData.Count;
			
			if(MemSoldierBarData.Count != 0)
			{
				// The bind callback reads MemFriendData and MemVirtualFriendPk when each row is
				// drawn, not when Init runs, so every redraw shows the current selection.
				MemScrollView.Init(MemChoiseCount, (UIListItem item, int index) =>
				{
					ScrollList.CRentalSodier_bar LScript = item.Target.GetComponent<ScrollList.CRentalSodier_bar>();
					LScript.SetData(index, MemSoldierBarData[index], RentalBtn, MemChoiseCount, SkillBtn, MemFriendData, MemVirtualFriendPk);
				});
				MemScrollView.UpdatePosition();
			}
			else if(MemSoldierBarData.Count == 0)
			{
				MemEmptyText.gameObject.SetActive(true);
			}
		}
		
		// 대여하기 버튼
		public void RentalBtn(GameObject ptr_, System.Object obj_)
		{
			if(obj_==null)			return;
			
			ScrollList.CRentalSodier_bar LScript = (ScrollList.CRentalSodier_bar)obj_;

			// Three cases: nothing selected selects this row; a row with a different friend pk
			// replaces the selection; a row with the same pk clears it. Example: with the virtual
			// friend selected (friend pk 0, virtual pk nonzero), tapping that row again matches pk
			// 0 and clears it, while tapping a real friend replaces it.
			if(MemFriendData == 0 && MemVirtualFriendPk == 0)
			{
				SoldierBaseData.GetInstance.SetRentalFriendMercenary(LScript.MemMercenarydata);
				SoldierBaseData.GetInstance.SetRentalOk(true);
				MemFriendData = LScript.MemFriendData.MemFriendpk;
				MemFriendCharpk = LScript.MemFriendData.MemFriendCharpk;
				SoldierBaseData.GetInstance.SetFriendData(MemFriendData);

				MemVirtualFriendPk = LScript.MemFriendData.MemVirtualFriendPk;
				SoldierBaseData.GetInstance.SetVirtualFriendPk(MemVirtualFriendPk);
			}
			else if(MemFriendData != LScript.MemFriendData.MemFriendpk)
			{
				SoldierBaseData.GetInstance.SetRentalFriendMercenary(LScript.MemMercenarydata);
				SoldierBaseData.GetInstance.SetRentalOk(true);
				
				MemFriendData = LScript.MemFriendData.MemFriendpk;
				MemFriendCharpk = LScript.MemFriendData.MemFriendCharpk;
				SoldierBaseData.GetInstance.SetFriendData(MemFriendData);

				MemVirtualFriendPk = LScript.MemFriendData.MemVirtualFriendPk;
				SoldierBaseData.GetInstance.SetVirtualFriendPk(MemVirtualFriendPk);
			}
			else if(MemFriendData == LScript.MemFriendData.MemFriendpk)
			{
				SoldierBaseData.GetInstance.SetRentalFriendMercenary(null);
				SoldierBaseData.GetInstance.SetRentalOk(false);
				
				MemFriendData = 0;
				MemFriendCharpk = 0;
				SoldierBaseData.GetInstance.SetFriendData(MemFriendData);

				MemVirtualFriendPk = 0;
				SoldierBaseData.GetInstance.SetVirtualFriendPk(MemVirtualFriendPk);
			}

			// Redraws the rows while keeping the scroll position, so each bar picks up the new
			// selection.
			MemScrollView.ReSelectDataSavePos(MemChoiseCount);
		}

		// 스킬 Tool Tip
		private void SkillBtn(GameObject ptr_, System.Object obj_)
		{
			if(obj_==null)				return;
			
			MemToolTipBack.gameObject.SetActive(true);
			
			ScrollList.CRentalSodier_bar LScript = (ScrollList.CRentalSodier_bar)obj_;
			CSkillData LSkill = null;
			CPassiveSkill LPassive = null;

			switch(ptr_.name)
			{
			case "Skill_0":
				if(LScript.SkillType[0] == (int)SkillAndPassiveCode.SKILL_CODE_REGULAR)		LSkill = COtherXMLParser.GetInstance.GetSkillData(LScript.SkillCodeSelect[0]);
				else if(LScript.SkillType[0] == (int)SkillAndPassiveCode.SKILL_CODE_PASSIVE)	LPassive = COtherXMLParser.GetInstance.GetPassiveSkill((uint)LScript.SkillCodeSelect[0]);
				break;
				
			case "Skill_1":
				if(LScript.SkillType[1] == (int)SkillAndPassiveCode.SKILL_CODE_REGULAR)			LSkill = COtherXMLParser.GetInstance.GetSkillData(LScript.SkillCodeSelect[1]);
				else if(LScript.SkillType[1] == (int)SkillAndPassiveCode.SKILL_CODE_PASSIVE)	LPassive = COtherXMLParser.GetInstance.GetPassiveSkill((uint)LScript.SkillCodeSelect[1]);
				break;
				
			case "Skill_2":
				if(LScript.SkillType[2] == (int)SkillAndPassiveCode.SKILL_CODE_REGULAR)			LSkill = COtherXMLParser.GetInstance.GetSkillData(LScript.SkillCodeSelect[2]);
				else if(LScript.SkillType[2] == (int)SkillAndPassiveCode.SKILL_CODE_PASSIVE)	LPassive = COtherXMLParser.GetInstance.GetPassiveSkill((uint)LScript.SkillCodeSelect[2]);
				break;
				
			case "Skill_3":
				if(LScript.SkillType[3] == (int)SkillAndPassiveCode.SKILL_CODE_REGULAR)			LSkill = COtherXMLParser.GetInstance.GetSkillData(LScript.SkillCodeSelect[3]);
				else if(LScript.SkillType[3] == (int)SkillAndPassiveCode.SKILL_CODE_PASSIVE)	LPassive = COtherXMLParser.GetInstance.GetPassiveSkill((uint)LScript.SkillCodeSelect[3]);
				break;
			}
			
			// If the lookup found neither a skill nor a passive, the labels keep the previous
			// tooltip's text.
			if(LSkill!=null)
			{
				// The regular skill's description depends on the mercenary's level, so the row's
				// mercenary level is passed in.
				ToolTip.transform.FindChild("text").GetComponent<UILabel>().text = LSkill.GetSkillAccount(LScript.GetMercenarydata().MemLevel);
				ToolTip.transform.FindChild("name").GetComponent<UILabel>().text = LSkill.MemSkillName;
			}
			else if(LPassive!=null)
			{
				ToolTip.transform.FindChild("name").GetComponent<UILabel>().text = LPassive.MemName;
				ToolTip.transform.FindChild("text").GetComponent<UILabel>().text = LPassive.MemPassiveText;
			}
			
			ToolTip.SetActive(true);
			// The tooltip is first moved onto the icon's world position, then shifted 300 left and
			// 35 down in local units.
			ToolTip.transform.position = new Vector3(ptr_.transform.position.x, ptr_.transform.position.y,ptr_.transform.position.z);
			ToolTip.transform.localPosition = new Vector3(ToolTip.transform.localPosition.x - 300 , ToolTip.transform.localPosition.y - 35, ToolTip.transform.localPosition.z);
		}

		// 스킬
		public void SelectSkillInfo(Int32 index_, ScrollList.CRentalSodier_bar data_, CSkillData skill_, CPassiveSkill passive_)
		{
			if(data_.SkillType[index_] == (int)SkillAndPassiveCode.SKILL_CODE_REGULAR)	skill_ = COtherXMLParser.GetInstance.GetSkillData(data_.SkillCodeSelect[index_]);
			else if(data_.SkillType[index_] == (int)SkillAndPassiveCode.SKILL_CODE_PASSIVE)			passive_ = COtherXMLParser.GetInstance.GetPassiveSkill((UInt32)data_.SkillCodeSelect[index_]);
		}
	}
}
