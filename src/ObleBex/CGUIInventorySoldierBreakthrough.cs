/*
 * Drives the soldier breakthrough popup, where one card goes in the left slot and a material card
 * of the same code goes in the right slot. Init binds the widgets once. SetData fills the left
 * slot and SetData_Material fills or clears the right slot; both repaint the cost, the success
 * text and the start button, greying them out when the rules are not met. Start checks those rules
 * again and sends the pair's keys to the server. EndBreakthrough reloads the upgraded card, and
 * StartEffect plays chained NGUI tween callbacks that shake and slide the material slot and float
 * the cost text.
 */
using UnityEngine;

namespace ObleBex
{
	public class CGUIInventorySoldierBreakthrough
	{
		GameObject MemObj;
		GameObject MemObj_Parent;
		UIButton MemCloseBtn;
		UIButton MemStartBtn;

		UILabel MemMoney;
		UILabel MemSuccessPoint;

		/// <summary>
		/// Base level for breakthrough: a card qualifies only when its level equals this plus its
		/// overbreak count and is not 40, e.g. overbreak 0 needs level 30 and overbreak 3 needs
		/// level 33.
		/// </summary>
		const int MemBreakLevel = 30;

		/// <summary>
		/// Index 0 of these three arrays is the left slot widget and index 1 is the material slot
		/// widget.
		/// </summary>
		UILabel[] MemSlotEnchant = new UILabel[2];
		UILabel[] MemSlotlevel = new UILabel[2];
		UITexture[] MemSlotTexture = new UITexture[2];

		/// <summary>
		/// Start treats a pk_ of 0 on the right slot as no material chosen, so the right slot is
		/// replaced with a fresh object whenever it is cleared.
		/// </summary>
		CSoldierDataBase MemSlotLeft = new CSoldierDataBase();
		CSoldierDataBase MemSlotRight = new CSoldierDataBase();
		
		GameObject SlotRight;
		/// <summary>
		/// NGUI colour tag put in front of the success percentage text.
		/// </summary>
		string MemNormalColor = "[b5e9fe]";
		UILabel MemMaterialText;

		/// <summary>
		/// Keys sent to the server, with the left card at index 0 and the material at index 1; 0
		/// means the slot is empty.
		/// </summary>
		uint[] MemSlotPK = new uint[2];
		
		GameObject MemSoldierBreakEffect;
		public bool MemEffectUpdate;

		TweenPosition MemSlotTweenPos;
		/// <summary>
		/// While true, the slot tween callbacks keep chaining; SlotStepEnd clears it so later
		/// callbacks return early until StartEffect sets it again.
		/// </summary>
		bool MemSlotTwo = true;
		const int MemMaxBreakCount = 10;

		/// <summary>
		/// Makes ResetSlot play the text effect only once until ResetEffect clears this flag.
		/// </summary>
		bool MemResetslot;

		UILabel MemCostText;
		TweenPosition MemCostTextPos;
		TweenAlpha MemCostTextAlpha;

		UILabel MemEffectText;
		TweenPosition MemEffectTextPos;
		TweenAlpha MemEffectTextAlpha;

		GameObject MemGoldOutEffect;

		/// <summary>
		/// All lookups are relative to the "SoulUpGrade_PopUp" child, except the two effects, which
		/// are found by an absolute path under UI Root. A missing child makes the next GetComponent
		/// call throw.
		/// </summary>
		public void Init(Transform obj_)
		{
			MemObj_Parent = obj_.gameObject;
			Transform _temp = obj_.FindChild("SoulUpGrade_PopUp");
			MemObj = _temp.gameObject;

			_temp.FindChild("Titile/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1866);

			MemCloseBtn =_temp.FindChild("CloseBtn").GetComponent<UIButton>();
			UIEventListener.Get(MemCloseBtn.gameObject).onClick = Close;

			MemStartBtn =_temp.FindChild("StartBtn").GetComponent<UIButton>();
			UIEventListener.Get(MemStartBtn.gameObject).onClick = Start;

			MemMoney = _temp.FindChild("StartBtn/moneytext").GetComponent<UILabel>();
			MemSuccessPoint=_temp.FindChild("SuccessText").GetComponent<UILabel>();
			MemSuccessPoint.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1879);


			MemSlotEnchant[0] 	=_temp.FindChild("Slot1/enchant").GetComponent<UILabel>();
			MemSlotlevel[0] 	=_temp.FindChild("Slot1/level").GetComponent<UILabel>();
			MemSlotTexture[0] 	=_temp.FindChild("Slot1/tex_Char").GetComponent<UITexture>();
			
			MemSlotEnchant[1] 	=_temp.FindChild("Slot2/enchant").GetComponent<UILabel>();
			MemSlotlevel[1] 	=_temp.FindChild("Slot2/level").GetComponent<UILabel>();
			MemSlotTexture[1] 	=_temp.FindChild("Slot2/tex_Char").GetComponent<UITexture>();

			SlotRight = _temp.FindChild("Slot2").gameObject;
			// A click on the material slot goes to Close, which checks the sender's name and
			// clears the material.
			UIEventListener.Get(SlotRight.gameObject).onClick = Close;

			MemMaterialText = _temp.FindChild("Slot2/materialtext").GetComponent<UILabel>();
			MemMaterialText.text = COtherGameTextXml.GetInstance.GetGameTextData(1884);

			_temp.FindChild("ConditionText").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1885);
			_temp.FindChild("ConditionText/Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1881);
			_temp.FindChild("Manual").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1886);

			MemSoldierBreakEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild ("hfx-ui-limitless01").gameObject;

			MemSlotTweenPos = _temp.FindChild("Slot2").gameObject.GetComponent<TweenPosition>();

			_temp.FindChild ("StartBtn/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1887);
			MemCostText = _temp.FindChild ("StartBtn/cost_text").GetComponent<UILabel>();
			MemCostTextAlpha = _temp.FindChild ("StartBtn/cost_text").GetComponent<TweenAlpha>();
			MemCostTextPos = _temp.FindChild ("StartBtn/cost_text").GetComponent<TweenPosition>();

			MemEffectText = _temp.FindChild ("EffectText").GetComponent<UILabel>();
			MemEffectText.text = COtherGameTextXml.GetInstance.GetGameTextData (1888);
			MemEffectTextAlpha = _temp.FindChild ("EffectText").GetComponent<TweenAlpha>();
			MemEffectTextPos = _temp.FindChild ("EffectText").GetComponent<TweenPosition>();

			MemGoldOutEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild ("hfx-ui-coinout01").gameObject;
		}

		/// <summary>
		/// 0 opens the popup and 1 closes it; any other value does nothing.
		/// </summary>
		public void ObjOnOff(int value_)
		{
			if (value_ == 0)
			{
				CGUIHelpMngr.InvenState = eInventoryState.Limit;

				// The help popup shows only the first time on this device, because the "Limit"
				// preference is set to 1 and saved right after.
				if (PlayerPrefs.GetInt("Limit") == 0)
				{
					CGUIHelpMngr.GetInstance.OpenHelpPopup();
					PlayerPrefs.SetInt("Limit",1);
					PlayerPrefs.Save();
				}
				
				MemObj.SetActive (true);
				MemObj_Parent.SetActive(true);
			}
			if (value_ == 1)
			{
				CGUIHelpMngr.InvenState = eInventoryState.Default;

				MemObj_Parent.SetActive(false);
				MemObj.SetActive (false);
			}

		}

		/// <summary>
		/// Returns 0 until SetData has stored a card.
		/// </summary>
		public uint GetLeftPK()
		{
			return MemSlotPK[0];
		}

		/// <summary>
		/// Shared click handler that acts on the sender's name: the close button plays a sound and
		/// asks the inventory manager to close, and the material slot clears the material. Every
		/// caller also hides the break effect.
		/// </summary>
		public void Close(GameObject ptr_,object obj_)
		{
			if("CloseBtn" == ptr_.name)
			{
				CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");
				CGUIInventoryMngr.GetInstance.SoldierBreakthroughClose();
			}
			
			
			if("Slot2" == ptr_.name)
			{
				SetData_Material(null);
			}

			MemSoldierBreakEffect.SetActive(false);
		}
		
		/// <summary>
		/// Three checks are made in order: a material must be present, the left card must meet the
		/// level rule, and both cards must share code_. Only then are the two keys sent.
		/// </summary>
		public void Start(GameObject ptr_,object obj_)
		{
			if(0 == MemSlotRight.pk_)
			{
				CPopupManager.GetInstance.PopUpOpen (ePopupType.ONLYOK, 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1713), 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1052), 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1533),
				                                     string.Empty, ePopUpWhere.NONE,0);
				
				return;
			}

			// Same eligibility test as SetData and EndBreakthrough, e.g. level 31 with overbreak 0
			// fails, and level 40 always fails.
			if (MemSlotLeft.level != (MemBreakLevel + (MemSlotLeft.overbreak*1)) || MemSlotLeft.level == 40)
			{
				CPopupManager.GetInstance.PopUpOpen (ePopupType.ONLYOK, 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1713), 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(941), 
				                                     COtherGameTextXml.GetInstance.GetGameTextData(1533),
				                                     string.Empty, ePopUpWhere.NONE,0);
				return;
			}
			
			if(MemSlotLeft.code_ == MemSlotRight.code_)
			{
				// The front box created here is removed by ResetEffect, and the request goes out
				// with the left key first.
				CNGUIMngr.GetInstance.FrontBoxCreate();
				AsyncSocketSampleApp.FrmClient.GetInstance.OnOverCard(MemSlotPK[0],MemSlotPK[1]);
				CNGUIMngr.GetInstance.OpenSmallLoad();
			}
			else
			{
				CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1129));
			}


		}

		public void SetData(CSoldierDataBase data_) // 선택된 카드
		{
			if (data_ == null)
				return;

			// Opening the popup here means choosing a card is enough to show the breakthrough
			// screen.
			ObjOnOff(0);

			// Restore the normal colours first, because an earlier card may have left the controls
			// greyed out.
			MemMoney.text = "0";
			MemMoney.color = new Color (0.98f, 0.83f, 0.51f);
			
			MemStartBtn.defaultColor = new Color(1f,1f,1f);
			MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
			MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);

			
			MemSuccessPoint.text =  MemNormalColor +"0%";

			if(0 == data_.enchant_)
			{
				MemSlotEnchant[0].text = string.Empty;
			}
			else
			{
				MemSlotEnchant[0].text = "+" + data_.enchant_;
			}


			MemSlotlevel[0].text = "Lv." + data_.level;
			MemSlotTexture[0].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;

			MemMaterialText.gameObject.SetActive(true);
			// Clearing the material must come before the eligibility check below, since the
			// clearing path repaints the controls in normal colours and would undo the grey-out if
			// it ran later.
			SetData_Material(null);

			MemSlotPK[0] = data_.pk_;
			MemSlotPK[1] = 0;

			MemSlotLeft = data_;

			// An ineligible card stays in the slot with the controls greyed out; Start still
			// blocks the request with its own check.
			if (data_.level != (MemBreakLevel + (data_.overbreak*1)) || data_.level == 40)
			{
				MemSuccessPoint.text = COtherGameTextXml.GetInstance.GetGameTextData(1113);				
				MemMoney.color = new Color (0.58f, 0.58f, 0.58f);
				MemStartBtn.defaultColor = new Color(0.58f,0.58f,0.58f);
				MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
				MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
				return;
			}
		}
		
		/// <summary>
		/// A null argument empties the material slot and resets the cost display. Otherwise the
		/// card is shown as material, its cost is filled in and the controls are greyed if its code
		/// differs from the left card's.
		/// </summary>
		public void SetData_Material(CSoldierDataBase data_)
		{
			if(null == data_)
			{
				MemMaterialText.gameObject.SetActive(true);
				MemSlotEnchant[1].text = string.Empty;
				MemSlotlevel[1].text = string.Empty;
				MemSlotTexture[1].sellectTextureNum = 0;

				MemSlotPK[1] = 0;
				MemSlotRight = new CSoldierDataBase();

				MemMoney.text = "0";
				MemMoney.color = new Color (0.98f, 0.83f, 0.51f);
				
				MemStartBtn.defaultColor = new Color(1f,1f,1f);
				MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
				MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);
								
				MemSuccessPoint.text = MemNormalColor +"0%";
				return;
			}

			// The card already in the left slot cannot also be its own material; the alarm is
			// shown and nothing changes.
			if (MemSlotLeft.pk_ == data_.pk_)
			{
				CGUIInventoryMngr.GetInstance.OpenPopupAlarm(COtherGameTextXml.GetInstance.GetGameTextData(854));
				return;
			}

			MemMaterialText.gameObject.SetActive(false);
			
			if(0 == data_.enchant_)
			{
				MemSlotEnchant[1].text = string.Empty;
			}
			else
			{
				MemSlotEnchant[1].text = "+" + data_.enchant_;
			}

			MemSlotlevel[1].text = "Lv." + data_.level;
			MemSlotTexture[1].sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;
			MemSlotPK[1] = data_.pk_;

			string strRet = string.Empty;
			// The cost text is computed from the left card alone and returned through the ref
			// string, then shown as the money label.
			CSmeltResolve.GetInstance.GetNeedCardBreakthrough(MemSlotLeft, ref strRet);
			
			MemSuccessPoint.text = MemNormalColor +"100%";
			MemMoney.text = strRet;

			// A material with a different code is still placed in the slot, but the success text
			// and button are greyed; Start then rejects it with a chat notice.
			if(MemSlotLeft.code_  != data_.code_)
			{
				MemSuccessPoint.text = COtherGameTextXml.GetInstance.GetGameTextData(1113);				
				MemMoney.color = new Color (0.58f, 0.58f, 0.58f);
				MemStartBtn.defaultColor = new Color(0.58f,0.58f,0.58f);
				MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
				MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
			}

			MemSlotRight = data_;
		}
		
		/// <summary>
		/// After a breakthrough, the left card is reloaded by its key to pick up new values. Its
		/// enchant text and eligibility are refreshed, and the material slot and slot tween are
		/// reset.
		/// </summary>
		public void EndBreakthrough()
		{	
			MemSlotLeft = SoldierBaseData.GetInstance.LoadCardData(MemSlotLeft.pk_);

			MemMoney.text = "0";
			MemMoney.color = new Color (0.98f, 0.83f, 0.51f);
			
			MemStartBtn.defaultColor = new Color(1f,1f,1f);
			MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.83f, 0.9f, 0.95f);
			MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.98f, 0.83f, 0.51f);

			
			MemSuccessPoint.text =  MemNormalColor +"0%";


			if(0 == MemSlotLeft.enchant_)
			{
				MemSlotEnchant[0].text = string.Empty;
			}
			else
			{
				MemSlotEnchant[0].text = "+"+MemSlotLeft.enchant_;
			}

			SetData_Material(null);
			
			if (MemSlotLeft.level != (MemBreakLevel + (MemSlotLeft.overbreak*1)) || MemSlotLeft.level == 40)
			{
				MemSuccessPoint.text = COtherGameTextXml.GetInstance.GetGameTextData(1113);				
				MemMoney.color = new Color (0.58f, 0.58f, 0.58f);
				MemStartBtn.defaultColor = new Color(0.58f,0.58f,0.58f);
				MemStartBtn.transform.FindChild("text").GetComponent<UILabel>().color = new Color(0.58f, 0.58f, 0.58f);
				MemStartBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = new Color(0.58f, 0.58f, 0.58f);
			}
			
			MemSlotTweenPos.ResetToBeginning();

			MemSlotRight = new CSoldierDataBase();
		}

		public void StartEffect()
		{	
			MemGoldOutEffect.SetActive(true);
			// The coin effect is placed 62 units to the left of the start button, at the same
			// height and depth.
			MemGoldOutEffect.transform.localPosition = new Vector3(MemStartBtn.transform.localPosition.x-62, MemStartBtn.transform.localPosition.y, MemStartBtn.transform.localPosition.z);
			LoopCount =0;

			MemSoldierBreakEffect.SetActive(true);
			MemEffectUpdate = true;
			MemSlotTwo = true;

			// The slot tween's finish callback is re-armed from the first step, so the chain
			// begins with a short nudge from x 520 to 518.
			EventDelegate.Remove (MemSlotTweenPos.onFinished, SlotStepEnd);
			MemSlotTweenPos.duration = 0.035f;
			MemSlotTweenPos.from = new Vector3 (520, 71, 0);
			MemSlotTweenPos.to = new Vector3 (518, 71, 0);

			MemSlotTweenPos.ResetToBeginning();
			
			MemSlotTwo = true;
			EventDelegate.Add (MemSlotTweenPos.onFinished, SlotStepOne);
			MemSlotTweenPos.PlayForward();

			// The floating cost text copies the money label as it reads now, so this must run
			// while the material's cost is still shown.
			StartCostEffect();

			GameObject tempSound = GameObject.Find ("SoundManager");
			if(tempSound != null)
			{
				tempSound.GetComponent<Soundmanager>().OneShotPlay ("Ef_0006");
			}

		}
		/// <summary>
		/// Counts the back-and-forth shakes of the material slot; StartEffect and SlotStepEnd set
		/// it back to 0.
		/// </summary>
		int LoopCount ;
		/// <summary>
		/// One shake step moves from 518 to 522, then hands off to SlotStepTwo.
		/// </summary>
		void SlotStepOne()
		{
			if(!MemSlotTwo)
				return;

			MemSlotTweenPos.ResetToBeginning();
			MemSlotTweenPos.duration = 0.08f;
			MemSlotTweenPos.from = new Vector3 (518, 71, 0); 
			MemSlotTweenPos.to = new Vector3 (522, 71, 0);
			MemSlotTweenPos.delay = 0.000f;
			EventDelegate.Add (MemSlotTweenPos.onFinished, SlotStepTwo);
			MemSlotTweenPos.PlayForward();
			
		}

		/// <summary>
		/// Each call with LoopCount from 0 to 8 moves back from 522 to 518 and increments the
		/// count, which gives nine return swings. On the call that sees 9, the slot slides from 522
		/// to 322 after a 0.1 s delay and then SlotStepEnd runs.
		/// </summary>
		void SlotStepTwo()
		{
			if(LoopCount <= 8)
			{
				if(!MemSlotTwo)
					return;

				LoopCount ++;

				MemSlotTweenPos.ResetToBeginning();
				MemSlotTweenPos.duration = 0.08f;
				MemSlotTweenPos.from = new Vector3 (522, 71, 0); 
				MemSlotTweenPos.to = new Vector3 (518, 71, 0);
				MemSlotTweenPos.delay = 0.000f;
				EventDelegate.Add (MemSlotTweenPos.onFinished, SlotStepOne);
				MemSlotTweenPos.PlayForward();
			}
			else
			{
				if(!MemSlotTwo)
					return;

				MemSlotTweenPos.ResetToBeginning();
				MemSlotTweenPos.duration = 0.1f;
				MemSlotTweenPos.from = new Vector3 (522, 71, 0); 
				MemSlotTweenPos.to = new Vector3 (322, 71, 0);
				MemSlotTweenPos.delay = 0.1f;
				EventDelegate.Add (MemSlotTweenPos.onFinished, SlotStepEnd);
				MemSlotTweenPos.PlayForward();
			}
		}

		/// <summary>
		/// Sets the tween to a still 520-to-520 move so the next reset leaves the slot at rest. It
		/// also refreshes the model view, clears the material, and turns off MemSlotTwo to stop the
		/// chain.
		/// </summary>
		void SlotStepEnd()
		{

			if(!MemSlotTwo)
				return;

			LoopCount = 0;
			MemSlotTweenPos.ResetToBeginning();
			MemSlotTweenPos.duration = 0.035f;
			MemSlotTweenPos.from = new Vector3 (520, 71, 0); 
			MemSlotTweenPos.to = new Vector3 (520, 71, 0);
			MemSlotTweenPos.delay = 0.5f;

			CGUIInventoryRender.GetInstance.ModelInfo();
			SetData_Material(null);
			MemSlotTwo = false;
		}

		/// <summary>
		/// Guarded so that repeated calls before ResetEffect do not start overlapping text effects.
		/// </summary>
		public void ResetSlot()
		{
			if(!MemResetslot)
			{
				StartTextEffect();
				MemResetslot = true;
			}
		}

		
		/// <summary>
		/// Ends the effect state and deletes the front box that Start created.
		/// </summary>
		public void ResetEffect()
		{
			MemSoldierBreakEffect.SetActive(false);
			MemEffectUpdate = false;
			MemResetslot = false;

			CNGUIMngr.GetInstance.FrontBoxDelete();
		}
		
		public void EffectHide(bool state_)
		{	
			MemSoldierBreakEffect.SetActive(state_);
		}

		/// <summary>
		/// The alpha and position tweens run side by side: alpha drives the fade steps, and the end
		/// of the position tween hides the label.
		/// </summary>
		public void StartTextEffect()
		{
			MemEffectTextPos.ResetToBeginning ();
			MemEffectTextAlpha.ResetToBeginning ();
			MemEffectText.gameObject.SetActive (true);

			EventDelegate.Add (MemEffectTextAlpha.onFinished, TextEffectStepOne);
			EventDelegate.Add (MemEffectTextPos.onFinished, TextEffectEnd);

			MemEffectTextAlpha.PlayForward ();
			MemEffectTextPos.PlayForward ();
		}

		/// <summary>
		/// Holds the text fully visible for 0.8 s, then TextEffectStepTwo fades it from 1 to 0 over
		/// 0.5 s.
		/// </summary>
		void TextEffectStepOne()
		{
			MemEffectTextAlpha.ResetToBeginning ();
			MemEffectTextAlpha.from = 1f; 
			MemEffectTextAlpha.to = 1f;
			MemEffectTextAlpha.duration = 0.8f; 
			MemEffectTextAlpha.delay = 0f; 
			MemEffectTextAlpha.PlayForward();
			EventDelegate.Add (MemEffectTextAlpha.onFinished, TextEffectStepTwo);
		}
		
		void TextEffectStepTwo()
		{
			MemEffectTextAlpha.ResetToBeginning();
			MemEffectTextAlpha.duration = 0.5f; 
			MemEffectTextAlpha.from = 1f; 
			MemEffectTextAlpha.to = 0.0f;
			MemEffectTextAlpha.delay = 0f; 
			MemEffectTextAlpha.PlayForward();
		}

		/// <summary>
		/// Puts the alpha tween back to a 0-to-1 fade-in over 0.2 s after a 0.1 s delay, so the
		/// next StartTextEffect begins from that setting.
		/// </summary>
		void TextEffectEnd()
		{
			MemEffectTextPos.ResetToBeginning ();
			MemEffectTextAlpha.ResetToBeginning ();
			MemEffectTextAlpha.from = 0f; 
			MemEffectTextAlpha.to = 1f; 
			MemEffectTextAlpha.duration = 0.2f; 
			MemEffectTextAlpha.delay = 0.1f;
			
			MemEffectText.gameObject.SetActive (false);
		}

		/// <summary>
		/// The text is a minus sign followed by the current money label, e.g. "-0" if the material
		/// was already cleared.
		/// </summary>
		void StartCostEffect()
		{
			MemCostText.text = "-" + MemMoney.text;
			MemCostText.gameObject.SetActive (true);
			MemCostTextAlpha.PlayForward ();
			MemCostTextPos.PlayForward ();

			EventDelegate.Add (MemCostTextAlpha.onFinished, CostEffectStepOne);
			EventDelegate.Add (MemCostTextPos.onFinished, CostEffectEnd);
		}

		/// <summary>
		/// After the first alpha pass, the cost text fades out over 1 s and the coin effect is
		/// hidden.
		/// </summary>
		void CostEffectStepOne()
		{
			MemCostTextAlpha.ResetToBeginning ();
			MemCostTextAlpha.duration = 1f; 
			MemCostTextAlpha.from = 1f; 
			MemCostTextAlpha.to = 0f;
			MemCostTextAlpha.PlayForward();
			MemGoldOutEffect.SetActive (false);
		}

		/// <summary>
		/// Restores the alpha tween to a 0-to-1 setting and hides the label, ready for the next
		/// StartCostEffect.
		/// </summary>
		void CostEffectEnd()
		{
			MemCostTextAlpha.ResetToBeginning ();
			MemCostTextPos.ResetToBeginning ();
			MemCostTextAlpha.duration = 1f; 
			MemCostTextAlpha.from = 0f; 
			MemCostTextAlpha.to = 1f; 
			MemCostText.gameObject.SetActive (false);
		}
	}
}
