/*
 * Drives the result window for an item draw or a smelt. It looks up its widgets once, builds three
 * particle effects on demand, and plays a paused clip forward through a frame-timed state machine
 * kept in MemAniState. Open picks the path from MemIsSmeltT. The draw path (steps 0 to 2, run by
 * Update) fades the buttons, item and name in after a white flash hides the swap from a
 * placeholder texture to the real one. The smelt path (steps 10 to 13, run by Update_Smelt)
 * flashes, closes itself and opens the item popup with the outcome. The repeat button checks funds
 * and inventory space, closes with MemReItemGacha set, enters the fade-out step 5 handled by
 * Update_Again and sends a new buy request, while OpenByGacha and MemWait let the next result
 * restart step 0 once that fade ends.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Keeps all per-result state in fields so one instance can be reused. The constructor or
	/// InputData supply name, rank, texture number and smelt flags, and each Open variant resets
	/// timing, colors and the flash before a run.
	/// </summary>
	public class CUI_ItemGaCha : INGUIWin
	{
		#region - �̱��� ���� -
		
		#endregion
		#region - �ܺ� ���� (�������̽�) -
		public CUI_ItemGaCha(){}
		/// <summary>
		/// Only stores the result values; nothing is shown until Open reads them.
		/// </summary>
		public CUI_ItemGaCha(string name_, int rank_, int texnum_, bool issmelt_, bool issmeltsucceed_)
		{
			CDebug.GetInstance.ItemGacha("CUI_ItemGaCha == "+ name_ + "/" + rank_);
			MemGachaName = name_;
			MemRank = rank_;
			Memtexnum = texnum_;
			MemIsSmeltT = issmelt_;
			MemIssmeltSucceed = issmeltsucceed_;
		}
		
		public override bool BeforeLoading(){ return true;}
		
		/// <summary>
		/// Resolves every widget by a fixed child path under MemWin, so a renamed child makes
		/// FindChild return null and the chained call throw. Both buttons share the Click handler,
		/// which tells them apart by object name, and Init must run before Open and CreateEffect
		/// because they use these widgets.
		/// </summary>
		public override void Init(){
			MemAniObj = MemWin.transform.FindChild ("Gacha_Item").gameObject;

			MemBtnOk = MemWin.transform.FindChild ("Gacha_Item/Btn0").GetComponent<UIButton>();
			MemBtnOkText = MemBtnOk.transform.FindChild("text").GetComponent<UILabel>();
			MemBtnOkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1815);
			
			UIEventListener.Get(MemBtnOk.gameObject).onClick = Click;
			
			MemBtnAgain = MemWin.transform.FindChild ("Gacha_Item/Btn1").GetComponent<UIButton>();
			MemBtnAgainText = MemBtnAgain.transform.FindChild("text").GetComponent<UILabel>();
			MemBtnAgainText.text = COtherGameTextXml.GetInstance.GetGameTextData(1928);
			MemBtnAgainPrice = MemBtnAgain.transform.FindChild("price").GetComponent<UILabel>();
			MemBtnAgainPriceBtn = MemBtnAgain.transform.FindChild("tex").GetComponent<UITexture>();
			MemSale = MemBtnAgain.transform.FindChild("Sale").GetComponent<UISprite>();
			UILabel salelabel = MemSale.transform.FindChild("Sale_Text").GetComponent<UILabel>();
			// The sale badge text is a literal percentage joined to a text-table entry; it is not
			// derived from the price shown next to it.
			salelabel.text = "20% " + COtherGameTextXml.GetInstance.GetGameTextData(1929);
			
			UIEventListener.Get(MemBtnAgain.gameObject).onClick = Click;

			MemHammerObj = MemWin.transform.FindChild ("Gacha_Item/Anvil_Hammer").gameObject;
			MemAnvil = MemHammerObj.transform.FindChild("Anvil").GetComponent<UIImagesIcon>();
			MemHammer = MemHammerObj.transform.FindChild("Hammer").GetComponent<UIImagesIcon>();
			// MemEffectPosition is the hammer's world position shifted by the sprite's border x on
			// x, and by border z plus half the sprite height on y. For example, hammer at (0.1,
			// 0.2) with border x 4, border z 6 and height 40 gives (4.1, 26.2). CreateEffect
			// places the second effect there.
			float ox = MemHammer.target.border.x;
			float oz = MemHammer.target.border.z;
			MemEffectPosition.Set(MemHammer.transform.position.x + ox, MemHammer.transform.position.y + oz + MemHammer.target.height/2, 0);

			MemItem = MemWin.transform.FindChild ("Gacha_Item/Item").GetComponent<UISprite>();
			MemItemName = MemWin.transform.FindChild ("Gacha_Item/Item_tex/name").GetComponent<UILabel>();
			MemItemTex = MemWin.transform.FindChild ("Gacha_Item/Item_tex").GetComponent<UITexture>();

			MemFlashBtn = MemWin.transform.FindChild ("Gacha_Item/Back_Flash").GetComponent<UISprite>();
			
			// Marks the widgets as found; Release clears it again.
			MemIsLoad = true;
		}

		/// <summary>
		/// Instantiates each of the three effect prefabs only while its field is null, so repeated
		/// Opens reuse them until Release destroys them. Each is parented to the first UI camera,
		/// given a world position, then has its local position scaled by 1/360 (a local x of 720
		/// becomes 2) and is left inactive for the animation code to switch on.
		/// </summary>
		void CreateEffect()
		{
			if(null == MemEffect)
			{
				GameObject ts_particle = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-enchant02") as GameObject;
				MemEffect = Object.Instantiate(ts_particle) as GameObject;
				//Effect Position Set
				MemEffect.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
				MemEffect.transform.position = new Vector3(MemAniObj.transform.position.x, MemAniObj.transform.position.y, -50f);
				MemEffect.transform.localPosition = new Vector3(MemEffect.transform.localPosition.x * 1f/360f , MemEffect.transform.localPosition.y * 1f/360f , MemEffect.transform.localPosition.z * 1f/360f);
				MemEffect.transform.localScale = new Vector3(1f ,1f ,1f);
				// The particle system on this child is what the burst passes in Update and
				// Update_Smelt replay.
				MemEffect_paricle = MemEffect.transform.FindChild("Particle ticle_01").GetComponent<ParticleSystem>();
				MemEffect.SetActive(false);
			}

			if(null == MemEffect2)
			{
				GameObject ts_particle = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-gacha02") as GameObject;
				MemEffect2 = Object.Instantiate(ts_particle) as GameObject;
				//Effect Position Set
				MemEffect2.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
				// Uses the point computed from the hammer in Init, so Init must have run before
				// the first Open.
				MemEffect2.transform.position = new Vector3(MemEffectPosition.x, MemEffectPosition.y, 350f);
				MemEffect2.transform.localPosition = new Vector3(MemEffect2.transform.localPosition.x * 1f/360f , MemEffect2.transform.localPosition.y * 1f/360f , MemEffect2.transform.localPosition.z * 1f/360f);
				MemEffect2.transform.localScale = new Vector3(300f,300f,300f);
				MemEffect2.SetActive(false);
			}

			if(null == MemEffect3)
			{
				GameObject ts_particle = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-common-sucess01") as GameObject;
				MemEffect3 = Object.Instantiate(ts_particle) as GameObject;
				//Effect Position Set
				MemEffect3.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
				// Sits above the item texture's center by half the texture height; FlashEnd shows
				// it at the reveal.
				MemEffect3.transform.position = new Vector3(MemItemTex.transform.position.x, MemItemTex.transform.position.y + MemItemTex.height/2, 200f);
				MemEffect3.transform.localPosition = new Vector3(MemEffect3.transform.localPosition.x * 1f/360f , MemEffect3.transform.localPosition.y * 1f/360f , MemEffect3.transform.localPosition.z * 1f/360f);
				MemEffect3.transform.localScale = new Vector3(120f,120f,120f);
				MemEffect3.SetActive(false);
			}
		}

		
		public override void Destroy(){
			base.Destroy();

		}

		/// <summary>
		/// Same assignments as the five-argument constructor, for an instance that already exists;
		/// call it before Open so Open sees the new values.
		/// </summary>
		public void InputData(string name_, int rank_, int texnum_, bool issmelt_, bool issmeltsucceed_){
			MemGachaName = name_;
			MemRank = rank_;
			Memtexnum = texnum_;
			MemIsSmeltT = issmelt_;
			MemIssmeltSucceed = issmeltsucceed_;
		}


		/// <summary>
		/// Resets per-run flags, colors and the flash, freezes the chosen clip on its first frame,
		/// makes sure the effects exist and sets the buy-type visuals. It then hands off to
		/// SetDataBySmelt or SetDataByGacha, which set the starting MemAniState.
		/// </summary>
		public override void Open()
		{
			// Registers Close with the manager under the window name; Close removes it again.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name , Close);
			base.Open();
			MemSoundStart = true;
			MemReItemGacha = false;

			MemPosition.Set(0 ,0, -450);
			MemIsHigh = false;

			// Must follow Init, since it writes to the button and label widgets; the fade-in then
			// starts from zero alpha.
			SetColorDefault();

			if (MemIsSmeltT)
			{
				// Speed 0 holds the clip on its first frame; the state machine sets speed 1 after
				// its one-second wait.
				MemAniObj.animation.Play ("Gacha_Item_1");	
				MemAniObj.animation["Gacha_Item_1"].speed = 0;
			}
			else
			{
				MemAniObj.animation.Play ("Gacha_Item_0");	
				MemAniObj.animation["Gacha_Item_0"].speed = 0;
			}
			MemFlashBtn.gameObject.SetActive(true);
			MemFlashBtn.color = new Color(1f,1f,1f, 0);
			// Texture number 4 stays on the item until FlashEnd swaps in MemTexnum at full flash.
			MemItemTex.sellectTextureNum = 4;
			

			// Effects are built before the data setters run because Update returns at once while
			// MemEffect is null.
			CreateEffect();
			SetBackColor();
			CNGUIMngr.GetInstance.CloseSmallLoad();
			MemIsPlay = true;







			if(MemIsSmeltT)
			{
				// For a smelt the item texture sits at x 0; for a draw it is moved to x -2000.
				MemPosition.Set(0 ,-6, MemItemTex.transform.localPosition.z);
				MemItemTex.transform.localPosition = MemPosition;
				MemItemTex.transform.localScale = new Vector3(1,1,1);
				SetDataBySmelt(Memtexnum, MemIssmeltSucceed);
			}
			else
			{
				MemPosition.Set(-2000 ,-6, MemItemTex.transform.localPosition.z);
				MemItemTex.transform.localPosition = MemPosition;
				MemItemTex.transform.localScale = new Vector3(1,1,1);
				SetDataByGacha(MemGachaName, MemRank, Memtexnum);
			}


			CDebug.GetInstance.ItemGacha("2.Open");
		}

		/// <summary>
		/// Repeats Open's reset for a new draw result. It does not register the close delegate
		/// again or clear MemReItemGacha, and it always takes the draw path with the values passed
		/// in rather than the stored ones.
		/// </summary>
		public void ReOpen(string name_, int rank_, int texnum_)
		{

			base.Open();
			MemSoundStart = true;

			MemPosition.Set(0 ,0, -450);
			MemIsHigh = false;
			
			SetColorDefault();
			
			if (MemIsSmeltT)
			{
				MemAniObj.animation.Play ("Gacha_Item_1");	
				MemAniObj.animation["Gacha_Item_1"].speed = 0;
			}
			else
			{
				MemAniObj.animation.Play ("Gacha_Item_0");	
				MemAniObj.animation["Gacha_Item_0"].speed = 0;
			}
			MemFlashBtn.gameObject.SetActive(true);
			MemFlashBtn.color = new Color(1f,1f,1f, 0);
			MemItemTex.sellectTextureNum = 4;
			
			
			CreateEffect();
			SetBackColor();
			CNGUIMngr.GetInstance.CloseSmallLoad();
			MemIsPlay = true;




			SetDataByGacha(name_, rank_, texnum_);
			CDebug.GetInstance.ItemGacha("2.ReOpen ");
		}

		/// <summary>
		/// Forces the smelt path, then closes an open item popup; Update_Smelt opens the popup
		/// again with the result at step 12.
		/// </summary>
		public void OpenBySmelt()
		{
			MemIsSmeltT = true;
			Open ();
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Popup_ItemWin"))
			{
				CPopupManager.GetInstance.ItemPopUpUpClose();
			}
		}

		/// <summary>
		/// If a run is already on screen, only the draw clip and the flash are rewound. MemWait is
		/// set unless the fade-out has reached step 6, so SetDataByGacha stores the new values
		/// without restarting and Update_Again restarts step 0 when the fade ends. Otherwise the
		/// window opens fresh on the draw path.
		/// </summary>
		public void OpenByGacha()
		{
			if (MemIsPlay)
			{
				MemAniObj.animation.Play ("Gacha_Item_0");	
				MemAniObj.animation["Gacha_Item_0"].speed = 0;
				MemFlashBtn.gameObject.SetActive(true);
				MemFlashBtn.color = new Color(1f,1f,1f, 0);
				
				if (MemAniState != 6)
				{
					MemWait = true;
				}
				return;
			}
			
			
			MemIsSmeltT = false;
			Open ();
		}
		
		/// <summary>
		/// Sets the shop window's MemBtnFlag when that window is registered; every early exit in
		/// Click does the same inline.
		/// </summary>
		public void ShopBtnCheck()
		{
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
            }
				
			
		}
		
		/// <summary>
		/// Clears every per-run flag and disables both button colliders before Release destroys the
		/// effects, so input and flash state do not carry into the next Open.
		/// </summary>
		public override void Close() {
			ShopBtnCheck();
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

			MemFlashBtn.color = new Color(1f,1f,1f, 0);
			// Undoes the zero scale FlashEnd gives the hammer after a smelt flash.
			MemHammerObj.transform.localScale = new Vector3(1,1,1);
			MemEffect3.SetActive(false);
			MemItemTex.sellectTextureNum = 4;
			MemIsPlay = false;
			MemWait = false;
			MemFirstPass = false;
			MemSecondPass = false;
			MemThridPass = false;

			MemBtnOk.GetComponent<BoxCollider>().enabled = false;
			MemBtnAgain.GetComponent<BoxCollider>().enabled = false;

			// Clears the received flag that decides the Ok button placement and whether the repeat
			// button is shown and clickable.
			CMessengerManager.GetInstance.GachaReceive = false;


			Release();

			CDebug.GetInstance.ItemGacha("Close!!ItemGaCha");
			base.Close();

            // The repeat path sets MemReItemGacha before closing, so NotCoercively is left as it
            // is here; FlashEnd clears it at the next reveal.
            if (MemReItemGacha == false)
            {
                CNGUIMngr.GetInstance.NotCoercively = false;
            }
			
		}


		/// <summary>
		/// Hides all three effects and resets the burst latches before the regular Close; Click
		/// uses it on the repeat path.
		/// </summary>
		public void Close_Again() {
			MemFlashBtn.color = new Color(1f,1f,1f, 0);
			MemEffect.SetActive(false);
			MemEffect2.SetActive(false);
			MemEffect3.SetActive(false);
			MemFirstPass = false;
			MemSecondPass = false;
			MemThridPass = false;
			
			MemBtnOk.GetComponent<BoxCollider>().enabled = false;
			MemBtnAgain.GetComponent<BoxCollider>().enabled = false;

			Close();
		}




		/// <summary>
		/// Destroys the three effects and nulls the fields. The next CreateEffect then builds fresh
		/// ones, and until it does Update stops at its null check.
		/// </summary>
		public void Release()
		{	
			MemIsLoad = false;
			Object.Destroy(MemEffect);
			MemEffect = null;

			Object.Destroy(MemEffect2);
			MemEffect2 = null;

			Object.Destroy(MemEffect3);
			MemEffect3 = null;
		}
		
		#endregion
		#region - ���� ���� -
		
		/// <summary>
		/// Input values from the constructor or InputData; Open passes them to SetDataBySmelt or
		/// SetDataByGacha.
		/// </summary>
		string MemGachaName = string.Empty;
		int MemRank;
		int Memtexnum;
		bool MemIsSmeltT;
		bool MemIssmeltSucceed;
		/// <summary>
		/// Set only by SetBackColor, for buy type 1. It decides the Ok button position, whether the
		/// repeat button fades in, and how Click maps the shop code.
		/// </summary>
		bool MemIsCashGacha;
		/// <summary>
		/// Step of the state machine: -1 idle, 0 to 2 draw reveal in Update, 5 and 6 repeat
		/// fade-out in Update_Again, 10 to 13 smelt in Update_Smelt. Steps 2, 6 and 13 are resting
		/// states where nothing advances.
		/// </summary>
		int MemAniState = -1;
		
		GameObject MemAniObj;
		
		UIButton MemBtnOk;
		UILabel MemBtnOkText;
		UIButton MemBtnAgain;
		UILabel MemBtnAgainText;
		UILabel MemBtnAgainPrice;
		UITexture MemBtnAgainPriceBtn;
		
		GameObject MemHammerObj;
		UIImagesIcon MemAnvil;
		UIImagesIcon MemHammer;
		
		UISprite MemItem;
		UISprite MemSale;
		UILabel MemItemName;
		UITexture MemItemTex;
		
		UISprite MemFlashBtn;
		
		/// <summary>
		/// Texture applied at the flash peak; Memtexnum holds the raw input.
		/// </summary>
		int MemTexnum;
		
		/// <summary>
		/// MemColor alpha drives the button, label and item fade, MemColor_Name the item name, and
		/// MemColor_Flash the white flash sprite. SetColorDefault zeroes all of these alphas.
		/// </summary>
		Color MemColor = new Color(1f, 1f, 1f, 1f);
		Color MemColor_Name = new Color(0.81f, 0.89f, 1.0f ,1.0f);
		Color MemColor_Back = new Color(0.0f, 0.02f ,0.12f, 0.5f);
		Color MemColor_Flash = new Color(1f,1f,1f, 0f);
		
		/// <summary>
		/// Seconds accumulated within the current step. It is reset on the move from 0 to 1 and
		/// from 10 to 11, and again when step 2 or 12 is reached.
		/// </summary>
		float MemTime = 0f;
		
		/// <summary>
		/// Set by OpenByGacha when a new draw arrives during a run. It makes SetDataByGacha return
		/// before restarting, and lets Update_Again restart at step 0 after the fade.
		/// </summary>
		bool MemWait = false;
		public bool MemIsLoad;
		
		/// <summary>
		/// Scratch vector reused by many position writes; each write sets all three components
		/// first.
		/// </summary>
		Vector3 MemPosition = Vector3.zero;
		bool MemIsHigh = false;
		Vector3 MemEffectPosition = Vector3.zero;
		
		/// <summary>
		/// True from Open until Close; OpenByGacha checks it to choose between rewinding and
		/// opening.
		/// </summary>
		bool MemIsPlay = false;

		/// <summary>
		/// Replaced in CreateEffect with the particle system found on the first effect.
		/// </summary>
		ParticleSystem MemEffect_paricle = new ParticleSystem();

		/// <summary>
		/// Smelt outcome handed to the item popup at step 12.
		/// </summary>
		bool MemSucceed = false;
		/// <summary>
		/// Lets the result sound play once per run; Open and ReOpen set it again.
		/// </summary>
		bool MemSoundStart = true;
		
		/// <summary>
		/// One-shot latches for the three effect bursts; Close and Close_Again clear them.
		/// </summary>
		bool MemFirstPass = false;
		bool MemSecondPass = false;
		bool MemThridPass = false;
		
		
		GameObject MemEffect;
		GameObject MemEffect2;
		GameObject MemEffect3;
		
		GameObject MemCharacterPosition;
		
		/// <summary>
		/// Marks a close started by the repeat button; Open clears it.
		/// </summary>
		bool MemReItemGacha = false;
		
		// Flash
		float MemTimeFlash;
		/// <summary>
		/// Flash phase: 0 rising, 1 hold then fade, 2 done. FlashEnd advances it, and the draw and
		/// smelt steps wait for 2.
		/// </summary>
		int flashstate;

		#endregion
		#region - ���� / �ı� -
			
		/// <summary>
		/// Plays the click sound, then branches on the button object's name: Btn0 closes, Btn1
		/// requests another draw, and any other name closes.
		/// </summary>
		private void Click(GameObject obj_, object data_)
		{
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
			if (obj_.name == "Btn0")
			{
                CNGUIMngr.GetInstance.CloseGUI("Gacha_ItemWin");
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                {
                    (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;                    
                }
			}
			else if(obj_.name == "Btn1")
			{
				CDebug.GetInstance.ItemGacha("1.�ѹ��� ��í��ư_BuyŸ�� = "+CGachaData.GetInstance.GetData_Buy());
				// The price is read back from the label text that SetBackColor filled, so the
				// check uses the shown price; RemoveSymbols turns it into an int.
				string abc = MemBtnAgainPrice.text;
				int test = ComputeMoney.GetInstance.RemoveSymbols(abc);

				CInventoryManager.GetInstance.MyInvenItemCountCheck();
				CDebug.GetInstance.Sm("CUI_ItemCaCha Ŭ�� �����ۼ��� == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " �κ� == " + Global.GetInstance.Inventory); 
				if (CGachaData.GetInstance.GetData_Buy() == 1)
				{
					// Blocks when the price exceeds the cash balance or the balance is 0; for
					// example, a price of 300 with 250 cash is blocked. Each blocking path flags
					// the shop, opens a popup and closes this window.
					if (test > CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() || CPlayerManager.GetInstance.MyPlayerData.GetCashMoney()==0)
					{
                       
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
                        }
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(689),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.CASHMOVE, 0);
						CNGUIMngr.GetInstance.CloseGUI("Gacha_ItemWin");
						return;
					}
				}
				if (CGachaData.GetInstance.GetData_Buy() == 2)
				{
				}
				if (CGachaData.GetInstance.GetData_Buy() == 3)
				{
					if (test > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney()==0)
					{
                       
						if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
						{
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
						}
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, 0);
						CNGUIMngr.GetInstance.CloseGUI("Gacha_ItemWin");
						return;

					}
				}

				// Inventory counts as full once its count reaches Global's capacity, so 50 items
				// out of 50 blocks the draw.
				if(CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
				{
                  
					if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
					{
                        (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
					}
				
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673),
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.INVENEXCEED, 0);
					CNGUIMngr.GetInstance.CloseGUI("Gacha_ItemWin");
					return;
					
				}
				
				
				// Set before Close_Again so that Close leaves NotCoercively untouched.
				MemReItemGacha = true;	
				
				Close_Again();
				
				// Set after Close_Again. Close does not change MemAniState, so the fade-out step
				// survives the close.
				MemAniState = 5;
			
				ushort temp_shopcode = CGachaData.GetInstance.GetShopCode();

				// For a cash draw, the code sent is the shop code of the item one above the
				// cash-shop entry's item code. This is the same lookup SetBackColor used for the
				// price.
				if(MemIsCashGacha)
				{	
					CCashShopData _data = COtherXMLParser.GetInstance.GetCashShopData(temp_shopcode);
					CBaseItem _itemData = COtherXMLParser.GetInstance.GetItemData( _data.MemItemCode + 1);
					temp_shopcode = _itemData.MemShopCode;
				}
				CDebug.GetInstance.ItemGacha("1.�ѹ��� ��íREQ�������� =" + temp_shopcode);
				
				AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(temp_shopcode, 1);

			}
            else
            {
                CNGUIMngr.GetInstance.CloseGUI("Gacha_ItemWin");
            }


		}
		#endregion
		#region - UI ������Ʈ (���ΰ�ħ) -
		
		

		/// <summary>
		/// Makes every fading widget transparent and disables both button colliders, so nothing can
		/// be clicked until Update reaches step 2.
		/// </summary>
		private void SetColorDefault()
		{
			MemColor.a = 0;
			
			MemBtnOk.defaultColor = MemColor;
			MemBtnOkText.color = MemColor;
			
			MemBtnAgain.defaultColor = MemColor;
			MemBtnAgainText.color = MemColor;
			MemBtnAgainPrice.color = MemColor;
			MemBtnAgainPriceBtn.color = MemColor;
			MemSale.color = MemColor;

			MemColor_Back.a = 0;
			MemColor_Name.a = 0;
			MemColor_Flash.a = 0;
			
			MemItemName.color = MemColor_Name;
			
			MemBtnOk.GetComponent<BoxCollider>().enabled = false;
			MemBtnAgain.GetComponent<BoxCollider>().enabled = false;
		}
		
		/// <summary>
		/// Sets the anvil and hammer icon numbers, the price texture and the price text for the
		/// repeat button, according to the buy type in CGachaData. Type 0 stops after the icons and
		/// leaves the price untouched. Only type 1 sets MemIsCashGacha, and its price comes from
		/// the item data rather than from the formatted GetItemMoney value.
		/// </summary>
		private void SetBackColor()
		{
			MemIsCashGacha = false;

			int ts_money = CGachaData.GetInstance.GetItemMoney();
			string str_money = ComputeMoney.GetInstance.Getmoney(ts_money);

			if(CGachaData.GetInstance.GetData_Buy() == 0)
			{
				MemAnvil.sellectIconNum = 2;
				MemHammer.sellectIconNum = 2;
				return;
			}
			
			if(CGachaData.GetInstance.GetData_Buy() == 3)
			{
				MemAnvil.sellectIconNum = 0;
				MemHammer.sellectIconNum = 0;
				MemBtnAgainPriceBtn.sellectTextureNum = 352;
				MemBtnAgainPrice.text = str_money;
				return;
			}
			
			if(CGachaData.GetInstance.GetData_Buy() == 2)
			{
				MemAnvil.sellectIconNum = 2;
				MemHammer.sellectIconNum = 2;
				MemBtnAgainPriceBtn.sellectTextureNum = 334;
				MemBtnAgainPrice.text = str_money;
				return;
			}
			
			if(CGachaData.GetInstance.GetData_Buy() == 1)
			{
				MemIsCashGacha = true;
				MemAnvil.sellectIconNum = 2;
				MemHammer.sellectIconNum = 2;
				
				ushort temp_shopcode = CGachaData.GetInstance.GetShopCode();
				
				CCashShopData _data = COtherXMLParser.GetInstance.GetCashShopData(temp_shopcode);
				CBaseItem _itemData = COtherXMLParser.GetInstance.GetItemData( _data.MemItemCode + 1);
				
				MemBtnAgainPriceBtn.sellectTextureNum = 358;
				MemBtnAgainPrice.text = _itemData.MemBuyProceeds.ToString();
				return;
			}
		}

		/// <summary>
		/// Shows the result texture at once with no name and arms step 10 for Update_Smelt. It also
		/// resets the flash and records the outcome for the popup.
		/// </summary>
		public void SetDataBySmelt( int texnum_, bool enabled_)
		{		
			MemTexnum = texnum_;			
			MemItemTex.sellectTextureNum = MemTexnum;
			MemItemName.text = string.Empty;
			MemAniState = 10;
			flashstate = 0;
			MemTimeFlash = 0;
			MemSucceed = enabled_;

			MemAnvil.sellectIconNum = 0;
			MemHammer.sellectIconNum = 0;
		}
		
		/// <summary>
		/// Stores the texture for the flash swap and sets the name at once. Ranks above 3 count as
		/// high, which in Update pauses the clip with the second effect and delays the fade-in.
		/// </summary>
		public void SetDataByGacha(string text_, int rank_, int texnum_)
		{
			MemTexnum = texnum_;			
			MemItemName.text = text_;		
			
			MemIsHigh = false;
			
			if(3 < rank_)
			{
				MemIsHigh = true;
				
			}
			
			// Ranks 1 to 6 set MemPosition; rank 0 and other values leave it unchanged. Unless
			// MemWait returns early, the Ok button placement below overwrites it.
			switch(rank_)
			{
			case 0:
				break;
			case 1:
				MemPosition.Set(80 ,-32, -5);
				break;
			case 2:
				MemPosition.Set(65 ,-32, -5);
				break;
			case 3:
				MemPosition.Set(50 ,-32, -5);
				break;
			case 4:
				MemPosition.Set(35 ,-32, -5);
				break;
			case 5:
				MemPosition.Set(15 ,-32, -5);
				break;
			case 6:
				MemPosition.Set(0 ,-32, -5);
				break;
			}
			
			
			// While a fade-out is still running, stop here; Update_Again restarts step 0 with a
			// fresh flash when the fade ends.
			if(MemWait)
				return;
			
			MemAniState = 0;
			
			flashstate = 0;
			MemTimeFlash = 0;
			
			// With the repeat button hidden, the Ok button is centred at x 0. For a cash draw not
			// yet marked as received it moves to x 160, the case in which Update also fades the
			// repeat button in.
			if(MemIsCashGacha == false || CMessengerManager.GetInstance.GachaReceive == true)
			{
				
				MemPosition.Set(0 ,MemBtnOk.transform.localPosition.y, MemBtnOk.transform.localPosition.z);
				MemBtnOk.transform.localPosition = MemPosition;
				
			}
			else
			{
				MemPosition.Set(160 , MemBtnOk.transform.localPosition.y, MemBtnOk.transform.localPosition.z);
				MemBtnOk.transform.localPosition = MemPosition;
			}
		}
		
		/// <summary>
		/// Runs the draw reveal over steps 0 to 2 using Time.deltaTime; it does nothing until
		/// CreateEffect has built MemEffect.
		/// </summary>
		public override void Update()
		{
			if(null == MemEffect)	return;
			
			if (MemAniState == -1 || 2 < MemAniState)	
				return;
			
			// Waits one second, then starts the clip. The same call falls into step 1 with MemTime
			// at 0, which adds a further half-second wait.
			if(MemAniState == 0)
			{
				if(MemTime < 1)
				{
					MemTime += Time.deltaTime;
				}
				else
				{
					MemTime = 0;
					MemAniState = 1;
					
					MemAniObj.animation["Gacha_Item_0"].speed = 1;
				}
			}
			
			if (MemAniState == 1) 
			{
				// MemTime is not reset after this wait, so the later thresholds count from the
				// start of step 1, this half second included.
				if (MemTime < 0.5f)
				{
					MemTime += Time.deltaTime;
					return;
				}
				
				// Plays the result sound once, when the clip passes 0.85 seconds; high ranks get a
				// different sound.
				if(0.85f < MemAniObj.animation["Gacha_Item_0"].time && MemSoundStart)
				{
					MemSoundStart = false;
					
					if(MemIsHigh)
					{
						CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1119");
					}
					else
					{
						CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1117");
					}
				}
				
				
				if(MemIsHigh)
				{
					// FlashEnd is called on every frame while the clip is past 80 percent or reads
					// 0, and each call moves the flash one frame on until flashstate reaches 2.
					if (0.8f < MemAniObj.animation["Gacha_Item_0"].normalizedTime || MemAniObj.animation["Gacha_Item_0"].normalizedTime == 0)
					{
						FlashEnd();
					}
					
					// High ranks hold the clip past 65 percent, with the second effect shown,
					// until MemTime reaches 2.3 seconds. The early return skips the bursts and
					// fades during the hold.
					if(0.65f < MemAniObj.animation["Gacha_Item_0"].normalizedTime && MemTime < 2.3f)
					{
						MemTime += Time.deltaTime;
						MemAniObj.animation["Gacha_Item_0"].speed = 0;
						
						if(false == MemEffect2.activeSelf)
							MemEffect2.SetActive(true);
						
						
						return;
					}
					else
					{
						if(null != MemEffect2)
						{
							MemAniObj.animation["Gacha_Item_0"].speed = 1;
							MemEffect2.SetActive(false);
						}
						
						
						// Fade-in runs at one alpha unit per second, starting after 4 seconds for
						// high ranks and 2.5 otherwise. Overshoot past 1 is clamped to exactly 1
						// on the next frame, and the exit check depends on that exact value.
						if(4 < MemTime)
						{
							if(1 <= MemColor.a)
							{
								MemColor.a = 1;
								MemColor_Name.a = 1;
							}
							else
							{
								MemColor.a += (Time.deltaTime / 1f);
								MemColor_Name.a += (Time.deltaTime / 1f);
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
					if (0.8f < MemAniObj.animation["Gacha_Item_0"].normalizedTime || MemAniObj.animation["Gacha_Item_0"].normalizedTime == 0)
					{
						FlashEnd();
					}
					
					if(2.5f < MemTime)
					{
						if(1 <= MemColor.a)
						{
							MemColor.a = 1;
							MemColor_Name.a = 1;
						}
						else
						{
							MemColor.a += (Time.deltaTime/ 1f);
							MemColor_Name.a += (Time.deltaTime / 1f);
						}
					}
					else
					{
						MemTime += Time.deltaTime;
					}
				}
				
				// Three one-shot bursts keyed to MemTime. At 0.93 s the enchant effect appears at
				// the animated object, and at 1.38 s it shifts 20 left and plays. The third burst,
				// shifting 30 right, comes at 1.92 s for normal ranks or at 2.58 s for high ranks,
				// because the 1.92 test excludes them.
				if(0.93f < MemTime && false == MemFirstPass)
				{
					MemFirstPass = true;
					MemPosition.Set(MemAniObj.transform.localPosition.x, MemAniObj.transform.localPosition.y, -50);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect.SetActive(true);
				}
				
				if(1.38f < MemTime && false == MemSecondPass)
				{					
					MemSecondPass = true;
					MemPosition.Set(MemEffect.transform.localPosition.x - 20f, MemEffect.transform.localPosition.y, MemEffect.transform.localPosition.z);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect_paricle.Play();
				}
				
				if(1.92f < MemTime && false == MemThridPass && false == MemIsHigh)
				{					
					MemThridPass = true;
					MemPosition.Set(MemEffect.transform.localPosition.x + 30f, MemEffect.transform.localPosition.y, MemEffect.transform.localPosition.z);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect_paricle.Play();
				}
				
				if(2.58f < MemTime && false == MemThridPass)
				{					
					MemThridPass = true;
					MemPosition.Set(MemEffect.transform.localPosition.x + 30f, MemEffect.transform.localPosition.y, MemEffect.transform.localPosition.z);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect_paricle.Play();
				}
				
				
				
				// Back alpha rises one unit per second and is capped at 0.5, so it reaches the cap
				// in half a second.
				if(0.5f <= MemColor_Back.a)
				{
					MemColor_Back.a = 0.5f;
				}
				else
				{
					MemColor_Back.a += Time.deltaTime/ 0.5f/ 2f;
				}
				
				// The repeat button widgets follow MemColor only for a cash draw not yet received;
				// otherwise they keep the zero alpha SetColorDefault gave them.
				if(MemIsCashGacha == false || CMessengerManager.GetInstance.GachaReceive == true)
				{
					MemBtnOk.defaultColor = MemColor;			
					MemBtnOkText.color = MemColor;
				}
				else
				{
					MemBtnOk.defaultColor = MemColor;			
					MemBtnOkText.color = MemColor;
					
					MemBtnAgain.defaultColor = MemColor;
					MemSale.color = MemColor;
					MemBtnAgainText.color = MemColor;
					MemBtnAgainPrice.color = MemColor;
					MemBtnAgainPriceBtn.color = MemColor;
				}
				
				
				MemItem.color = MemColor;
				MemItemName.color = MemColor_Name;
				
				// Step 2 needs the fade complete, the clip back at time 0 and the flash finished.
				// Ok then becomes clickable, and the repeat button does too, but only for buy type
				// 1 without the received flag.
				if(MemColor.a == 1 && MemAniObj.animation["Gacha_Item_0"].normalizedTime == 0 && flashstate == 2)
				{
					MemAniState = 2;
					MemTime = 0;
					
					MemBtnOk.GetComponent<BoxCollider>().enabled = true;
					
					
					if(CGachaData.GetInstance.GetData_Buy() == 1 && CMessengerManager.GetInstance.GachaReceive == false)
					{
						MemBtnAgain.GetComponent<BoxCollider>().enabled = true;
					}
					else
					{
						MemBtnAgain.GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
		}		
		
		/// <summary>
		/// Fades the buttons, item and name out at two alpha units per second, so from full alpha
		/// the fade takes half a second.
		/// </summary>
		public void Update_Again()
		{			
			if(MemAniState < 5 && 6 < MemAniState)
				return;
			
			if (MemAniState == 5) 
			{
				if(MemColor.a <= 0)
				{
					MemColor.a = 0;
					MemColor_Name.a = 0;
				}
				else
				{
					MemColor.a -= (Time.deltaTime / 0.5f);
					MemColor_Name.a -= (Time.deltaTime / 0.5f);
				}
				
				// Back alpha at or below 0.5, the cap Update uses, is zeroed directly; only a
				// larger value fades, at four units per second.
				if(MemColor_Back.a <= 0.5f)
				{
					MemColor_Back.a = 0;
				}
				else
				{
					MemColor_Back.a -= Time.deltaTime  / 0.25f;
				}
				
				
				
				MemBtnOk.defaultColor = MemColor;			
				MemBtnOkText.color = MemColor;
				MemBtnAgain.defaultColor = MemColor;
				MemSale.color = MemColor;
				MemBtnAgainText.color = MemColor;
				MemBtnAgainPrice.color = MemColor;
				MemBtnAgainPriceBtn.color = MemColor;
				
				MemItem.color = MemColor;
				MemItemName.color = MemColor_Name;
				
				// Step 6 is the resting end of the fade. With MemWait set, the reveal restarts at
				// step 0 with a fresh flash for the result that arrived meanwhile.
				if(MemColor.a == 0)
				{
					MemAniState = 6;
					if(MemWait)
					{
						MemAniState = 0;
						
						flashstate = 0;
						MemTimeFlash = 0;
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// Smelt version of the reveal. It waits one second, starts Gacha_Item_1, waits half a
		/// second, then runs the flash and three bursts at 0.93, 1.38 and 1.92 s, with no high-rank
		/// hold and no fade-in.
		/// </summary>
		public void Update_Smelt()
		{
			if(MemAniState < 10 || 12 < MemAniState )
				return;
			
			if(MemAniState == 10)
			{
				if(MemTime < 1)
				{
					MemTime += Time.deltaTime;
				}
				else
				{
					MemTime = 0;
					MemAniState = 11;
					MemAniObj.animation["Gacha_Item_1"].speed = 1;					
				}
			}
			if (MemAniState == 11) 
			{
				if (MemTime < 0.5f)
				{
					MemTime += Time.deltaTime;
					return;
				}
				
				MemTime += Time.deltaTime;
				
				if (0.8f < MemAniObj.animation["Gacha_Item_1"].normalizedTime || MemAniObj.animation["Gacha_Item_1"].normalizedTime == 0)
				{
					FlashEnd();
				}
				
				if(0.93f < MemTime && false == MemFirstPass)
				{
					MemFirstPass = true;
					MemPosition.Set(MemAniObj.transform.localPosition.x, MemAniObj.transform.localPosition.y, -50);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect.SetActive(true);
				}
				
				if(1.38f < MemTime && false == MemSecondPass)
				{					
					MemSecondPass = true;
					MemPosition.Set(MemEffect.transform.localPosition.x - 20f, MemEffect.transform.localPosition.y, MemEffect.transform.localPosition.z);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect_paricle.Play();
				}
				
				if(1.92f < MemTime && false == MemThridPass)
				{					
					MemThridPass = true;
					MemPosition.Set(MemEffect.transform.localPosition.x + 30f, MemEffect.transform.localPosition.y, MemEffect.transform.localPosition.z);
					MemEffect.transform.localPosition = MemPosition;
					MemEffect_paricle.Play();
				}
				
				// Step 12 is entered once the flash has finished.
				if(flashstate == 2)
				{
					MemAniState = 12;
					MemTime = 0;
				}
			}
			
			// Closes and destroys this window before opening the item popup with the smelt
			// outcome; step 13 keeps this block from running again.
			if (MemAniState == 12) 
			{
				Close();
				
				Destroy();
				
				
				COwnItem _item = CPopupManager.GetInstance.GetOwnItem();
				if (MemSucceed)
				{
					CPopupManager.GetInstance.ItemPopUpOpen(_item, true, false, eItemPopupState.None);
				}
				else
				{
					CPopupManager.GetInstance.ItemPopUpOpen(_item, false, false, eItemPopupState.None);
				}
				
				MemAniState = 13;
			}
		}
		
		/// <summary>
		/// Two-phase white flash on MemFlashBtn. Alpha rises at five units per second, 0.2 s to
		/// full, and the reveal happens at full alpha. After a 0.3 s hold it falls at 2.5 units per
		/// second over 0.4 s, then the sprite is hidden and flashstate becomes 2.
		/// </summary>
		void FlashEnd()
		{
			if(flashstate == 2 )
				return;
			
			if(flashstate == 0)
			{
				MemColor_Flash.a += (Time.deltaTime / 0.2f);
				if(1f <= MemColor_Flash.a)
				{
					MemColor_Flash.a = 1f;
				}
				MemFlashBtn.color = MemColor_Flash;
				
				// At full flash the first two effects are hidden. A smelt stops the clip and
				// shrinks the hammer to zero width and height, while a draw shows the third effect
				// and swaps in the result texture, so the change happens under the flash.
				if (MemColor_Flash.a == 1)
				{
					MemEffect.SetActive(false);
					MemEffect2.SetActive(false);
					
					
					
					if(MemIsSmeltT)
					{
						// Flash
						MemAniObj.animation.Stop();
						MemHammerObj.transform.localScale = new Vector3(0,0,1);
					}
					else
					{
						MemEffect3.SetActive(true);
						MemItemTex.sellectTextureNum = MemTexnum;
					}
					// NotCoercively is cleared at each reveal; this covers the repeat path, where
					// Close skips it.
					CNGUIMngr.GetInstance.NotCoercively = false;

					flashstate = 1;
				}
			}
			else
			{
				if (MemTimeFlash < 0.3f)
				{
					MemTimeFlash += Time.deltaTime;
					return;
				}
				
				MemColor_Flash.a -= (Time.deltaTime / 0.4f);
				
				if(0f >= MemColor_Flash.a)
				{
					MemColor_Flash.a = 0f;
				}
				MemFlashBtn.color = MemColor_Flash;
				
				if(MemColor_Flash.a == 0)
				{
					flashstate = 2;
					MemFlashBtn.gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Variant of FlashEnd with slower timings: 0.3 s rise, 0.4 s hold and 0.4 s fade. At full
		/// alpha it only shows the third effect, with no texture swap and no hiding of the other
		/// effects.
		/// </summary>
		void FlashEnd_Again()
		{			
			if(flashstate == 2 )
				return;
			
			if(flashstate == 0)
			{
				MemColor_Flash.a += (Time.deltaTime / 0.3f);
				if(1f <= MemColor_Flash.a)
				{
					MemColor_Flash.a = 1f;
				}
				MemFlashBtn.color = MemColor_Flash;
				
				if (MemColor_Flash.a == 1)
				{
					MemEffect3.SetActive(true);
					
					flashstate = 1;
				}
			}
			else
			{
				if (MemTimeFlash < 0.4f)
				{
					MemTimeFlash += Time.deltaTime;
					return;
				}
				
				MemColor_Flash.a -= (Time.deltaTime / 0.4f);
				
				if(0f >= MemColor_Flash.a)
				{
					MemColor_Flash.a = 0f;
				}
				MemFlashBtn.color = MemColor_Flash;
				
				if(MemColor_Flash.a == 0)
				{
					flashstate = 2;
					MemFlashBtn.gameObject.SetActive(false);
				}
			}
		}
		#endregion
	}
}
