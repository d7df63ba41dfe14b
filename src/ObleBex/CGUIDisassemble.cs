/*
 * Runs the soldier disassembly panel inside the soldier inventory: it shows the chosen soldier in
 * the left slot, sends the disassembly request, and plays the result animation that swaps the
 * soldier for the ore it yields. Open or ChangeSlot store the soldier and refresh the slot.
 * DisassembleClick checks for a soldier, then either opens the confirmation popup for rank 4 and
 * above, which answers through ReceiveResultPopUp, or goes straight to DisassembleRun, which sends
 * the request. The server reply arrives in ACKDissaemble, which starts the effect, and Progress
 * must then be called every frame to step through the animation states until it resets everything.
 * MemEffectRun blocks both buttons while the animation runs.
 */
using System;

using UnityEngine;

using ObleBex;

namespace ObleBex
{
	//병사분해(SoulExtract_PopUp)
	public class CGUIDisassemble
	{
		/// <summary>
		/// Created once in Init and registered with the GUI manager under "Disassemble_PopupWin";
		/// DisassembleClick opens it for soldiers of rank 4 or more.
		/// </summary>
		private CGUIDisassemblePopUp MemPopup = null;

		private GameObject MemWin = null;
		private UIButton MemRunBtn = null;
		private UIButton MemCloseBtn = null;
		/// <summary>
		/// Left slot showing the soldier to disassemble; it is a struct, so Init fills its widget
		/// fields in place.
		/// </summary>
		private Slot MemSlot;

		/// <summary>
		/// Soldier currently in the slot; null makes DisassembleClick show a message and
		/// ChangeSlotData do nothing. ReSet and the end of the animation clear it.
		/// </summary>
		private CSoldierDataBase MemSoldierData = null;

		/// <summary>
		/// This field and the next two form the right slot, which shows the ore received;
		/// SetSoulOreData fills it.
		/// </summary>
		private UILabel MemOreCount = null;
		private UITexture MemOreImg = null;
		private UITexture MemOreBackImg = null;
		private GameObject MemSoulText = null;

		/// <summary>
		/// Scale applied to frame time in Progress and to tween durations, so 0.1 on the scaled
		/// clocks is one second of frame time and a duration of TimeSpeed * 10 is one second.
		/// </summary>
		private const float TimeSpeed = 0.1f;
		private const float MemAlphaStartTime = 0.1f;

		/// <summary>
		/// Steps Progress walks through after a successful reply: SlotAlpha waits, ChangeSlot swaps
		/// the slots once, EffectEndWait hides the floating text, and EffectEnd shuts the effect
		/// and returns to None.
		/// </summary>
		private enum Progress_State
		{
			None = 1,

			SlotScale,
			SlotAlpha,
			ChangeSlot,
			EffectEndWait,

			EffectEnd
		}
		private Progress_State MemProgress = Progress_State.None;
		/// <summary>
		/// Scaled clock reset by EffectFirstStart; the SlotAlpha step compares it with
		/// MemAlphaStartTime.
		/// </summary>
		private float MemTimer = 0.0f;
		/// <summary>
		/// True from EffectFirstStart until the EffectEnd step finishes; while it is set, both the
		/// close and run buttons ignore clicks.
		/// </summary>
		private bool MemEffectRun = false;


		/// <summary>
		/// Effect object taken from the scene's "Effect" root when the animation starts, and
		/// cleared when it ends.
		/// </summary>
		private GameObject MemEffect = null;
		private TweenColor TexttwColor = null;
		private TweenPosition TexttwPosition = null;
		private TweenScale SlottwScale = null;
		private TweenAlpha SlottwAlpha = null;

		/// <summary>
		/// Second scaled clock, advanced on every Progress call whatever the state, and reset to
		/// zero only when the EffectEnd step completes.
		/// </summary>
		private float MemEndTime = 0.0f;

		private struct Slot
		{
			public UIButton SlotBtn;
			public UILabel Enchant;
			public UILabel Level;
			public UITexture Img;
			public UITexture BackImg;
		}

		public CGUIDisassemble()
		{
			
		}

		/// <summary>
		/// Must run before the other methods: it caches every widget under "SoulExtract_PopUp",
		/// fills the fixed texts from the game text table, hooks the two buttons and creates the
		/// confirmation popup on the first call only.
		/// </summary>
		public void Init( Transform obj_)
		{
            MemWin = obj_.gameObject;
            MemSlot = new Slot();
			
			obj_.transform.FindChild("SoulExtract_PopUp/Titile/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1878);
			obj_.transform.FindChild("SoulExtract_PopUp/SuccessText/Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1879);
			obj_.transform.FindChild("SoulExtract_PopUp/ConditionText").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1879);
			obj_.transform.FindChild("SoulExtract_PopUp/ConditionText/Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1881);
			obj_.transform.FindChild("SoulExtract_PopUp/Manual").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1882);

			MemCloseBtn = obj_.transform.FindChild("SoulExtract_PopUp/ExtractCloseBtn").GetComponent<UIButton>();
			MemRunBtn = obj_.transform.FindChild("SoulExtract_PopUp/ExtractBtn").GetComponent<UIButton>();
			MemRunBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1883);
			MemSlot.SlotBtn = obj_.transform.FindChild("SoulExtract_PopUp/Slot1").GetComponent<UIButton>();
			MemSlot.Enchant = obj_.transform.FindChild("SoulExtract_PopUp/Slot1/enchant").GetComponent<UILabel>();
			MemSlot.Level = obj_.transform.FindChild("SoulExtract_PopUp/Slot1/level").GetComponent<UILabel>();
			MemSlot.Img = obj_.transform.FindChild("SoulExtract_PopUp/Slot1/tex_Char").GetComponent<UITexture>();
            MemSlot.BackImg = obj_.transform.FindChild("SoulExtract_PopUp/Slot1/tex_Back").GetComponent<UITexture>();
			MemOreCount = obj_.transform.FindChild("SoulExtract_PopUp/Slot3/Count").GetComponent<UILabel>();
			MemOreImg = obj_.transform.FindChild("SoulExtract_PopUp/Slot3/tex_Char").GetComponent<UITexture>();
			MemOreBackImg = obj_.transform.FindChild("SoulExtract_PopUp/Slot3/tex_Back").GetComponent<UITexture>();

			MemSoulText = obj_.transform.FindChild("SoulExtract_PopUp/SoulText").gameObject;
			// Both back images start on texture 0; SlotOnLeft and SlotOnRight show them whenever
			// the matching content is hidden.
			MemSlot.BackImg.sellectTextureNum = 0;
			MemOreBackImg.sellectTextureNum = 0;

			UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseClick;
			UIEventListener.Get(MemRunBtn.gameObject).onClick = DisassembleClick;

            if (MemPopup == null)
            {
                MemPopup = new CGUIDisassemblePopUp();

                CNGUIMngr.GetInstance.SetUIClass("Disassemble_PopupWin", (INGUIWin)MemPopup, 1, UIAnchor.Side.Center);
                CNGUIMngr.GetInstance.InitSubGUI("Disassemble_PopupWin");
            }
		}

		/// <summary>
		/// 0 shows the window and its panel, 1 hides both, and any other value changes nothing.
		/// </summary>
		public void ObjOnOff(int value_)
		{
            if (value_ == 0)
			{
				MemWin.SetActive( true);
				MemWin.transform.FindChild("SoulExtract_PopUp").gameObject.SetActive(true);
			}
			if(value_ == 1)
			{
				MemWin.SetActive( false);
				MemWin.transform.FindChild("SoulExtract_PopUp").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Shows the soldier image and hides the back image, or the reverse, so exactly one of the
		/// two is active.
		/// </summary>
		public void SlotOnLeft( bool data_)
		{
			MemSlot.Img.gameObject.SetActive(data_);
			if(data_)
			{
				MemSlot.BackImg.gameObject.SetActive(false);
			}
			else
			{
				MemSlot.BackImg.gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// Same swap for the ore slot, with the count label following the ore image.
		/// </summary>
		public void SlotOnRight( bool data_)
		{
			MemOreImg.gameObject.SetActive(data_);			
			MemOreCount.gameObject.SetActive(data_);			

			if(data_)
			{
				MemOreBackImg.gameObject.SetActive(false);			
			}
			else
			{
				MemOreBackImg.gameObject.SetActive(true);			
			}

		}

		// 슬롯 선택으로 넘어왔을때
		public void ChangeSlot( CSoldierDataBase SoldierData_)
		{
			MemSoldierData = SoldierData_;

			ChangeSlotData();
		}

		// 열때
		public void Open( CSoldierDataBase SoldierData_)
		{
			MemSoldierData = SoldierData_;

			// Unlike ChangeSlot, this also makes the window visible before filling the slot.
			ObjOnOff(0);

			ChangeSlotData();
		}

		/// <summary>
		/// Plays the cancel sound and empties the slot labels and the inventory's centre text. If
		/// no soldier is held, it also clears the loaded soldier and rebuilds the centre model
		/// view. The item scroll view is reselected in either case.
		/// </summary>
		public void Close()
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008"); //분해 취소
			MemOreCount.text = "";
			SetSlotData( "", "");

			CUI_SoldierInventory Inventory = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			
			Inventory.SetCenterText("");

			if( MemSoldierData == null)
			{
				CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(null);
				CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
				CGUIInventoryRender.GetInstance.MemInvenModelState = false;
				Inventory.MemCenter.ItemEquipUpdate();
				CGUIInventoryRender.GetInstance.ModelInfo();
				Inventory.OnOffCenterBtn(0);
			}

			CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetItmeCount());
		}

		// 센터 부분 병사 삭제
		private void InvenScenterDelete()
		{
			// Clears the centre model after disassembly: it destroys the inventory model and shows
			// text 1073 with centre button mode 4, the same end state ReSet leaves.
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.NONE;
			CGUIInventoryRender.GetInstance.InvenModelDestroy();

			CUI_SoldierInventory Inventory = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			Inventory.SetCenterText(COtherGameTextXml.GetInstance.GetGameTextData(1073));
			Inventory.OnOffCenterBtn(4);
		}

		private void EffectFirstReset()
		{
			// Called once from the ChangeSlot step. It fades the soldier image back in quickly by
			// reversing the alpha tween with a 0.1 s duration and resets the slot scale. It also
			// starts the result text turning from white to yellow over 0.9 s while it rises from y
			// -20 to 0 over 1.7 s.
			SlottwAlpha.duration = TimeSpeed;
			SlottwAlpha.PlayReverse();
			SlottwScale.ResetToBeginning();

			TexttwColor = MemSoulText.GetComponent<TweenColor>();
			TexttwColor.from = new Color(1, 1, 1);
			TexttwColor.to = new Color(1, 1, 0);
			TexttwColor.duration = TimeSpeed * 9.0f;
			TexttwColor.PlayForward();

			TexttwPosition = MemSoulText.GetComponent<TweenPosition>();
			TexttwPosition.from = new Vector3(408, -20, 0);
			TexttwPosition.to = new Vector3(408, 0, 0);
			TexttwPosition.duration = TimeSpeed * 17.0f;
			TexttwPosition.PlayForward();
		}



		public void Progress()
		{
			// Must be called every frame. Both clocks advance by frame time times TimeSpeed, so at
			// 60 fps each call adds about 0.0017; in None only the clocks move.
			MemTimer += Time.deltaTime * TimeSpeed;
			MemEndTime += Time.deltaTime * TimeSpeed;
			switch( MemProgress)
			{
			case Progress_State.SlotAlpha:
				// With MemAlphaStartTime at 0.1, this step waits one second of frame time after
				// EffectFirstStart.
				if ( MemTimer >= MemAlphaStartTime)
				{
					MemProgress = Progress_State.ChangeSlot;
				}
				break;
			case Progress_State.ChangeSlot:
				
				// Runs on a single frame: it shows the ore instead of the soldier, resets both
				// inventory filters to show all, clears the centre model and starts the result
				// text.
				SlotOnLeft(false);
				SlotOnRight(true);
				CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_All);
				CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
				InvenScenterDelete();
				

				MemSoulText.SetActive(true);
				EffectFirstReset();
				CSoundPlayerManager.GetInstance.OneShotPlay("Ef_0002");
				MemProgress = Progress_State.EffectEndWait;
				break;
			case Progress_State.EffectEndWait:
				// 0.18 on the scaled clock is 1.8 s of accumulated frame time. The text tweens are
				// rewound so the next run starts from their first values.
				if( MemEndTime >= 0.18f)
				{
					TexttwColor.ResetToBeginning();
					TexttwPosition.ResetToBeginning();
				MemSoulText.SetActive(false);
					MemProgress = Progress_State.EffectEnd;
					CDebug.GetInstance.Sm("용병 분해 닫기 클릭_EffectEndWait");
				}
				break;
			case Progress_State.EffectEnd:
				// At 0.26 (2.6 s), the effect is hidden and all run state cleared. The front box
				// created by DisassembleRun is removed, and NotCoercively, which ACKDissaemble
				// set, is turned off again.
				if( MemEndTime >= 0.26f)
				{
					CDebug.GetInstance.Sm("용병 분해 닫기 클릭_EffectEnd");
					MemEffect.SetActive(false);
					

					MemSoldierData = null;
					MemEffect = null;
					MemEffectRun = false;
					MemProgress = Progress_State.None;

					CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(null);
					CGUIInventoryMngr.GetInstance.SetDisassembleUpdateRequest(false);

					CNGUIMngr.GetInstance.FrontBoxDelete();

					CNGUIMngr.GetInstance.NotCoercively = false;
					MemEndTime = 0.0f;
				}
				break;
			}
		}

		// 분해 닫기 버튼
		public void CloseClick( GameObject ptr_, object obj_)
		{
			CDebug.GetInstance.Sm("용병 분해 닫기 클릭_11");

			// Clicks during the animation are dropped, so closing cannot cut into the state
			// machine.
			if( MemEffectRun == true)
			{
				return;
			}
			CDebug.GetInstance.Sm("용병 분해 닫기 클릭_22");
			

			CGUIInventoryMngr.GetInstance.DisassembleClose();
		}

		// 슬롯상단의 아이템을 클릭했을때
		public void ChangeSlotData()
		{
            // Without a soldier nothing changes, and the slot keeps whatever it showed.
            if (MemSoldierData == null)
            {
                return;
            }

			// Restores the last left filter and sets centre button mode 5 with empty text before
			// drawing the soldier.
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort( CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());

			CUI_SoldierInventory Inventory = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			Inventory.SetCenterText("");
			Inventory.OnOffCenterBtn(5); // SoulExtract_Empty

			MemSoulText.SetActive(false);

			string plus_num = "";

			SlotOnLeft(true);
			SlotOnRight(false);
			// Enchant 0 leaves the label empty; enchant 3 at level 12 gives "+3" and "Lv. 12".
			if(MemSoldierData.enchant_ != 0)
			{
				plus_num = "+" + MemSoldierData.enchant_.ToString();			
			}

			SetSlotData( plus_num, "Lv. " + MemSoldierData.level.ToString() + "");

			MemSlot.Img.sellectTextureNum = (int)MemSoldierData.mercenaryBase_.MemTextureNumber;
			MemOreCount.text = "";
		}

		// 분해팝업창의 승낙버튼 눌렀을때
		public void ReceiveResultPopUp(bool data_)
		{
			// Answer from the confirmation popup: true goes on to the same DisassembleRun as the
			// direct path, and false empties the slot through ReSet.
			if( data_ == true)
			{
				DisassembleRun();
			}
			else
			{
				ReSet();
			}
		}

		private void SetSlotData(string enchant_, string level_)
		{
			MemSlot.Enchant.text = enchant_;
			MemSlot.Level.text = level_;
		}

		private void ReSet()
		{
			// Returns the panel and the inventory centre to the empty state: no soldier, both
			// slots showing back images, the last left filter restored and the centre model
			// destroyed.
			MemSoldierData = null;
			SetSlotData( "", "");

			SlotOnLeft(false);
			SlotOnRight(false);

			CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(null);
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());

			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.NONE;
			CGUIInventoryRender.GetInstance.InvenModelDestroy();

			CUI_SoldierInventory Inventory = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			Inventory.SetCenterText(COtherGameTextXml.GetInstance.GetGameTextData(1073));
			Inventory.OnOffCenterBtn(4);
		}

		private void EffectFirstStart()
		{
			// Needs a scene object named "Effect" with a child "hfx-ui-soul-extract01"; the effect
			// is scaled by 370 and placed 3 left of and 8 below the slot button.
			GameObject effect_ = GameObject.Find("Effect");

			MemEffect = effect_.transform.FindChild("hfx-ui-soul-extract01").gameObject;
			MemEffect.transform.localScale = new Vector3(370.0f, 370.0f, 370.0f);
			MemEffect.transform.localPosition = new Vector3(MemSlot.SlotBtn.transform.localPosition.x - 3, MemSlot.SlotBtn.transform.localPosition.y - 8.0f, 0.0f);

			// The slot grows to 1.2 over 1 s while the soldier image fades from 1 to 0 over 1.8 s;
			// the ChangeSlot step later reverses the fade.
			SlottwScale = MemSlot.SlotBtn.gameObject.GetComponent<TweenScale>();
			SlottwScale.to = new Vector3(1.2f, 1.2f, 1.2f);
			SlottwScale.duration = TimeSpeed * 10.0f;
			SlottwScale.PlayForward();

			SlottwAlpha = MemSlot.Img.gameObject.GetComponent<TweenAlpha>();
			SlottwAlpha.from = 1.0f;
			SlottwAlpha.to = 0.0f;
			SlottwAlpha.duration = TimeSpeed * 18.0f;
			SlottwAlpha.PlayForward();

			// Starts the state machine at SlotAlpha with a fresh timer and blocks the buttons.
			MemTimer = 0.0f;
			MemEffect.SetActive(true);
			MemEffectRun = true;
			MemProgress = Progress_State.SlotAlpha;
		}

		// 분해 시작
		private void DisassembleRun()
		{
			CInventoryData Inven = CInventoryManager.GetInstance.MemInven;

			// When the inventory already holds at least Global.GetInstance.Inventory entries, an
			// error popup is shown and no request is sent; with a limit of 100 and 100 entries,
			// the run stops here.
			if( Global.GetInstance.Inventory <= Inven.MemInven.Count)
			{
				CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK,
			                                    "Error",
			                                    COtherGameTextXml.GetInstance.GetGameTextData(752),
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1630),
				                                     null);
				return;
			}

			// The small loader and front box stay up while the request is pending; ACKDissaemble
			// closes the loader, and the EffectEnd step deletes the front box.
			CNGUIMngr.GetInstance.OpenSmallLoad();
			CNGUIMngr.GetInstance.FrontBoxCreate();

			// Reads pk_ from MemSoldierData, so a soldier must already be set.
			SendServerData( MemSoldierData.pk_);
		}

		// 하단의 분해버튼 클릭시
		public void DisassembleClick( GameObject ptr_, object obj_)
		{
			CDebug.GetInstance.Sm("용병 분해 실행 클릭_11");

			if( MemEffectRun == true)
			{
				return;
			}

			CDebug.GetInstance.Sm("용병 분해 실행 클릭_22");

			if( MemSoldierData == null)
			{	//재료가 없습니다.		
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), 
				                                    COtherGameTextXml.GetInstance.GetGameTextData(1186), COtherGameTextXml.GetInstance.GetGameTextData(1630), "");
				return;
			}
			
			CDebug.GetInstance.Sm("용병 분해 실행 클릭_33");
			// Rank 4 or higher needs confirmation in the popup. Lower ranks are checked with
			// SoldierItemCheck on the loaded soldier, and when that returns true a message is
			// shown instead of disassembling.
			if( (int)MemSoldierData.mercenaryBase_.MemRank >= 4)
			{	
				//4성 이상
				CNGUIMngr.GetInstance.OpenGUI("Disassemble_PopupWin");

				MemPopup.Open(this, MemSoldierData);
			}
			else
			{
				// 4성 이하							
				if( CGUIInventoryMngr.GetInstance.SoldierItemCheck( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad()) == true)
				{		
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(820), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), "");
					return;
				}

				DisassembleRun();
			}
		}

		// 팝업에서 결과 받음
		public void DisassembleCheckOne( GameObject ptr_, object obj_)
		{
			// Handler for a generic popup button: it closes that popup and runs without repeating
			// the click checks.
			CPopupManager.GetInstance.PopupClose();
			DisassembleRun();
		}

		public void SendServerData(uint Pk_)
		{
			AsyncSocketSampleApp.FrmClient.GetInstance.OnResolveCard( CPlayerManager.GetInstance.MyID, Pk_);
		}

		public void ACKDissambleRelese()
		{
			// Only removes the front box created by DisassembleRun; the small loader, MemEffectRun
			// and the slot are left unchanged.
			CNGUIMngr.GetInstance.FrontBoxDelete();
		}

		public void ACKDissaemble(ushort code_, ushort count_)
		{
			// Handles a successful reply carrying the ore's item code and amount: it closes the
			// loader, flags the inventory for update, starts the animation and fills the ore slot.
			// NotCoercively stays true until the EffectEnd step clears it.
			CNGUIMngr.GetInstance.CloseSmallLoad();

			CGUIInventoryMngr.GetInstance.SetDisassembleUpdateRequest(true);
			EffectFirstStart();

			SetSlotData( "", "");
			SetSoulOreData( code_, count_);
			
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1108"); //분해

			CNGUIMngr.GetInstance.NotCoercively = true;
		}

		// 재료
		private void SetSoulOreData(ushort code_, ushort count_)
		{
			// The item is looked up before the switch. Only codes 10601, 10602 and 10603 change
			// the ore texture; any other code keeps the previous texture, while the name and count
			// are still written.
			CBaseItem Item = COtherXMLParser.GetInstance.GetItemData((int)code_);

			switch( code_)
			{
			case 10601:
				MemOreImg.sellectTextureNum = Item.MemUINumber;
				break;
			case 10602:
				MemOreImg.sellectTextureNum = Item.MemUINumber;
				break;
			case 10603:
				MemOreImg.sellectTextureNum = Item.MemUINumber;
				break;
			}
			// The result text is the item name, a space, the count and game text 1524; for a count
			// of 5, the name is followed by " 5" and then that text.
			MemSoulText.GetComponent<UILabel>().text = Item.MemItemName + " " + count_.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1524);
			MemOreCount.text = count_.ToString();
		}
	};
};
