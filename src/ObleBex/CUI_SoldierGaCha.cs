/*
 * Shows the result of a soldier gacha draw as a timed reveal: a frozen paper animation starts,
 * particle effects and a screen flash play, and the confirm and "again" buttons fade in. InputData
 * stores the drawn soldier's data and asks the upgrade popup manager to open its popup.
 * BeforeLoading then holds loading until that manager reports the model loaded. Init wires the UI,
 * and Open or ReOpen resets colors, builds the effects, picks the band style and price from the
 * gacha buy type, and calls SetData. After that, Update and FlashEnd advance a per-frame state
 * machine driven by MemTime and MemAniState. Click closes the window or checks funds and inventory
 * before sending another purchase.
 */
using UnityEngine;

namespace ObleBex
{
	public class CUI_SoldierGaCha : INGUIWin
	{
		/// <summary>
		/// Scales horizontal pointer movement into rotation degrees; for example, a 100 pixel move
		/// in a 0.016 second frame turns the model 100 * 0.2 * 0.016 = 0.32 degrees.
		/// </summary>
		private const float ModelRotSpeed = 0.2f;
		#region ������
		UIButton MemBtnOk;
		UILabel MemBtnOkText;
		UIButton MemBtnAgain;
		UILabel MemBtnAgainText;
		UILabel MemBtnAgainPrice;
		UITexture MemBtnAgainPriceBtn;
		
		/// <summary>
		/// Reveal progress read by Update: -1 before SetData, 0 for the initial one-second wait, 1
		/// for the paper animation and fades, and 2 once the buttons are enabled, after which
		/// Update does nothing further.
		/// </summary>
		int MemAniState = -1;// ���� �ִϸ��̼� ���൵
		
		/// <summary>
		/// Shared alpha for every button part; SetColorDefault zeroes it and Update raises it to
		/// exactly 1 and reassigns it to each widget every frame, since Color is a struct and
		/// widgets hold copies.
		/// </summary>
		Color MemColor = new Color(1,1,1,1);
		Color MemColor_Name = new Color(255/255.0f,205/255.0f,95/255.0f,255/255.0f);
		Color MemColor_Back = new Color(37/255.0f,14/255.0f,0/255.0f,150/255.0f);
		/// <summary>
		/// Alpha of the full-screen flash sprite, raised and lowered by FlashEnd.
		/// </summary>
		Color MemColor_Flash = new Color(1,1,1,0);
		Color MemColor_Line = new Color(255/255.0f,220/255.0f,160/255.0f,255/255.0f);

		/// <summary>
		/// Scratch vector reused to place the confirm button and reset in ReOpen.
		/// </summary>
		Vector3 MemPosition = Vector3.zero; // ������ ��ġ�� ������.
		
		GameObject MemAniObj; // �ִϸ��̼��� ���� ������Ʈ 
		
		UIImagesIcon MemBandType; // ���̾ƿ��� �ѷ��� ������� �������� ����
		
		/// <summary>
		/// Band tint choices applied by SetBackColor to the three paper sprites according to the
		/// buy type.
		/// </summary>
		Color32 MemColor1 = new Color32(255,210,130,255); 
		Color32 MemColor2 = new Color32(191,215,255,255);
		Color32 MemColor3 = new Color32(255,132,120,255); 
		Color32 MemColor4 = new Color32(118,188,120,255); 

		UISprite MemBandBackUp;
		UISprite MemBandBackDown; // ���ο����� ������ �ٱ�Ǯ����.
		UISprite MemBandBackBack; // ���ο����� ������ �ڷ���̴�.
		
		UISprite MemFlashEffect; // ����� �ִϸ��̼� ���۽� ����Ʈ�� ����Ѵ�.
		
		UISprite MemSaleTex;
		
		/// <summary>
		/// Draw result stored by the constructor or InputData and passed to SetData when Open runs.
		/// </summary>
		string MemInitText = string.Empty;
		int MemInitRank = 0;
		int MemInitSolid = 0;
		int MemInitMark = 0;
		
		/// <summary>
		/// Seconds accumulated within the current reveal step; reset to 0 at each step change.
		/// </summary>
		float MemTime = 0.0f;

		/// <summary>
		/// True after Init has found its widgets and false again after Release.
		/// </summary>
		public bool MemIsLoad = false;// �ε��Ǿ� �ִ°�
		
		/// <summary>
		/// Set by SetData when the rank is above 3; selects the longer reveal with a pause and the
		/// second effect.
		/// </summary>
		bool MemIsHigh = false; // ��ũ���ΰ�? 3�̻�?
		
		GameObject MemMarkEffect = null; // ���� ����Ʈ
		
		GameObject MemEffect = null; // ���� ����Ʈ
		GameObject MemEffect2 = null; // ���� ����Ʈ
		
		int MemJobCode = 0;

		/// <summary>
		/// Set by SetBackColor for buy types 1 and 3; these two modes show the "again" button and
		/// shift the confirm button.
		/// </summary>
		bool MemIsCashGacha = false;
		bool MemIsGoldGacha = false;
		
		/// <summary>
		/// Latched by BeforeLoading once the popup manager reports its model loaded; Release clears
		/// it so the next load waits again.
		/// </summary>
		bool MemLoadModelFlag = false;

		CMercenaryBase MemSoldierData = null;
		// ���ϱ� ����� ���� ������
		GameObject MemMyCharacterModel = null;
		GameObject MemBeforeLoadModel = null;
		// �̻�� ����� ���� ������ ��


		float MemTimeFlash = 0.0f;
		/// <summary>
		/// Flash phase for FlashEnd: 0 fading in, 1 holding then fading out, 2 finished.
		/// </summary>
		int flashstate = 0;

		/// <summary>
		/// Ensures the popup window and model are activated only once per reveal; CharModelLoding
		/// resets it for each new draw.
		/// </summary>
		bool OpenPopup = false;

		public int MemWeaponEquip;
		public int MemArmorEquip;
		uint MemWeaponEquipEnchant;
		uint MemArmorEquipEnchant;
		#endregion

		#region �ʱ�ȭ �޼ҵ�
		public CUI_SoldierGaCha()
		{

		}

		public CUI_SoldierGaCha(string text_, int rank_, int solid_, int mark_)
		{
			MemInitText = text_;
			MemInitRank = rank_;
			MemInitSolid = solid_;
			MemInitMark = mark_;
		}

		/// <summary>
		/// Reports readiness only on a call after the one that first saw the model loaded, because
		/// the call that sets the flag still returns false; a caller must poll repeatedly.
		/// </summary>
		public override bool BeforeLoading ()
		{
			if(MemLoadModelFlag == false)
			{
				if(true == CGUISoldierUpGradePopUpMngr.GetInstance.GetModelLoadState())
				{
					MemLoadModelFlag = true;
				}
				return false;
			}
			else
			{
				return true;
			}
		}
		private void CharModelLoding()
		{
			// Looks up the mercenary by the stored soldier id and hands it to the popup manager,
			// which loads the model that BeforeLoading waits on.
			MemSoldierData = COtherXMLParser.GetInstance.GetMercenaryData(MemInitSolid);

			CGUISoldierUpGradePopUpMngr.GetInstance.OpenPopUp(eUpGradePopUpState.SoldierGacha, MemSoldierData);
			OpenPopup = false;
		}
		/// <summary>
		/// Binds widgets by fixed child paths under the window; both buttons share Click, which
		/// tells them apart by object name.
		/// </summary>
		public override void Init()
		{
			MemBtnOk = MemWin.transform.FindChild("Gacha_Soldier/Btn0").GetComponent<UIButton>();
			MemBtnOkText = MemBtnOk.transform.FindChild("text").GetComponent<UILabel>();
			MemBtnOkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1815); // Ȯ��
			UIEventListener.Get(MemBtnOk.gameObject).onClick = Click ;
			
			MemBtnAgain = MemWin.transform.FindChild("Gacha_Soldier/Btn1").GetComponent<UIButton>();
			MemSaleTex = MemWin.transform.FindChild("Gacha_Soldier/Btn1/Sale").GetComponent<UISprite>();
			// Default sale caption; SetBackColor overwrites it for buy types 3 and 1.
			MemSaleTex.transform.FindChild("Sale_Text").GetComponent<UILabel>().text = "17% " + COtherGameTextXml.GetInstance.GetGameTextData(1929);
			MemBtnAgainText = MemBtnAgain.transform.FindChild("text").GetComponent<UILabel>();
			MemBtnAgainText.text = COtherGameTextXml.GetInstance.GetGameTextData(1928); // ��ī
			MemBtnAgainPrice = MemBtnAgain.transform.FindChild("price").GetComponent<UILabel>();
			MemBtnAgainPriceBtn = MemBtnAgain.transform.FindChild("tex").GetComponent<UITexture>();
			UIEventListener.Get(MemBtnAgain.gameObject).onClick = Click;
			
			MemAniObj = MemWin.transform.FindChild("Gacha_Soldier/Paper").gameObject;
			
			MemBandType = MemAniObj.transform.FindChild("band").GetComponent<UIImagesIcon>();
			MemBandBackDown = MemAniObj.transform.FindChild("PaperDown").GetComponent<UISprite>();
			MemBandBackUp = MemAniObj.transform.FindChild("PaperUp").GetComponent<UISprite>();
			MemBandBackBack = MemAniObj.transform.FindChild("PaperBack").GetComponent<UISprite>();
			#region Chat Mode
			// Pointer input on the paper back drives model rotation: press records the start x,
			// while drag and click rotate by the distance moved since then.
			UIEventListener.Get(MemBandBackBack.gameObject).onPress = CharModelRotPress;
			UIEventListener.Get(MemBandBackBack.gameObject).onDrag = CharModelRotDrag;
			UIEventListener.Get(MemBandBackBack.gameObject).onClick = CharModelRotTab;
			#endregion

			MemIsLoad = true;
		}
		
		/// <summary>
		/// Builds the gacha effect camera and attaches both particle effects under it, inactive;
		/// any missing camera or anchor returns early, leaving the flash sprite null so Update
		/// skips the reveal entirely.
		/// </summary>
		void CreateEffect()
		{
			CLoaderCameraManager.GetInstance.UICameraLoad(CLoaderCameraManager.CAMERA_LOAD_TYPE.GaChaEffect);
			GameObject MemCamEft = GameObject.Find("EffectCamera");
			if(null == MemCamEft)
			{
				return;
			}
			// Layer 8 is set on the camera and on both effects so they share one layer.
			MemCamEft.layer = 8;

			Camera tempui_ = CNGUIMngr.GetInstance.GetUICamera(0);
			if(null == tempui_)
			{
				return;
			}
			Transform tempuiobj_ = tempui_.transform.FindChild("Anchor-Center");
			if(null == tempuiobj_)
			{
				return;
			}
			Transform tempobj_ = tempuiobj_.transform.FindChild("Effect");
			if(null == tempobj_)
			{
				return;
			}

			// The flash sprite is looked up only while MemEffect is null, that is on the first
			// call after Release; later calls reuse the cached sprite.
			if(null == MemEffect)
			{
				Transform flash = tempobj_.transform.FindChild("EffectFlash");
				if(null == flash)
				{
					return;
				}
				MemFlashEffect = flash.GetComponent<UISprite>();
				MemFlashEffect.color = new Color(1,1,1,0);
				MemFlashEffect.gameObject.SetActive(true);
			}
			if(null == MemEffect)
			{
				Object Obj= Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-gacha01");
				MemEffect = Object.Instantiate(Obj) as GameObject;
				MemEffect.transform.parent = MemCamEft.transform;
				MemEffect.layer = 8;
				MemEffect.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				MemEffect.transform.localPosition = new Vector3(0,0.13f,-0f);
				// Effects start hidden; Update shows MemEffect when step 1 begins and MemEffect2
				// only during the high-rank pause.
				MemEffect.SetActive(false);
			}
			else
			{
				MemEffect.SetActive(false);
			}
			if(null == MemEffect2)
			{
				Object Obj= Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-gacha02");
				MemEffect2 = Object.Instantiate(Obj) as GameObject;
				MemEffect2.layer = 8;
				MemEffect2.transform.parent = MemCamEft.transform;
				MemEffect2.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				MemEffect2.transform.localPosition = new Vector3(0,0.13f,-0f);
				MemEffect2.SetActive(false);
			}
			else
			{ 
				MemEffect2.SetActive(false);
			}            
		}
		
		public override void Destroy()
		{
			base.Destroy();
		}
		
		#endregion
		
		#region Ŭ�����۽�
		/// <summary>
		/// Stores the draw result for the later Open and immediately triggers the model load that
		/// BeforeLoading polls.
		/// </summary>
		public void InputData(string text_, int rank_, int solid_, int mark_, int job_)
		{
			MemInitText = text_;
			MemInitRank = rank_;
			MemInitSolid = solid_;
			MemInitMark = mark_;
			MemJobCode = job_;
			
			CharModelLoding();
		}
#endregion
		public override void Open()
		{
			// Registers Close with the UI manager under the window name so the manager can close
			// this window; Close removes it again.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name,this.Close);
			
			base.Open();
			
			MemIsHigh = false;

			SetColorDefault();

			// Playing and then zeroing the speed freezes the paper on its first frame until Update
			// sets the speed to 1.
			MemAniObj.animation.Play("Paper_0");
			MemAniObj.animation["Paper_0"].speed = 0;
			
			CreateEffect();
			// Must run before SetData, which reads the cash and gold flags set here to position
			// the confirm button.
			SetBackColor();
			
			CNGUIMngr.GetInstance.CloseSmallLoad();
			
			SetData(MemInitText, MemInitRank, MemInitSolid, MemInitMark, MemJobCode);
		}	
		
		// ���̽��忡�� ��ī�Ҷ����� SoldierGaCh �Լ�Ÿ���� ���� ������ ���״� �Լ�
		public void ReOpen(string text_, int rank_, int solid_, int mark_, string marktext_, int job_)
		{
			// Repeats Open's reset for a redraw started from this window but uses the passed
			// values directly, keeps only the soldier id, and does not register the close delegate
			// again.
			MemInitSolid = solid_;
			
			base.Open();
			
			MemPosition.Set(0,190,0); 
			MemBeforeLoadModel = null;
			
			MemIsHigh = false;
			
			SetColorDefault();
			
			MemAniObj.animation.Play("Paper_0");
			MemAniObj.animation["Paper_0"].speed = 0;
			
			CreateEffect();
			SetBackColor();
			
			CNGUIMngr.GetInstance.CloseSmallLoad();

			SetData(text_, rank_, solid_, mark_, job_);
		}
		
		// ������ 
		public override void Close()
		{
			// Teardown order: destroy the loaded model, close the upgrade popup, hide the flash,
			// disable both buttons against repeat clicks, clear the gacha receive flag, delete
			// loader cameras, release effects, then unregister the close delegate.
			Object.Destroy(MemBeforeLoadModel);
			MemBeforeLoadModel = null;

			(CNGUIMngr.GetInstance.MemGUIList["SoldierEftPopUpWin"] as CUI_SoldierUpGradePopUp).EscClose();
			MemFlashEffect.color = new Color(1,1,1,0);
			
			MemBtnOk.GetComponent<BoxCollider>().enabled = false;//Ȯ��
			MemBtnAgain.GetComponent<BoxCollider>().enabled = false;//��ī
			
			CMessengerManager.GetInstance.GachaReceive = false;
			
			CLoaderCameraManager.GetInstance.CameraAllDelete();
			Release();
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			ShopBtnCheck();
			
			base.Close();
		}

		/// <summary>
		/// Sets the shop window's button flag when a normal shop window is registered.
		/// </summary>
		public void ShopBtnCheck()
		{
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
			{
				(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
			}
		}

		/// <summary>
		/// Destroys both effect instances and clears the cached flash and load flag, so the next
		/// CreateEffect and BeforeLoading start fresh.
		/// </summary>
		public void Release()
		{
			{
				MemIsLoad = false;
				
				Object.Destroy(MemEffect);
				MemEffect = null;
				Object.Destroy(MemEffect2);
				MemEffect2 = null;
				MemFlashEffect = null;
				MemLoadModelFlag = false;
			}
		}
		
		/// <summary>
		/// The button sound plays before dispatching on the clicked object's name.
		/// </summary>
		private void Click(GameObject obj_ , object data_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007"); // ��ư���� ����
			if(obj_.name == "Btn0")
			{
				Close();
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
				{
					(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
				}
			}
			else if(obj_.name == "Btn1")
			{
				//������üũ
				int checkMoney = ComputeMoney.GetInstance.RemoveSymbols(MemBtnAgainPrice.text);		
				// Buy type 1 checks cash and type 3 checks gold against the price parsed from the
				// label; for example, a label reading 1,000 against a balance of 800 closes this
				// window and opens the funds popup. Type 2 and the other types skip this check.
				if(CGachaData.GetInstance.GetData_Buy() == 1)
				{
					if(checkMoney > CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() || CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() == 0)
					{
						if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
						{
							(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
						}
						Close();
						CPopupManager.GetInstance.PopUpOpen (ePopupType.SMALL,COtherGameTextXml.GetInstance.GetGameTextData(1662),COtherGameTextXml.GetInstance.GetGameTextData(689),
						                                     COtherGameTextXml.GetInstance.GetGameTextData(1571),COtherGameTextXml.GetInstance.GetGameTextData(1549),ePopUpWhere.CASHMOVE,0);
						return;
					}
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 2)
				{
					
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 3)
				{
					if(checkMoney > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney() == 0)
					{
						Close();
						if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
						{
							(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
						}
						CPopupManager.GetInstance.PopUpOpen (ePopupType.SMALL,COtherGameTextXml.GetInstance.GetGameTextData(1662),COtherGameTextXml.GetInstance.GetGameTextData(690),
						                                     COtherGameTextXml.GetInstance.GetGameTextData(1571),COtherGameTextXml.GetInstance.GetGameTextData(1549),ePopUpWhere.GOLDMOVE,0);
						return;
					}
				}

				CDebug.GetInstance.Sm("CUI_SoldierGaCha �뺴 == " + SoldierBaseData.GetInstance.MemMercenaryData.Count + " �κ� == " + Global.GetInstance.CardInventory);
				// Blocks the draw when the soldier count already reaches capacity; with 50
				// soldiers and 50 slots, 50 >= 50 shows the inventory-full popup.
				if(SoldierBaseData.GetInstance.MemMercenaryData.Count >= Global.GetInstance.CardInventory)
				{
					Close();
					if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
					{
						(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
					}
					CPopupManager.GetInstance.PopUpOpen (ePopupType.SMALL,COtherGameTextXml.GetInstance.GetGameTextData(1662),COtherGameTextXml.GetInstance.GetGameTextData(676),
					                                     COtherGameTextXml.GetInstance.GetGameTextData(1533),COtherGameTextXml.GetInstance.GetGameTextData(1549),ePopUpWhere.INVENEXCEED,0);
					return;
				}
				// Buttons are disabled before the purchase is sent so a second click cannot send
				// another request.
				MemBtnOk.GetComponent<BoxCollider>().enabled = false;//Ȯ��
				MemBtnAgain.GetComponent<BoxCollider>().enabled = false;//��ī
				
				ushort tempShopCode_ = CGachaData.GetInstance.GetShopCode();
				
				// For cash and gold draws the shop code is replaced by that of the item one code
				// above the shop item, the same item SetBackColor priced the button from.
				if(MemIsCashGacha||MemIsGoldGacha)
				{
					CCashShopData CashShopData_ = COtherXMLParser.GetInstance.GetCashShopData(tempShopCode_);
					CBaseItem ItemData = COtherXMLParser.GetInstance.GetItemData(CashShopData_.MemItemCode+1);
					tempShopCode_ = ItemData.MemShopCode;
				}
				
				Close();
				// Set before sending; FlashEnd clears it when the next reveal activates the popup.
				CNGUIMngr.GetInstance.NotCoercively = true;
				AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(tempShopCode_,1);
			}
		}
		
		#region ������ ��ǰ� Ÿ���� ���ĺ��� ����߱⶧���� ����������
		/// <summary>
		/// Makes every button part fully transparent and disables both colliders, so nothing can be
		/// clicked until Update reaches step 2.
		/// </summary>
		void SetColorDefault()
		{
			MemColor.a = 0;
			
			MemBtnOk.defaultColor = MemColor;
			MemBtnAgain.defaultColor = MemColor;
			MemBtnAgainPriceBtn.color = MemColor;
			MemSaleTex.color = MemColor;
			
			MemBtnOkText.color = MemColor;
			MemBtnAgainText.color = MemColor;
			MemBtnAgainPrice.color = MemColor;
			
			MemColor_Back.a = 0;

			MemColor_Name.a = 0;

			MemColor_Flash.a = 0.0f;
			MemColor_Line.a = 0.0f;
			
			MemBtnOk.GetComponent<BoxCollider>().enabled = false;//Ȯ��
			MemBtnAgain.GetComponent<BoxCollider>().enabled = false;//��ī
		}
		#endregion

		/// <summary>
		/// Chooses the band icon, tint and "again" price for the current buy type; a type not
		/// listed leaves the previous tint and price unchanged.
		/// </summary>
		void SetBackColor()
		{
			MemIsCashGacha = false;
			MemIsGoldGacha = false;

			if(CGachaData.GetInstance.GetData_Buy() == 0)
			{// �Ϲ�
				MemBandType.sellectIconNum = 2;
				MemBandBackUp.color = MemColor1;
				MemBandBackDown.color = MemColor1;
				MemBandBackBack.color = MemColor1;
			}
			else 
			{
				int temp_money_ =	CGachaData.GetInstance.GetItemMoney();
				string temp_money = ComputeMoney.GetInstance.Getmoney(temp_money_);
				
				// Gold uses the formatted price of the item one code above the shop item and shows
				// a 10% sale caption.
				if(CGachaData.GetInstance.GetData_Buy() == 3)
				{// ���
					MemIsGoldGacha = true;
					MemBandType.sellectIconNum = 0;
					MemBandBackUp.color = MemColor2;
					MemBandBackDown.color = MemColor2;
					MemBandBackBack.color = MemColor2;
					
					ushort tempShopCode_ = CGachaData.GetInstance.GetShopCode();
					
					CCashShopData CashShopData_ = COtherXMLParser.GetInstance.GetCashShopData(tempShopCode_);
					
					CBaseItem ItemData = COtherXMLParser.GetInstance.GetItemData(CashShopData_.MemItemCode + 1);
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 333;
					this.MemBtnAgainPrice.text = ComputeMoney.GetInstance.Getmoney(ItemData.MemBuyProceeds);
					MemSaleTex.transform.FindChild("Sale_Text").GetComponent<UILabel>().text = "10% " + COtherGameTextXml.GetInstance.GetGameTextData(1929);
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 2)
				{// ���߹�
					MemBandType.sellectIconNum = 2;
					MemBandBackUp.color = MemColor1;
					MemBandBackDown.color = MemColor1;
					MemBandBackBack.color = MemColor1;
					
					ushort tempShopCode_ = CGachaData.GetInstance.GetShopCode();
					
					CCashShopData CashShopData_ = COtherXMLParser.GetInstance.GetCashShopData(tempShopCode_);
					CBaseItem ItemData = COtherXMLParser.GetInstance.GetItemData(CashShopData_.MemItemCode);
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 334;
					this.MemBtnAgainPrice.text = ItemData.MemBuyProceeds.ToString();
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 5)
				{// Ŀ����
					MemBandType.sellectIconNum = 0;
					MemBandBackUp.color = MemColor2;
					MemBandBackDown.color = MemColor2;
					MemBandBackBack.color = MemColor2;
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 346;
					this.MemBtnAgainPrice.text = COtherGameTextXml.GetInstance.GetGameTextData(1579);
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 6)
				{// �����
					MemBandType.sellectIconNum = 0;
					MemBandBackUp.color = MemColor3;
					MemBandBackDown.color = MemColor3;
					MemBandBackBack.color = MemColor3;
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 347;
					this.MemBtnAgainPrice.text = COtherGameTextXml.GetInstance.GetGameTextData(1578);
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 7)
				{// �ʷϻ�
					MemBandType.sellectIconNum = 0;
					MemBandBackUp.color = MemColor4;
					MemBandBackDown.color = MemColor4;
					MemBandBackBack.color = MemColor4;
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 348;
					this.MemBtnAgainPrice.text = COtherGameTextXml.GetInstance.GetGameTextData(1577);
				}
				else if(CGachaData.GetInstance.GetData_Buy() == 1)
				{// ĳ��
					MemIsCashGacha = true;
					MemBandType.sellectIconNum = 2;
					MemBandBackUp.color = MemColor1;
					MemBandBackDown.color = MemColor1;
					MemBandBackBack.color = MemColor1;
					
					ushort tempShopCode_ = CGachaData.GetInstance.GetShopCode();
					
					CCashShopData CashShopData_ = COtherXMLParser.GetInstance.GetCashShopData(tempShopCode_);
					
					CBaseItem ItemData = COtherXMLParser.GetInstance.GetItemData(CashShopData_.MemItemCode + 1);
					
					this.MemBtnAgainPriceBtn.sellectTextureNum = 358;
					this.MemBtnAgainPrice.text =ItemData.MemBuyProceeds.ToString();
					MemSaleTex.transform.FindChild("Sale_Text").GetComponent<UILabel>().text = "17% " + COtherGameTextXml.GetInstance.GetGameTextData(1929);
				}
			}
		}
		
		public void SetData(string text_,int rank_, int solid_, int mark_, int job_)
		{
			// Rank 4 or above marks a high draw; rank 3 does not. The flag is only set here and
			// cleared by Open and ReOpen.
			if(3 < rank_)
			{
				MemIsHigh = true;
			}

			// Restarts the reveal state machine and the flash timers for this draw.
			MemAniState = 0;
			flashstate = 0;
			MemTimeFlash = 0;

			// Without an "again" button (neither cash nor gold, or a received gacha) the confirm
			// button sits at x -1680; otherwise it moves to -1570 to leave room.
			if(MemIsGoldGacha == false && MemIsCashGacha == false || CMessengerManager.GetInstance.GachaReceive == true)
			{
				MemPosition.Set(-1680,MemBtnOk.transform.localPosition.y,MemBtnOk.transform.localPosition.z);
				MemBtnOk.transform.localPosition = MemPosition;
			}
			else
			{
				MemPosition.Set(-1570,MemBtnOk.transform.localPosition.y,MemBtnOk.transform.localPosition.z);
				MemBtnOk.transform.localPosition = MemPosition;
			}

			GameObject tempcard_ = GameObject.Find("Effect");
			if(tempcard_ != null)
			{
				Transform tempeft_ = null;

				if(tempeft_ != null)
				{
					Transform mark = tempeft_.FindChild("mark").GetChild(0);
					UISprite tmark = mark.GetComponent<UISprite>(); 
					tmark.width = 106;
					tmark.height = 106;
					
					Transform flash = tempeft_.FindChild("flash").GetChild(0);
					UISprite flah = flash.GetComponent<UISprite>(); 
					flah.width = 54;
					flah.height = 54;
					int MarkState_ = (int)eGachaType.NONE;
					switch(CGachaData.GetInstance.GetData_Buy())
					{
					case (int)eGachaType.SUMCUSTOM:
						MarkState_ = (int)eGachaType.MARKCUSTOM;
						break;
					case (int)eGachaType.SUMGOLD:
						MarkState_ = (int)eGachaType.MARKGOLD;
						break;
					case (int)eGachaType.SUMGEM:
						MarkState_ = (int)eGachaType.MARKGEM;
						break;
					default:
						break;
					}
					
					MemMarkEffect = tempeft_.gameObject;
					
					if(null != MemMarkEffect && MarkState_ < (int)eGachaType.MAX)
					{
						tempeft_.transform.FindChild("mark").GetComponent<UIImagesIcon>().sellectIconNum = MarkState_;
						tempeft_.transform.FindChild("flash").GetComponent<UIImagesIcon>().sellectIconNum = MarkState_;
						
						MemMarkEffect.SetActive(true);
					}
				}
			}
		}

		void MarkTextColor(int group_, UILabel tex_)
		{
			switch(group_)
			{
			case 1:
                tex_.gradientTop = new Color32(176,248,255,255);
                tex_.gradientBottom = new Color32(43,159,255,255);
                tex_.text =COtherGameTextXml.GetInstance.GetGameTextData(1657); 
				break;
			case 2:
                tex_.gradientTop = new Color32(255,81,30,255);
                tex_.gradientBottom = new Color32(253,255,92,255);
                tex_.text =COtherGameTextXml.GetInstance.GetGameTextData(1633); 
				break;
			case 3:
                tex_.gradientTop = new Color32(15,205,255,255);
                tex_.gradientBottom = new Color32(88,255,138,255);
                tex_.text =COtherGameTextXml.GetInstance.GetGameTextData(1685);
				break;
			}
		}
        
        /// <summary>
        /// Runs the reveal per frame. In a normal draw: wait 1 s, show the effect and play a sound,
        /// wait 0.5 s, start the paper, and from MemTime 2.5 fade the buttons in over about one
        /// second. A high draw inserts the pause and the second effect and starts fading at 4.0 s.
        /// </summary>
        public override void Update()
        {
			// No flash sprite means CreateEffect returned early, so the reveal does not run.
			if(null == MemFlashEffect)
			{
				return;
			}
			
			if(MemAniState == -1 || MemAniState > 2)
			{
				return;
			}
			
			if(MemAniState == 0)
			{// �ν������� ����ų�
				if(MemTime < 1.0f)
				{
					MemTime += Time.deltaTime;
				}
				else
				{
					MemTime = 0;
					MemAniState = 1;
                    MemEffect.SetActive(true);
                    if (MemIsHigh)
                    {
						// High draws play a different sound when the effect appears.
						CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1120");
                    }
                    else
                    {
						CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1116");
                    }
				}
			}

			if(MemAniState == 1)
			{
				// The first half second after the effect appears keeps the paper frozen; the next
				// half second starts it at normal speed.
				if(MemTime < 0.5f)
				{
					MemTime += Time.deltaTime;
					return;
				}
				else if(MemTime < 1.0f)
				{
					MemAniObj.animation["Paper_0"].speed = 1.0f;
					MemTime += Time.deltaTime;
					return;
				}
				else
				{
					if(MemIsHigh == true)
					{
						// When the animation enters the 0.40 to 0.42 window it is frozen there and
						// the second effect shown until MemTime reaches 2.5; afterward it resumes
						// and the effect is hidden.
						if(MemAniObj.animation["Paper_0"].normalizedTime > 0.4f && MemAniObj.animation["Paper_0"].normalizedTime < 0.42f && MemTime < 2.5f)
						{
							MemTime += Time.deltaTime;
							MemAniObj.animation["Paper_0"].speed = 0;
							if(MemEffect2.activeInHierarchy == false)
							MemEffect2.SetActive(true);
							return;
						}
						else
						{
							MemAniObj.animation["Paper_0"].speed = 1.0f;
							MemEffect2.SetActive(false);
							// MemTime keeps counting from the pause until it passes 4.0 before the
							// fade begins.
							if(MemTime > 4.0f)
							{
								if(MemColor.a >= 1.0f)
								{
									// Clamping to exactly 1 matters because the step-2 check
									// compares the alpha with 1.0 exactly.
									MemColor.a = 1.0f;
									MemColor_Name.a = 1.0f;
									MemColor_Line.a = 1.0f;
								}
								else
								{
									// Alpha rises by deltaTime per second, so at 60 fps it reaches
									// 1 after about 60 frames.
									MemColor.a += Time.deltaTime * (1/1.0f);
									MemColor_Name.a += Time.deltaTime * (1/1.0f);
									MemColor_Line.a += Time.deltaTime * (1/1.0f);
								}
							}
							else
							{
								MemTime += Time.deltaTime;
							}
						}
					}
					else
					{
						if(MemTime > 2.5f)
						{
							if(MemColor.a >= 1.0f)
							{
								MemColor.a = 1.0f;
								MemColor_Name.a = 1.0f;
								MemColor_Line.a = 1.0f;
							}
							else
							{
								MemColor.a += Time.deltaTime * (1/1.0f);
								MemColor_Name.a += Time.deltaTime * (1/1.0f);
								MemColor_Line.a += Time.deltaTime * (1/1.0f);
							}
						}
						else
						{
							MemTime += Time.deltaTime;
						}
					}

					// The flash starts once the paper passes 45% of its animation or its
					// normalized time reads 0.
					if(MemAniObj.animation["Paper_0"].normalizedTime > 0.45f || MemAniObj.animation["Paper_0"].normalizedTime == 0)
					{
						FlashEnd();
					}
					
					// Back alpha rises at 1/0.58 per second and snaps to 0.58 once it reaches 0.5.
					if(MemColor_Back.a >= 0.5f)
					{
						MemColor_Back.a = 0.58f;
					}
					else
					{
						MemColor_Back.a += Time.deltaTime * (1/0.58f);
					}
					
					if(MemIsGoldGacha == false && MemIsCashGacha == false || CMessengerManager.GetInstance.GachaReceive == true)
					{
						MemBtnOk.defaultColor = MemColor;
						MemBtnOkText.color = MemColor;
						if(MemBtnAgain.gameObject.activeInHierarchy == true)
						{
							MemBtnAgain.gameObject.SetActive(false);
						}
					}
					else
					{
                        // Until the tutorial is complete the "again" button stays hidden in paid
                        // modes.
                        if((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < (int)CPlayerData.eTutorial.TutorialAlldone)
                        {
							MemBtnAgain.gameObject.SetActive(false);
                        }
                        else
                        {
                            if(MemBtnAgain.gameObject.activeInHierarchy == false)
                            {
								MemBtnAgain.gameObject.SetActive(true);
                            }
                        }
						MemBtnOk.defaultColor = MemColor;
						MemBtnOkText.color = MemColor;
						MemBtnAgain.defaultColor = MemColor;
						MemBtnAgainText.color = MemColor;
						MemBtnAgainPrice.color = MemColor;
						MemBtnAgainPriceBtn.color = MemColor;
						MemSaleTex.color = MemColor;
					}
					
					// Finishes only when the buttons are fully opaque, the paper animation reads 0
					// and the flash has faded back to 0.
					if(MemColor.a == 1.0f && MemAniObj.animation["Paper_0"].normalizedTime == 0 &&  MemColor_Flash.a == 0)
					{
						MemAniState = 2;
						MemTime = 0.0f;
						
						if(null != MemMarkEffect)
						{
							MemMarkEffect.SetActive(false);
						}
						{
							MemBtnOk.GetComponent<BoxCollider>().enabled = true;//Ȯ��
							// Only cash and gold draws after the tutorial get a clickable "again"
							// button; the confirm button is always enabled here.
							if(CGachaData.GetInstance.GetData_Buy() == 1 || CGachaData.GetInstance.GetData_Buy() == 3)
							{
                                if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial >= (int)CPlayerData.eTutorial.TutorialAlldone)
                                {
									MemBtnAgain.GetComponent<BoxCollider>().enabled = true;//��ī
                                }
                                else
                                {
									MemBtnAgain.GetComponent<BoxCollider>().enabled = false;//��ī
                                }
							}
							else
							{
								MemBtnAgain.GetComponent<BoxCollider>().enabled = false;//��ī
							}
						}
					}
				}
			}
        }
		
		/// <summary>
		/// Fades the flash in over 0.35 s, activates the upgrade popup and model at full white,
		/// holds for 0.35 s, then fades out over 0.5 s and hides the sprite.
		/// </summary>
		private void FlashEnd()
		{
			if(flashstate == 2)
			{
				return;
			}
			
			if(flashstate == 0)
			{
				MemColor_Flash.a += Time.deltaTime * (1/0.35f);
				
				if(MemColor_Flash.a >= 1.0f)
				{
					MemColor_Flash.a = 1.0f;
				}
				MemFlashEffect.color = MemColor_Flash;
				
				// Exact equality is reached because the alpha is clamped to 1 just above.
				if(MemColor_Flash.a == 1.0f)
				{
					if(MemMyCharacterModel == null)
					{
                        if (OpenPopup == false)
                        {
							// Shows the result popup once per reveal and clears the flag Click set
							// before sending the purchase.
							CGUISoldierUpGradePopUpMngr.GetInstance.ActivePopupWin(true);
							CGUISoldierUpGradePopUpMngr.GetInstance.ActiveModel(true);
							CSoundPlayerManager.GetInstance.NonStopOneShotPlay("ETC_1109"); // ����Ʈ ��Ҹ� 
							OpenPopup = true;
							CNGUIMngr.GetInstance.NotCoercively = false;
                        }
						MemEffect.SetActive(false);
						MemEffect2.SetActive(false);
					}
					flashstate = 1;
				}
			}
			else
			{
				// MemTimeFlash is only counted in phase 1 and reset by SetData, so the hold lasts
				// 0.35 s per reveal.
				if(MemTimeFlash < 0.35f)
				{
					MemTimeFlash += Time.deltaTime;
					return;
				}
				MemColor_Flash.a -= Time.deltaTime * (1/0.5f);
				
				if(MemColor_Flash.a <= 0)
				{
					MemColor_Flash.a = 0;
				}
				MemFlashEffect.color = MemColor_Flash;
				
				if(MemColor_Flash.a == 0)
				{
					flashstate = 2;
					MemFlashEffect.gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Rotation phase passed to CharModelRotState; the press handler begins with OnePonit and
		/// the drag and click handlers with TwoPonit.
		/// </summary>
		CSoldierData.eModelRotStart MemModelRotStart = CSoldierData.eModelRotStart.EndPonit;
		/// <summary>
		/// Last sampled pointer x and the current one; their difference gives the rotation for each
		/// drag step.
		/// </summary>
		private float startposition_1 = 0.0f;
		private float startposition_2 = 0.0f;

		private void CharModelRotPress(GameObject obj, bool state_)
		{
			CharModelRotState(CSoldierData.eModelRotStart.OnePonit, MemModelRotStart, MemMyCharacterModel);
		}
		
		private void CharModelRotDrag(GameObject obj, Vector2 delta_)
		{
			CharModelRotState(CSoldierData.eModelRotStart.TwoPonit, MemModelRotStart, MemMyCharacterModel);
		}
		private void CharModelRotTab(GameObject obj, object data_)
		{
			CharModelRotState(CSoldierData.eModelRotStart.TwoPonit, MemModelRotStart, MemMyCharacterModel);
		}
		/// <summary>
		/// Does nothing without a model. OnePonit records the pointer x, and TwoPonit rotates by
		/// the x moved since the last sample, then stores the new x so each step adds only fresh
		/// movement.
		/// </summary>
		private void CharModelRotState(CSoldierData.eModelRotStart state_, CSoldierData.eModelRotStart modelstate_, GameObject obj_)
		{
			if(null == obj_)
			{
				return;
			}
			
			modelstate_ = MemModelRotStart;
			
			switch(state_)
			{
			case CSoldierData.eModelRotStart.OnePonit:
				{
					modelstate_ = CSoldierData.eModelRotStart.TwoPonit;
					// With more than one touch the first touch is used; otherwise the left mouse
					// button must be held.
					if(Input.touchCount > 1)
					{
						startposition_1 = Input.touches[0].position.x;
					}
					else if(Input.GetMouseButton(0) == true)
					{
						startposition_1 = Input.mousePosition.x;
					}
				}
				break;
			case CSoldierData.eModelRotStart.TwoPonit:
				{
					if(Input.touchCount > 1)
					{
						startposition_2 = Input.touches[0].position.x;
						// Moving the pointer left makes start minus current positive; for example,
						// from 300 to 200 gives +100 * 0.2 * deltaTime degrees around the up axis.
						obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
						startposition_1 = startposition_2;
					}
					else if(Input.GetMouseButton(0) == true)
					{
						startposition_2 = Input.mousePosition.x;
						obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
						startposition_1 = startposition_2;
					}
				}
				break;
			case CSoldierData.eModelRotStart.EndPonit:
				{
					modelstate_ = CSoldierData.eModelRotStart.OnePonit;
				}
				break;
			}
		}
	}
}
