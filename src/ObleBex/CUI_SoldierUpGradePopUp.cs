/*
 * Drives the result popup shown after a soldier is enhanced, mixed, upgraded or pulled from gacha.
 * Init looks up the child widgets once and clones a success effect. Open reads the popup data and
 * state from CGUISoldierUpGradePopUpMngr and fills the labels each state needs. In the gacha
 * state, RotationOn lets the shown model be turned by dragging. Close undoes the visual state and
 * asks the manager to destroy the inventory model, and also the model assets when only the gacha
 * soldier window is still open.
 */
using UnityEngine;

namespace ObleBex
{
	public class CUI_SoldierUpGradePopUp : INGUIWin
	{
		/// <summary>
		/// Root of the popup under MemWin; most widgets are found relative to it, and showing or
		/// hiding it hides the whole popup.
		/// </summary>
		GameObject MemWins = null;
		UISprite MemBackImg;
		UISprite MemRank;
		UILabel MemTitlieText;
		UILabel MemSoldierName;
		UILabel MemEnchant;
		UILabel MemUpGradeText;
		UIImagesIcon MemMark;
		UILabel MemMarkName;
		UISprite MemPopUpBg;
		UISprite MemEffectBack;
		//강화성공
		UISprite MemResyltPopUp;
		UISprite MemResyltBack;
		UIButton MemOkBtn;
		
		UILabel MemLevelValue_1;
		UILabel MemLevelValue_2;
		UILabel MemAttacklValue_1;
		UILabel MemAttacklValue_2;
		UILabel MemAttacklValue_3;
		UILabel MemDefenseValue_1;
		UILabel MemDefenseValue_2;
		UILabel MemDefenseValue_3;
		UILabel MemHpValue_1;
		UILabel MemHpValue_2;
		UILabel MemHpValue_3;
		UILabel MemLevelOne;
		UILabel MemLevelTwo;
		
		/// <summary>
		/// A single vector reused by both rank switches to build the rank sprite's local position.
		/// </summary>
		Vector3 MemPosition = Vector3.zero;
		//캐릭터모델	
		GameObject MemModel = null;
		GameObject MemModelRotation = null;
		/// <summary>
		/// Stages of a rotate gesture: press, drag and release.
		/// </summary>
		public enum eModelRotStart
		{
			OnePonit = 0,
			TwoPonit,
			EndPonit,
		}
		/// <summary>
		/// Screen x coordinates in pixels: the last sampled pointer position and the current one
		/// during a drag.
		/// </summary>
		float startposition_1, startposition_2;
		/// <summary>
		/// Scales the pointer movement into degrees of rotation per second.
		/// </summary>
		const float ModelRotSpeed = 10.0f;	
		/// <summary>
		/// MemEft is this window's clone of MemEftTwo; only the clone is shown, hidden and parented
		/// here.
		/// </summary>
		GameObject MemEft = null;
		GameObject MemEftTwo = null;
		GameObject MemEftPosition = null;
		
		GameObject MemTouchText = null;
		
		/// <summary>
		/// Always reports the window as ready to load, so nothing is waited for.
		/// </summary>
		public override bool BeforeLoading ()
		{
			return true;
		}	
		
		public override void Init ()
		{			
			// Each lookup assumes its path exists; if FindChild returns null, the following
			// .gameObject or GetComponent throws.
			MemWins = MemWin.transform.FindChild ("SoldierEftPopUp").gameObject;
			MemBackImg = MemWin.transform.FindChild ("SoldierEftPopUp/Images/Images3").GetComponent <UISprite>();
			
			GameObject GACHAObject = GameObject.Find ("Camera_2");
			MemTouchText = MemWin.transform.FindChild ("SoldierEftPopUp/EmptyText_3").gameObject;
			MemTouchText.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1943);
			MemModelRotation = MemWins.transform.FindChild ("Images/ModelRotation2").gameObject;
			UIEventListener.Get(MemModelRotation).onPress += DelegateMyCharModelRotPress;
			UIEventListener.Get(MemModelRotation).onDrag  += DelegateMyCharModelRotDrag;
			MemPopUpBg = MemWins.transform.FindChild ("Images/ModelRotation").GetComponent <UISprite>();
			UIEventListener.Get(MemPopUpBg.gameObject).onClick = CloseBtn;
			MemSoldierName = MemWins.transform.FindChild ("EmptyText_2").GetComponent <UILabel>();
			MemTitlieText = MemWins.transform.FindChild ("EmptyText_1").GetComponent <UILabel>();
			MemRank = MemWins.transform.FindChild ("rank").GetComponent<UISprite>();
			MemEnchant = MemWins.transform.FindChild ("EmptyText_4").GetComponent <UILabel>();
			MemUpGradeText = MemWins.transform.FindChild ("EmptyText_5").GetComponent <UILabel>();
			MemResyltPopUp = MemWins.transform.FindChild ("resultPopUp").GetComponent<UISprite>();
			MemResyltPopUp.transform.FindChild ("Titlie/text").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1944);
			MemResyltPopUp.transform.FindChild ("SoulBuildup/level").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1945);
			MemResyltPopUp.transform.FindChild ("SoulBuildup/hp").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1946);
			MemResyltPopUp.transform.FindChild ("SoulBuildup/attack").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1807);
			MemResyltPopUp.transform.FindChild ("SoulBuildup/defense").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1808);
			MemOkBtn = MemWins.transform.FindChild ("resultPopUp/OkBtn").GetComponent<UIButton>();
			MemOkBtn.transform.FindChild ("text").GetComponent<UILabel> ().text = COtherGameTextXml.GetInstance.GetGameTextData ((int)MessageCode.Message_1940);
			UIEventListener.Get(MemOkBtn.gameObject).onClick = PopUpOkbtn;
			MemLevelValue_1 = MemResyltPopUp.transform.FindChild ("SoulBuildup/level/value1").GetComponent<UILabel>();			
			MemLevelValue_2 = MemResyltPopUp.transform.FindChild ("SoulBuildup/level/value2").GetComponent<UILabel>();
			MemAttacklValue_1 = MemResyltPopUp.transform.FindChild ("SoulBuildup/attack/value1").GetComponent<UILabel>();
			MemAttacklValue_2 = MemResyltPopUp.transform.FindChild ("SoulBuildup/attack/value2").GetComponent<UILabel>();
			MemAttacklValue_3 = MemResyltPopUp.transform.FindChild ("SoulBuildup/attack/value3").GetComponent<UILabel>();
			MemDefenseValue_1 = MemResyltPopUp.transform.FindChild ("SoulBuildup/defense/value1").GetComponent<UILabel>();
			MemDefenseValue_2 = MemResyltPopUp.transform.FindChild ("SoulBuildup/defense/value2").GetComponent<UILabel>();
			MemDefenseValue_3 = MemResyltPopUp.transform.FindChild ("SoulBuildup/defense/value3").GetComponent<UILabel>();
			MemHpValue_1 = MemResyltPopUp.transform.FindChild ("SoulBuildup/hp/value1").GetComponent<UILabel>();
			MemHpValue_2 = MemResyltPopUp.transform.FindChild ("SoulBuildup/hp/value2").GetComponent<UILabel>();
			MemHpValue_3 = MemResyltPopUp.transform.FindChild ("SoulBuildup/hp/value3").GetComponent<UILabel>();
			MemEffectBack = MemWins.transform.FindChild ("EffectBack").GetComponent<UISprite>();
			MemMark = MemWins.transform.FindChild ("Mark").GetComponent<UIImagesIcon>();
			MemMarkName = MemWins.transform.FindChild ("MarkName").GetComponent<UILabel>();

			MemEftPosition = MemWins.transform.FindChild ("EftPosition").gameObject;
			// The success effect is taken from a shared effect node under the UI root and cloned
			// below, so the shared instance is left untouched.
			GameObject obj = GameObject.Find ("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-common-sucess01").gameObject; 
			MemEftTwo = (GameObject)obj.gameObject;
			
			// Hands the model anchor to the manager, which places the soldier model there.
			CGUISoldierUpGradePopUpMngr.GetInstance.MemModelPosition = MemWins.transform.FindChild ("ModelPosition").gameObject;
			obj = MemEftTwo;
			MemEft = Object.Instantiate(obj) as GameObject;
			MemEft.transform.parent = MemEftPosition.transform;
			MemEft.transform.localPosition = Vector3.zero;
			// Parented at the anchor's origin and scaled by 300, the value used for this effect in
			// the UI space.
			MemEft.transform.localScale = new Vector3(300.0f,300.0f,1);
			// Runs only after every lookup and the effect clone are done.
			base.Init ();
		}
		
		public override void Open ()
		{			
			// Shown before the state is applied; the gacha state hides it again in Open(soldier_).
			MemWins.SetActive(true);
			
			CSoldierUpGradePopUpData data = CGUISoldierUpGradePopUpMngr.GetInstance.GetData ();
			// The load state is set before the soldier is shown, so the manager knows a model is
			// being loaded for this popup.
			CGUISoldierUpGradePopUpMngr.GetInstance.MemInvenCharLoadState = CGUISoldierUpGradePopUpMngr.eCharacterLoadState.ON;
			Open (data.MemSoldier);
			
			// Registers Close under this window's name; Close removes it again.
			CNGUIMngr.GetInstance.ADDCloseDelegate (MemWin.name, Close);
		}
		
		/// <summary>
		/// Shows or hides the popup root. Showing it also replays the effect and fade, which the
		/// gacha state skipped while it kept the popup hidden.
		/// </summary>
		public void ActiveWin(bool state_)
		{
			MemWins.SetActive(state_);
			if (state_ == true)
			{
				MemEft.SetActive (true);
				EftStart ();
			}
		}
		
		public override void Close ()
		{
			// Unregisters the close delegate before the base close so it cannot fire for a window
			// that is already closed.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate (MemWin.name);
			base.Close ();
			// Restores full opacity on the fade sprite that EftStart fades to 0, so the next
			// opening starts from a visible state.
			MemEffectBack.color = new Color32(255,255,255,255);
			MemEft.SetActive (false);
			CGUISoldierUpGradePopUpMngr.GetInstance.InvenModelDestroy ();
			
			// Flags for whether the gacha soldier, inventory and friend lobby windows are each
			// registered, created and active in the hierarchy.
			bool sol = false;
			bool inv = false;
			bool dat = false;
			
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Gacha_SoldierWin") == true 
			   && CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"].MemWin != null
			   && CNGUIMngr.GetInstance.MemGUIList["Gacha_SoldierWin"].MemWin.activeInHierarchy == true)
			{
				sol = true;
			}
			
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin") == true 
			   && CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin != null
			   && CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin.activeInHierarchy == true)
			{
				inv = true;
			}
			
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FriendLobbyWin") == true 
			   && CNGUIMngr.GetInstance.MemGUIList["FriendLobbyWin"].MemWin != null
			   && CNGUIMngr.GetInstance.MemGUIList["FriendLobbyWin"].MemWin.activeInHierarchy == true)
			{
				dat = true;
			}
			
			// Model assets are freed only when the gacha soldier window is the one still open.
			// When the inventory or friend lobby is open the assets are kept, since only the
			// inventory model instance was destroyed above.
			if(inv == false && sol == true && dat == false)
			{
				MemModel =null;
				CGUISoldierUpGradePopUpMngr.GetInstance.InvenModelAssetDestroy();
			}
		}
		
		public override void Update ()
		{
			// Each frame is passed on to the manager, which advances the inventory character.
			CGUISoldierUpGradePopUpMngr.GetInstance.InvenCharacterUpDate ();
		}
		
		/// <summary>
		/// Sets up the popup for the manager's current state. The gacha state takes its soldier
		/// from the manager's MemSoldierBase, and every other state takes it from soldier_. Either
		/// missing source returns right after base.Open, with the widgets left as they were.
		/// </summary>
		public void Open(CSoldierDataBase soldier_)
		{
			base.Open();
			
			if(CGUISoldierUpGradePopUpMngr.GetInstance.GetState() == eUpGradePopUpState.SoldierGacha)
			{
				if(CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase == null)
				{
					return;	
				}
			}
			else if(soldier_ == null)
			{
				return;	
			}
			eUpGradePopUpState state_ = CGUISoldierUpGradePopUpMngr.GetInstance.GetState();
			// Shared setup: the background catches taps, the touch hint is shown and the rotate
			// area stays hidden until RotationOn enables it.
			MemPopUpBg.gameObject.SetActive(true);
			MemTouchText.SetActive (true);
			MemModelRotation.SetActive (false);
			switch(state_)
			{
			case eUpGradePopUpState.SoulBuildup:
				MemEft.SetActive (true);
				EftStart ();
				MemSoldierName.gameObject.SetActive(false);
				MemRank.gameObject.SetActive(false);
				MemResyltPopUp.gameObject.SetActive(false);
				MemEnchant.gameObject.SetActive(true);
				MemUpGradeText.gameObject.SetActive(false);
				MemMark.gameObject.SetActive(false);
				MemMarkName.gameObject.SetActive(false);
				MemModelRotation.collider.enabled = false;
				MemTitlieText.text = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1526);
				// Enchant label reads as "+" and the enchant value, for example "+3".
				MemEnchant.text = "+" + soldier_.enchant_;
		
				// The result popup is filled now but stays hidden until the background is tapped
				// (see CloseBtn). The level is unchanged by this step, so both columns show it.
				MemLevelValue_1.text = soldier_.level.ToString();
				MemLevelValue_2.text = soldier_.level.ToString();
				// For each stat, value1 is the manager's base value, value2 is the base plus the
				// enchant bonus and value3 is the bonus in brackets. For attack 120 and
				// MemEnchantAttack 15, the labels read "120", "135" and "( +15)".
				MemAttacklValue_1.text = CGUISoldierUpGradePopUpMngr.GetInstance.GetAttack().ToString();
				MemAttacklValue_2.text = (CGUISoldierUpGradePopUpMngr.GetInstance.GetAttack() + soldier_.mercenaryBase_.MemEnchantAttack).ToString();
				MemAttacklValue_3.text = "( +" + soldier_.mercenaryBase_.MemEnchantAttack + ")";
				MemDefenseValue_1.text = CGUISoldierUpGradePopUpMngr.GetInstance.GetDefense().ToString();
				MemDefenseValue_2.text = (CGUISoldierUpGradePopUpMngr.GetInstance.GetDefense() + soldier_.mercenaryBase_.MemEnchantDefense).ToString();
				MemDefenseValue_3.text = "( +" + soldier_.mercenaryBase_.MemEnchantDefense + ")";
				MemHpValue_1.text = CGUISoldierUpGradePopUpMngr.GetInstance.GetHp().ToString();
				MemHpValue_2.text = (CGUISoldierUpGradePopUpMngr.GetInstance.GetHp() + soldier_.mercenaryBase_.MemEnchantHP).ToString();
				MemHpValue_3.text = "( +" + soldier_.mercenaryBase_.MemEnchantHP + ")";
				CGUIInventoryMngr.GetInstance.EndEnchant();
				CGUIInventoryRender.GetInstance.ModelInfo();
				break;
			case eUpGradePopUpState.SoulMix:
				MemEft.SetActive (true);
				EftStart ();
				MemSoldierName.gameObject.SetActive(true);
				MemRank.gameObject.SetActive(true);
				MemResyltPopUp.gameObject.SetActive(false);
				MemEnchant.gameObject.SetActive(false);
				MemUpGradeText.gameObject.SetActive(false);
				MemMark.gameObject.SetActive(true);
				MemMarkName.gameObject.SetActive(true);
				MemModelRotation.collider.enabled = false;
				// The icon index is the attribute value minus one, so an attribute with value 1
				// selects icon 0.
				MemMark.sellectIconNum = (int)soldier_.mercenaryBase_.MemAttribute - 1;
				MarkTextColor(soldier_.mercenaryBase_.MemAttribute);
				// The group name is read from the manager's MemSoldierBase, not from soldier_.
				MemMarkName.text = GetSoldierTradeGroup();
				MemTitlieText.text = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1473);
				MemSoldierName.text = soldier_.mercenaryBase_.MemName;
				// Each rank fills a larger share of the rank sprite, in steps of about one sixth,
				// and moves it further left so the visible part stays placed. Rank 0 sets the fill
				// to 0 and keeps the last position. Ranks above 6 change nothing.
				switch((int)soldier_.mercenaryBase_.MemRank)
				{
				case 0:
					MemRank.fillAmount = 0.0f;
					break;
				case 1:
					MemRank.fillAmount = 0.17f;
					MemPosition.Set(-1541.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 2:
					MemRank.fillAmount = 0.34f;
					MemPosition.Set(-1559.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 3:
					MemRank.fillAmount = 0.50f;
					MemPosition.Set(-1598.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 4:
					MemRank.fillAmount = 0.67f;
					MemPosition.Set(-1627.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 5:
					MemRank.fillAmount = 0.84f;
					MemPosition.Set(-1661.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 6:
					MemRank.fillAmount = 1.0f;
					MemPosition.Set(-1696.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				}
				break;
			case eUpGradePopUpState.SoulUpGrade:
				MemEft.SetActive (true);
				EftStart ();
				MemSoldierName.gameObject.SetActive(false);
				MemRank.gameObject.SetActive(false);	
				MemResyltPopUp.gameObject.SetActive(false);
				MemEnchant.gameObject.SetActive(false);
				MemUpGradeText.gameObject.SetActive(true);
				MemMark.gameObject.SetActive(true);
				MemMarkName.gameObject.SetActive(true);
				MemModelRotation.collider.enabled = false;

				MemMark.sellectIconNum = (int)soldier_.mercenaryBase_.MemAttribute - 1;
				MarkTextColor(soldier_.mercenaryBase_.MemAttribute);
				MemMarkName.text = GetSoldierTradeGroup();
				MemTitlieText.text = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1328);
				CGUIInventoryMngr.GetInstance.SoldierBreakthroughClose();
				// Shows the current and next level separated by four spaces, for example level 7
				// gives "7    8".
				MemUpGradeText.text = soldier_.level + "    " + (soldier_.level+1);
				break;
				
			// The gacha state fills the widgets while both the popup and the model are hidden, and
			// turns on the rotate collider. The popup is shown later through ActiveWin.
			case eUpGradePopUpState.SoldierGacha:	
				// MemSoldierName and MemRank are switched off and then on again further down, so
				// they end up visible.
				MemTouchText.SetActive (false);
				MemPopUpBg.gameObject.SetActive(false);
				MemWins.SetActive (false);
				CGUISoldierUpGradePopUpMngr.GetInstance.ActiveModel (false);
				MemSoldierName.gameObject.SetActive(false);
				MemRank.gameObject.SetActive(false);
				MemResyltPopUp.gameObject.SetActive(false);
				MemEnchant.gameObject.SetActive(false);
				MemUpGradeText.gameObject.SetActive(false);
				MemMark.gameObject.SetActive(true);
				MemMarkName.gameObject.SetActive(true);
				MemSoldierName.gameObject.SetActive(true);
				MemRank.gameObject.SetActive(true);
				MemModelRotation.collider.enabled = true;
				MemTitlieText.text = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1490);
				MemMark.sellectIconNum = (int)CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase.MemAttribute - 1;
				MemMarkName.text = GetSoldierTradeGroup();
				MarkTextColor(CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase.MemAttribute);
				MemSoldierName.text = CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase.MemName;
				// Same rank fill and position table as in the SoulMix case, applied to the gacha
				// soldier.
				switch((int)CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase.MemRank)
				{
				case 0:
					MemRank.fillAmount = 0.0f;
					break;
				case 1:
					MemRank.fillAmount = 0.17f;
					MemPosition.Set(-1541.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 2:
					MemRank.fillAmount = 0.34f;
					MemPosition.Set(-1559.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 3:
					MemRank.fillAmount = 0.50f;
					MemPosition.Set(-1598.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 4:
					MemRank.fillAmount = 0.67f;
					MemPosition.Set(-1627.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 5:
					MemRank.fillAmount = 0.84f;
					MemPosition.Set(-1661.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				case 6:
					MemRank.fillAmount = 1.0f;
					MemPosition.Set(-1696.0f, 40.0f,0.0f);
					MemRank.transform.localPosition = MemPosition;
					break;
				}
				break;
			}
		}

		/// <summary>
		/// Returns the localized group name for the manager's current soldier. Attributes that are
		/// not one of the four groups give an empty string.
		/// </summary>
		private string GetSoldierTradeGroup ()
		{
			string _type = string.Empty;
			switch(CGUISoldierUpGradePopUpMngr.GetInstance.GetData().MemSoldierBase.MemAttribute)
			{
			case eCharAttribute.GROUP_A:
				_type = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1657); 
				break;
			case eCharAttribute.GROUP_B:
				_type = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1633); 
				break;
			case eCharAttribute.GROUP_C:
				_type = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_1685); 
				break;
			case eCharAttribute.GROUP_D:
				_type = COtherGameTextXml.GetInstance.GetGameTextData((int)MessageCode.Message_2098); 
				break;
			}
			return _type;
		}

		private void EscPopUpOk ()
		{
			Close();
		}

		void PopUpOkbtn (GameObject ptr_, object obj_)
		{
			EscPopUpOk ();
		}

		/// <summary>
		/// The escape path goes through the same branch as a background tap, so a SoulBuildup popup
		/// first shows its result panel instead of closing.
		/// </summary>
		public void EscClose ()
		{
			CloseBtn (null, null);
		}

		/// <summary>
		/// In SoulBuildup the first tap only opens the result panel, and its OK button closes the
		/// popup. Every other state closes at once.
		/// </summary>
		private void CloseBtn (GameObject ptr_, object obj_)
		{
			if(CGUISoldierUpGradePopUpMngr.GetInstance.GetState() == eUpGradePopUpState.SoulBuildup)
			{
				MemResyltPopUp.gameObject.SetActive(true);
			}
			else
			{
				Close();	
			}
		}

		/// <summary>
		/// Sets the label's two gradient colours for groups A to C. Any other group keeps the
		/// gradient from the previous call.
		/// </summary>
		void MarkTextColor (eCharAttribute group_)
		{
			switch(group_)
			{
			case eCharAttribute.GROUP_A:
				MemMarkName.gradientTop = new Color32(176,248,255,255);
				MemMarkName.gradientBottom = new Color32(43,159,255,255);
				break;
			case eCharAttribute.GROUP_B:
				MemMarkName.gradientTop = new Color32(255,81,30,255);
				MemMarkName.gradientBottom = new Color32(253,255,92,255);
				break;
			case eCharAttribute.GROUP_C:
				MemMarkName.gradientTop = new Color32(15,205,255,255);
				MemMarkName.gradientBottom = new Color32(88,255,138,255);
				break;	
			}
		}

		/// <summary>
		/// Rebuilds the tween on every call so the effect backdrop fades from fully opaque to
		/// transparent over 2 seconds. ResetToBeginning puts it back at the start before it is
		/// enabled.
		/// </summary>
		public void EftStart ()
		{
			MemEffectBack.GetComponent<TweenAlpha>().from = 1.0f;
			MemEffectBack.GetComponent<TweenAlpha>().to = 0.0f;
			MemEffectBack.GetComponent<TweenAlpha>().duration = 2.0f;
			MemEffectBack.GetComponent<TweenAlpha>().ResetToBeginning ();
			MemEffectBack.GetComponent<TweenAlpha>().enabled = true;
		}
		
		/// <summary>
		/// Only acts in the gacha state with a model given. It stores the model for the drag
		/// handlers and moves the rotate area to the first UI camera's position, then 150 units
		/// left in local space with z set to 0.
		/// </summary>
		public void RotationOn (GameObject model_)
		{
			if(model_ == null)
			{
				return ;	
			}
			
			if(CGUISoldierUpGradePopUpMngr.GetInstance.GetState() != eUpGradePopUpState.SoldierGacha)
			{
				return ;	
			}
			
			MemModel = model_;
			MemModelRotation.SetActive(true);
			Camera Cam = CNGUIMngr.GetInstance.GetUICamera (0);
			MemModelRotation.transform.position = Cam.transform.position;
			MemModelRotation.transform.localPosition = new Vector3(MemModelRotation.transform.localPosition.x-150.0f, MemModelRotation.transform.localPosition.y, 0.0f);
		}
		
		/// <summary>
		/// A press starts a gesture and a release ends it, both acting on the model stored by
		/// RotationOn.
		/// </summary>
		void DelegateMyCharModelRotPress (GameObject obj_, bool data_)
		{
			if (data_ == true)
			{
				DelegateCharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemModel, 0);
			}
			else 
			{
				DelegateCharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemModel, 0);
			}
		}
		
		/// <summary>
		/// Every drag event rotates by the distance the pointer moved since the last sample; the
		/// drag delta itself is not used.
		/// </summary>
		void DelegateMyCharModelRotDrag (GameObject obj_, Vector2 data_)
		{
			DelegateCharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemModel, 0);
		}
		
		/// <summary>
		/// Does nothing until RotationOn has stored a model. Press records the pointer x. Drag
		/// turns the model about the world up axis by (previous x − current x) × 10 × deltaTime,
		/// then keeps the current x for the next event.
		/// </summary>
		private void DelegateCharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_, byte number_)
		{
			if (null == obj_)
			{
				return ;
			}
			modelstate_ = eModelRotStart.OnePonit;
			switch(state_)
			{
			case eModelRotStart.OnePonit:
				modelstate_ = eModelRotStart.TwoPonit;
				// With two or more touches the first touch is read. Otherwise the mouse position
				// is used, but only while the left button is held.
				if(1 < Input.touchCount)
				{
					startposition_1 = Input.touches[0].position.x;
				}
				else if (Input.GetMouseButton(0))
				{
					startposition_1 = Input.mousePosition.x;
				}
				break;
			case eModelRotStart.TwoPonit:
				if(1 < Input.touchCount)
				{
					startposition_2 = Input.touches[0].position.x;
					// Worked example: x moving from 500 to 480 with deltaTime 0.016 gives (500 −
					// 480) × 10 × 0.016 = 3.2 degrees; moving right gives a negative angle.
					obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
					startposition_1 = startposition_2;
				}
				else if (Input.GetMouseButton(0))
				{
					startposition_2 = Input.mousePosition.x;
					obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
					startposition_1 = startposition_2;
				}
				break;
			case eModelRotStart.EndPonit:
				modelstate_ = eModelRotStart.OnePonit;
				break;
			}
		}
		
		/// <summary>
		/// Returns the background object, whose tap runs CloseBtn.
		/// </summary>
		public GameObject GetTutorialBtnOne ()
		{
			return MemPopUpBg.gameObject;
		}
	}
}
