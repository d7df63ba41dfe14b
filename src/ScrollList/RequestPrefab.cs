/*
 * Drives one row of a scroll list that shows up to two friend requests side by side, in child
 * slots "Slot1" and "Slot2". Init caches each slot's labels, textures, buttons and background
 * objects into parallel two-element struct arrays indexed by slot number. SetData fills one slot
 * from a mix-request record and picks which buttons, timer or finished marker to show from its
 * accept state and remaining time. The carry-out and complete buttons carry the record as their
 * listener parameter and send carry-out or reward requests to the server through FrmClient.
 * TimeCheck and the PointTimer overloads share one remaining-time formula, corrected by the
 * player's MemCompTick offset.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

namespace ScrollList
{
	//<설 명> requestComponent
	public class RequestPrefab : cUIScrollListBase
	{
		/// <summary>
		/// Values are compared against the record's integer accept field, so their order matters:
		/// NONE 0, Request 1, NonRequest 2, Questing 3, Reward 4.
		/// </summary>
		enum Request_State
		{
			NONE,
			Request,
			NonRequest,
			Questing,
			Reward,
		}

		public enum eRequestState
		{
			NONE,
			NORMAL,
			HIDDEN,
		}

		/// <summary>
		/// Each struct groups the widgets of one slot; element 0 belongs to "Slot1" and element 1
		/// to "Slot2".
		/// </summary>
		struct Info
		{
			public UILabel Text_Complete;
			public UILabel Text_Id;
			public UILabel Text_Title;
			public UITexture Texture_Img;
		}

		struct Compensation
		{
			public UILabel Text_Firend;
			public UISprite Sprite_Firend;

			public UILabel Text_Random;
			public UISprite Sprite_Random;
		}

		struct Btn_Group
		{
			public UIButton Btn_Carryout;
			public UIButton Btn_Complete;

			public GameObject Obj_Timer;
			public UILabel Text_Timer;
			public UILabel Text_TimerTitle;

			public GameObject Obj_NoOne;
			public UILabel Text_NoOne;
			public UILabel Text_Complete;
		}

		struct BackColor_Group
		{
			public GameObject Obj_Hidden;
			public GameObject Obj_Normal;
		}

		GameObject MemSlotOne;
		GameObject MemSlotTwo;
		Info[] MemInfo = new Info[2];
		Compensation[] MemCompensation = new Compensation[2];
		Btn_Group[] MemBtnGroup = new Btn_Group[2];
		BackColor_Group[] MemColor_Group = new BackColor_Group[2];

		_stClientFriendRequest[] DataSave = new _stClientFriendRequest[2];
		_stClientFriendHiddenRequest[] HiddenDataSave = new _stClientFriendHiddenRequest[2];
		/// <summary>
		/// Set by the indexed PointTimer overload: true once that slot's remaining time has run
		/// out.
		/// </summary>
		bool[] OKButton = new bool[2];

		/// <summary>
		/// The null check on MemSlotOne makes repeat calls cheap, because SetData calls Init on
		/// every refresh. The loop builds paths such as "Slot2/Info/ID" from the index plus one and
		/// fills both slots in one pass, setting their fixed localized labels at the same time.
		/// </summary>
		public void Init()
		{
			if (MemSlotOne == null)
			{
				MemSlotOne = transform.FindChild("Slot1").gameObject;
				MemSlotTwo = transform.FindChild("Slot2").gameObject;

				for (int _Count = 0; _Count < MemInfo.Length; ++_Count)
				{
					MemInfo[_Count].Text_Complete = transform.FindChild("Slot" + (_Count + 1) + "/Info/Complete").GetComponent<UILabel>();
					MemInfo[_Count].Text_Complete.text = COtherGameTextXml.GetInstance.GetGameTextData(2006);
					MemInfo[_Count].Text_Id = transform.FindChild("Slot" + (_Count + 1) + "/Info/ID").GetComponent<UILabel>();
					MemInfo[_Count].Text_Title = transform.FindChild("Slot" + (_Count + 1) + "/Info/Title").GetComponent<UILabel>();
					MemInfo[_Count].Texture_Img = transform.FindChild("Slot" + (_Count + 1) + "/Info/Item_Tex").GetComponent<UITexture>();
					MemCompensation[_Count].Text_Firend = transform.FindChild("Slot" + (_Count + 1) + "/Compensation/Friend_Text").GetComponent<UILabel>();
					MemCompensation[_Count].Sprite_Firend = transform.FindChild("Slot" + (_Count + 1) + "/Compensation/Friend_Text/Friend_Bg").GetComponent<UISprite>();
					MemCompensation[_Count].Text_Random = transform.FindChild("Slot" + (_Count + 1) + "/Compensation/Random_Text").GetComponent<UILabel>();
					MemCompensation[_Count].Text_Random.text = COtherGameTextXml.GetInstance.GetGameTextData(2001);
					MemCompensation[_Count].Sprite_Random = transform.FindChild("Slot" + (_Count + 1) + "/Compensation/Random_Text/Random_Bg").GetComponent<UISprite>();
					MemBtnGroup[_Count].Btn_Carryout = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/ Carryout_Btn").GetComponent<UIButton>();
					MemBtnGroup[_Count].Btn_Carryout.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2129);
					MemBtnGroup[_Count].Btn_Complete = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/Complete_Btn").GetComponent<UIButton>();
					MemBtnGroup[_Count].Btn_Complete.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1841);
					transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/Complete_Btn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1841);
					MemBtnGroup[_Count].Obj_Timer = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/Timer").gameObject;
					MemBtnGroup[_Count].Text_Timer = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/Timer/Timer_Text").GetComponent<UILabel>();
					MemBtnGroup[_Count].Text_TimerTitle = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/Timer/Title").GetComponent<UILabel>();
					MemBtnGroup[_Count].Text_TimerTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1410);
					MemBtnGroup[_Count].Obj_NoOne = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/NoOne").gameObject;
					MemBtnGroup[_Count].Text_NoOne = transform.FindChild("Slot" + (_Count + 1) + "/Btn_Group/NoOne/NoOne_Text").GetComponent<UILabel>();
					MemBtnGroup[_Count].Text_NoOne.text = COtherGameTextXml.GetInstance.GetGameTextData(2128);
					MemColor_Group[_Count].Obj_Hidden = transform.FindChild("Slot" + (_Count + 1) + "/BackColor_Group/Color_Hidden").gameObject;
					MemColor_Group[_Count].Obj_Normal = transform.FindChild("Slot" + (_Count + 1) + "/BackColor_Group/Color_Normal").gameObject;
				}
			}
		}

		/// <summary>
		/// Maps a level to a texture number by range: 1–4 gives 220, 5–9 gives 221, 10–14 gives
		/// 222, 15–19 gives 223, and exactly 20 gives 224. Zero, negative values and anything above
		/// 20 fall through to 0.
		/// </summary>
		int SetTexture(int level_)
		{
			if (0 < level_ && 5 > level_)
			{
				return 220;
			}

			if (4 < level_ && 10 > level_)
			{
				return 221;
			}

			if (9 < level_ && 15 > level_)
			{
				return 222;
			}

			if (14 < level_ && 20 > level_)
			{
				return 223;
			}
			else if (20 == level_)
			{
				return 224;
			}

			return 0;
		}

		/// <summary>
		/// num_ indexes the two-element arrays, so it must be 0 or 1. A value of 0 shows slot one,
		/// and any other value shows slot two.
		/// </summary>
		public void SetData(int num_, _stClientFriendMixRequest data_)
		{
			Init();

			if (num_ == 0)
			{
				MemSlotOne.SetActive(true);
			}
			else
			{
				MemSlotTwo.SetActive(true);
			}

			MemCompensation[num_].Text_Firend.text = "300";
			MemInfo[num_].Text_Id.text = data_.friendnick;

			// Type 1 shows a normal request, titled with its level and given a texture from
			// SetTexture. Any other type is looked up as a hidden request. If that lookup or the
			// item lookup returns null, the title and texture keep whatever an earlier call left
			// in this reused slot.
			if (1 == data_.type)
			{
				MemColor_Group[num_].Obj_Normal.SetActive(true);
				MemColor_Group[num_].Obj_Hidden.SetActive(false);
				MemInfo[num_].Text_Title.text = COtherGameTextXml.GetInstance.GetGameTextData(1367) + data_.value;
				MemInfo[num_].Texture_Img.sellectTextureNum = SetTexture(data_.value);
			}
			else
			{
				CHiddenRequest tHidden = COtherXMLParser.GetInstance.GetHiddenRequest(data_.value);
				if (null != tHidden)
				{
					CBaseItem tBase = COtherXMLParser.GetInstance.GetItemData(tHidden.MemItemCode);
					if (null != tBase)
					{
						MemInfo[num_].Texture_Img.sellectTextureNum = tBase.MemUINumber;
						MemInfo[num_].Text_Title.text = tBase.MemItemName;
					}
				}

				MemColor_Group[num_].Obj_Normal.SetActive(false);
				MemColor_Group[num_].Obj_Hidden.SetActive(true);
			}

			// Accept values 2 and 3 match no case, so for them the slot's buttons, timer and
			// markers stay as they were.
			switch (data_.accept)
			{
			case (int)Request_State.NONE:
				MemInfo[num_].Text_Complete.gameObject.SetActive(false);
				MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(true);
				// The record is stored on the button's listener, so SendRequest later gets it back
				// by casting its data argument.
				UIEventListener.Get(MemBtnGroup[num_].Btn_Carryout.gameObject).parameter = data_;
				UIEventListener.Get(MemBtnGroup[num_].Btn_Carryout.gameObject).onClick = SendRequest;

				MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(false);
				MemBtnGroup[num_].Obj_NoOne.SetActive(false);
				MemBtnGroup[num_].Obj_Timer.SetActive(false);
				break;

			case (int)Request_State.Request:

				MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
				// A Request whose time has run out gets a complete button wired to RewardClick. A
				// Request with time left shows a countdown instead.
				if (!TimeCheck(data_.time))
				{
					MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(true);
					MemBtnGroup[num_].Obj_NoOne.SetActive(false);
					MemBtnGroup[num_].Obj_Timer.SetActive(false);

					UIEventListener.Get(MemBtnGroup[num_].Btn_Complete.gameObject).parameter = data_;
					UIEventListener.Get(MemBtnGroup[num_].Btn_Complete.gameObject).onClick = RewardClick;
				}
				else
				{
					MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(false);
					MemBtnGroup[num_].Obj_Timer.SetActive(true);
					MemBtnGroup[num_].Obj_NoOne.SetActive(false);
					// The CRequestTimer is added only once per label, so refreshing the same slot
					// again reuses the existing component and only resets its time.
					if (null == MemBtnGroup[num_].Text_Timer.gameObject.GetComponent<CRequestTimer>())
					{
						AddComponentTimer(MemBtnGroup[num_].Text_Timer.gameObject);

						MemBtnGroup[num_].Text_Timer.gameObject.GetComponent<CRequestTimer>().SetData(data_.time);
					}
					else
					{
						MemBtnGroup[num_].Text_Timer.gameObject.GetComponent<CRequestTimer>().SetData(data_.time);
					}

					// The label is set right away from the same time value so it does not stay
					// blank until the timer component updates it.
					MemBtnGroup[num_].Text_Timer.text = PointTimer(data_.time);
					MemInfo[num_].Text_Complete.gameObject.SetActive(false);
				}
				break;

			// Reward marks the request finished: the complete text and the NoOne object appear,
			// and no button is shown.
			case (int)Request_State.Reward:
				MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
				MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(false);
				MemBtnGroup[num_].Obj_Timer.SetActive(false);
				MemInfo[num_].Text_Complete.gameObject.SetActive(true);
				MemBtnGroup[num_].Obj_NoOne.SetActive(true);
				break;
			}
		}

		void AddComponentTimer(GameObject obj_)
		{
			obj_.AddComponent<CRequestTimer>();
		}

		/// <summary>
		/// Entries for the player's equipped items are removed from tInven.MemInven before the
		/// count is compared with Global.Inventory. If the remaining count is at or above that
		/// limit, an error popup opens and no request is sent.
		/// </summary>
		void RewardClick(GameObject obj_, object data_)
		{
			CInventoryData tInven = CInventoryManager.GetInstance.MemInven;
			for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; ++i)
			{
				if(tInven.MemInven.ContainsKey(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_))
				{
					tInven.MemInven.Remove(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_);
				}
			}

			if (Global.GetInstance.Inventory <= tInven.MemInven.Count)
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(808), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
				return;
			}

			_stClientFriendMixRequest tData = (_stClientFriendMixRequest)data_;

			// 혹시모를 레벨처리.
			CRequestManager.GetInstance.MemRewardLevel = tData.value;

			// Type 1 sends reward kind 1 and any other type sends kind 2, together with the
			// request's key.
			if (1 == tData.type)
			{
				AsyncSocketSampleApp.FrmClient.GetInstance.RequestReward(1, tData.friendrequestpk);
			}
			else
			{
				AsyncSocketSampleApp.FrmClient.GetInstance.RequestReward(2, tData.friendrequestpk);
			}
		}

		/// <summary>
		/// Remaining ticks are target time minus local now plus MemCompTick. For example, a target
		/// 600 seconds past local now with a zero offset leaves 600 seconds and returns true. Once
		/// the remainder reaches zero or goes negative, it returns false.
		/// </summary>
		public bool TimeCheck(long time_)
		{
			long _left_Ticks = time_ - System.DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			System.TimeSpan _time = System.TimeSpan.FromTicks(_left_Ticks);

			if (0 >= _time.TotalSeconds)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// For type 1 or 2, a zero count in CRequestManager opens a one-button popup instead of
		/// sending. Otherwise a loading indicator and the request window's splash background appear
		/// before the carry-out is sent. Other types do nothing.
		/// </summary>
		void SendRequest(GameObject obj_, object data_)
		{
			_stClientFriendMixRequest tData = (_stClientFriendMixRequest)data_;

			if (1 == tData.type)
			{
				if (0 == CRequestManager.GetInstance.MemNormalCount)
				{
					((CGUIRequest)CNGUIMngr.GetInstance.MemGUIList["RequestWin"]).MemPopup.MemHiddenRequestCancelPopUp.OneBtnOpen(COtherGameTextXml.GetInstance.GetGameTextData(1331), COtherGameTextXml.GetInstance.GetGameTextData(818));
				}
				else
				{
					CNGUIMngr.GetInstance.OpenSmallLoad();
					((CGUIRequest)CNGUIMngr.GetInstance.MemGUIList["RequestWin"]).ActiveSplashBack(true);
					AsyncSocketSampleApp.FrmClient.GetInstance.NormalRequestCarryOut(tData.friendrequestpk);
				}
			}
			else if (2 == tData.type)
			{
				if (0 == CRequestManager.GetInstance.MemHiddenCount)
				{
					((CGUIRequest)CNGUIMngr.GetInstance.MemGUIList["RequestWin"]).MemPopup.MemHiddenRequestCancelPopUp.OneBtnOpen(COtherGameTextXml.GetInstance.GetGameTextData(1321), COtherGameTextXml.GetInstance.GetGameTextData(816));
				}
				else
				{
					CNGUIMngr.GetInstance.OpenSmallLoad();
					((CGUIRequest)CNGUIMngr.GetInstance.MemGUIList["RequestWin"]).ActiveSplashBack(true);
					AsyncSocketSampleApp.FrmClient.GetInstance.HiddenRequestCarryOut(tData.friendrequestpk);
				}
			}
		}

		/// <summary>
		/// Forces both slots to the hidden background, then fills slot num_ from HiddenDataSave.
		/// The texts and buttons change only when both the hidden-request lookup and its item
		/// lookup succeed.
		/// </summary>
		public void HiddenUpdateData(int num_)
		{
			for (int i = 0; i < 2; ++i)
			{
				MemColor_Group[i].Obj_Normal.SetActive(false);
				MemColor_Group[i].Obj_Hidden.SetActive(true);
			}

			CHiddenRequest _Hidden = COtherXMLParser.GetInstance.GetHiddenRequest(HiddenDataSave[num_].code_);
			CBaseItem _Item = null != _Hidden ? COtherXMLParser.GetInstance.GetItemData(_Hidden.MemItemCode) : null;

			if (null != _Hidden && null != _Item)
			{
				MemInfo[num_].Text_Id.text = HiddenDataSave[num_].friendnick_;
				MemInfo[num_].Text_Title.text = _Item.MemItemName;
				MemCompensation[num_].Text_Firend.text = "300";
				MemInfo[num_].Texture_Img.sellectTextureNum = _Item.MemUINumber;

				switch (HiddenDataSave[num_].accept_)
				{
				case (int)Request_State.Request:
					MemInfo[num_].Text_Complete.gameObject.SetActive(true);
					MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(true);
					MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
					MemBtnGroup[num_].Obj_Timer.SetActive(false);
					MemBtnGroup[num_].Obj_NoOne.SetActive(false);
					break;

				case (int)Request_State.NonRequest:
					MemInfo[num_].Text_Complete.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(true);
					MemBtnGroup[num_].Obj_Timer.SetActive(false);
					MemBtnGroup[num_].Obj_NoOne.SetActive(false);
					break;

				case (int)Request_State.Questing:
					MemInfo[num_].Text_Complete.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Complete.gameObject.SetActive(false);
					MemBtnGroup[num_].Btn_Carryout.gameObject.SetActive(false);
					MemBtnGroup[num_].Obj_Timer.SetActive(true);
					MemBtnGroup[num_].Obj_NoOne.SetActive(false);
					// The indexed PointTimer overload also records in OKButton whether this slot's
					// time has run out.
					MemBtnGroup[num_].Text_Timer.text = PointTimer(num_, HiddenDataSave[num_].time_);
					break;
				}
			}
		}

		public void SetHiddenData(int num_, _stClientFriendHiddenRequest data_)
		{
			Init();
		}

		/// <summary>
		/// Hours come from TotalHours, so they are not wrapped at a day: 26 h 5 m 3 s prints "26 :
		/// 05 : 03". Time at or below zero prints all zeros.
		/// </summary>
		public string PointTimer(long time_)
		{
			long _left_Ticks = time_ - System.DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			System.TimeSpan _time = System.TimeSpan.FromTicks(_left_Ticks);

			if (0 >= _time.TotalSeconds)
			{
				return "00 : 00 : 00";
			}

			int _h = (int)_time.TotalHours;
			int _m = _time.Minutes;
			int _s = _time.Seconds;

			return _h.ToString("D2") + " : " + _m.ToString("D2") + " : " + _s.ToString("D2");
		}

		public string PointTimer(int Index_, long time_)
		{
			long _left_Ticks = time_ - System.DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			System.TimeSpan _time = System.TimeSpan.FromTicks(_left_Ticks);

			if (0 >= _time.TotalSeconds)
			{
				OKButton[Index_] = true;

				return "00 : 00 : 00";
			}
			else
			{
				OKButton[Index_] = false;
			}

			int _h = (int)_time.TotalHours;
			int _m = _time.Minutes;
			int _s = _time.Seconds;

			return _h.ToString("D2") + " : " + _m.ToString("D2") + " : " + _s.ToString("D2");
		}

		/// <summary>
		/// Only the second slot is hidden, so a row can show a single request.
		/// </summary>
		public void Hide()
		{
			MemSlotTwo.SetActive(false);
		}

		void BtnClick(GameObject obj, object data_)
		{
			int _BtnType = (int)data_;

			switch (_BtnType)
			{
				case 1:
					break;
				case 2:
					break;
			}
		}
	}// End of class
}// End of namespace
