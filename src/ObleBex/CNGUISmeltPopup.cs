/*
 * Runs the item enhancement popup: Init binds the NGUI widgets under the popup transform and four
 * shared effect objects, and attaches the click handlers. SetData and then Open fill the labels
 * from the owned item (MemEnchantItem) and its CEquipItem data. The repair and enhance click
 * handlers check the displayed cost against the player's money, send the request through
 * FrmClient, start the cost-label tweens and disable all four buttons. The updated item then
 * arrives through PlayEfc or PlayEfc2, which start the success or failure animation, or through
 * RepairItem. PlayEnchantEffet and DurabilityBarMove advance those animations by Time.deltaTime on
 * each call and re-enable the buttons when they end. The timers, EffectState, MemUseStone and
 * MemEnchantItem are shared across these methods, so each one relies on state left by the others.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ObleBex { 
	public class CNGUISmeltPopup
	{

		/// <summary>
		/// Phases walked by PlayEnchantEffet: strat plays the ring table, text shows the result
		/// text once enough time has passed, and endset waits for the finish time before returning
		/// to None.
		/// </summary>
		enum efcstate
		{
			None,
			strat,
			end,
			text,
			endset,
		};


		//값 초기화
		private GameObject	Memobj	= null;                                                          //해당 제단 오브젝트
		private UIButton	MemCloseBtn	= null;                                                      //닫기 버튼
		private UIButton MemFixBtn			= null;                                                 //수리 버튼
		private UIButton MemBuildupBtn		= null;                                                 //강화 버튼
		private UIButton MemBuildupStoneBtn = null;                                              //재료석 버튼
		private UITexture MemEnchantItemTex	= null;                                                //강화할 아이템 텍스쳐
		private UISprite MemBuildupStoneCheck = null;                                             //재료석 체크
		private UILabel	MemItemGrade	= null;                                                    //강화할 아이템 등급 글
		private UIImagesIcon MemItemGradeImg = null;                                              //강화할 아이템 등급 이미지
		private UILabel	MemNowAtk		= null;                                                   //선택한 무기의 현재공격력
		private UILabel	MemEnchantAtk   = null;                                                   //강화했을 무기의 공격력
		private UILabel	MemItemEnchantvalue = null;                                               //강화수치
		private UILabel MemItemName	= null;                                                       //아이템 이름
		private UILabel MemDurability = null;                                                     //강화도 (수치)
		private UILabel MemFixGold = null;                                                        //수리비
		private UILabel MemEnchantGold = null;                                                    //강화비
		private UILabel MemBuildupStonevalue	= null;                                           //보유하고 있는 재료석개수
		private UILabel MemNowAtkText	= null;                                                   //무기 또는 방어구 글
		private UILabel MemEnchantAtkText = null;                                                 //강화했을경우 무기 또는 방어구 글
		private UILabel	MemMaxEnchantText	= null;                                               //최대 강화까지 왔을 경우 뜨는 글
		private UISprite MemEnchantRing		= null;                                               //강화할때 나오는 효과테두리
		private UISprite MemDurabilityBar	= null;                                               //강화도 바
		private COwnItem MemEnchantItem	      = null;                                             //강화할 아이템
		/// <summary>
		/// Item code matched against every inventory stack in GetEnchantStoneCount to total the
		/// stones the player holds.
		/// </summary>
		private int		MemEnchantStoneCode = 10704;                                              //기본 강화석
		private CEquipItem MemBuildupItem	= null;                                               //강화할 아이템 데이터
		/// <summary>
		/// Set by the stone toggle, and it chooses between the ITEM_STONE and ITEM smelt requests.
		/// Close and FirstInit reset it, and so does SmeltPopupUpdate when the stone count drops to
		/// zero.
		/// </summary>
		private bool	MemUseStone	= false;                                                      //재료석을 쓸건지
		private UILabel MemEnchantFailText	= null;                                               //강화 실패 글
		private UILabel MemEnchantSucssecText = null;                                             //강화 성공 글

		/// <summary>
		/// Set by SmeltPopupUpdate. While it is true, DurabilityBarMove slides the bar from
		/// startbarvalue by destvalue and clears the flag when the slide ends.
		/// </summary>
		public bool MemBarUpDate = false;                                                        //강화도 바 업데이트

		private GameObject MemSuccessEfc = null;                                                  //강화 성공 효과
		private GameObject MemSuccessEfcText = null;                                              //강화 성공 글 효과
		private GameObject MemFailFtc = null;                                                     //강화 실패 효과
		/// <summary>
		/// Total time since PlayEfc or PlayEfc2, checked against the 0.5, 2.2 and 4 second
		/// thresholds in PlayEnchantEffet.
		/// </summary>
		private float	MemDeltaTime = 0;                                                         //시간 체크
		/// <summary>
		/// Time spent in the current ring table entry. It goes back to zero each time an entry
		/// finishes.
		/// </summary>
		private float	MemDeltaTime2 = 0;                                                        //시간 체크 2
		/// <summary>
		/// Elapsed time of the 0.2 second icon fade-in that runs after a success.
		/// </summary>
		private float	MemDeltaTime3 = 0;                                                        //시간 체크 3
		/// <summary>
		/// Set true by PlayEfc and PlayEfc2. PlayEnchantEffet clears it when the endset phase ends,
		/// or after 0.5 seconds once the state is back to None.
		/// </summary>
		public bool		MemEffetPlay = false;                                                     //실행했는지 체크
		private bool	MemIconEfc = false;                                                       //아이콘 투명 거두기
		private efcstate EffectState = efcstate.None;                                             //이펙트 스테이터스 체크
		/// <summary>
		/// Cached stone count. The stone toggle refuses to check the box when it is zero or less.
		/// </summary>
		private int		MemEnchantStoneValue = 0;                                                 //보유하고 있는 강화석 개수
		private UISprite MemRedBox = null;                                                        // 내구도가 0일때 나타나는 빨간 상자
		private GameObject MemGoldOutEffect = null;                                               //골드 소비 파티클
		private UILabel MemEnchantCost = null;                                                    //강화비용 나타나는 라벨
		private UILabel MemFixCost = null;                                                        //수리비용 나타나는 라벨
		private UISprite MemInfoBg = null;                                                        //강화할 아이템 배경.

		//색 초기화
		private string	MemNomarlColor		= "[FFFFFF]";                                         //일반 색
		private string	MemMagicColor		= "[5E9EFF]";                                         //매직 색
		private string	MemRareColor		= "[FFA247]";                                         //레어 색
		private string	MemLegendColor		= "[A63CFF]";                                         //전설 색

		/// <summary>
		/// Gray tint used by SetFixBtnColor and SetBuildupBtnColor to make a button look unusable.
		/// </summary>
		private Color MemBlackBtnColor = new Color(0.5f, 0.5f, 0.5f);



		//효과 초기화
		private struct _stEnchantRingData
		{
			/// <summary>
			/// Every duration is scaled by 0.9, so 0.4 becomes 0.36 seconds. In state 0 the ring
			/// moves linearly from StartValue by ChangeValue; state 1 holds still; state 2 moves by
			/// ChangeValue on success or ChangeValueTwo on failure.
			/// </summary>
			public _stEnchantRingData(float Time_ = 0, float StartValue_ = 0, float ChangeValue_ = 0, float ChangeValueTwo_ = 0, int State_ = 0)
			{
				MemTime			 = Time_ * 0.9f;                                                      //구간시간
				MemStartValue	 = StartValue_;                                                       //시작값
				MemChangeValue	 = ChangeValue_;                                                      //이동값 (성공일경우)
				MemChangeValueTwo = ChangeValueTwo_;                                                  //이동값 (실패일경우)
				MemState		 = State_;                                                          //상태 (0이동 1정지 2타입)
			}
			public float MemTime;                                                             //구간시간
			public float MemStartValue;                                                       //시작값
			public float MemChangeValue;                                                       //이동값 (성공일경우)
			public float MemChangeValueTwo;                                                    //이동값 (실패일경우)
			public int   MemState;                                                         //상태 (0이동 1정지 2타입)
		}

		/// <summary>
		/// Ring fill script played in order, with moves and holds alternating, and most moves
		/// starting where the one before ended (0.817 − 0.015 = 0.802). The raw times add up to
		/// 2.04 s, or 1.836 s after the 0.9 scale. The last entry runs from 0.870 to 0.870 + 0.130
		/// = 1.0 on success, or to 0.870 − 0.87 = 0 on failure.
		/// </summary>
		private _stEnchantRingData[] _stRingMoveList = new[]                                      //수치 입력 
		{
			new _stEnchantRingData(0.4f, 0, 0.817f),	//이동 0.4초
			new _stEnchantRingData(0.06f, 0, 0, 0, 1),				//정지 0.06초
			
			new _stEnchantRingData(0.12f, 0.817f, -0.015f),//이동 0.12초
			new _stEnchantRingData(0.08f, 0, 0, 0, 1),				//정지 0.08초
			
			new _stEnchantRingData(0.08f, 0.802f, 0.02f),	//이동 0.08초
			new _stEnchantRingData(0.06f, 0, 0, 0, 1),					//정지 0.06초
			
			new _stEnchantRingData(0.06f, 0.827f, -0.015f),//이동 0.06초
			new _stEnchantRingData(0.08f, 0, 0, 0, 1),					//정지 0.08초
			
			new _stEnchantRingData(0.04f, 0.812f, 0.022f),	//이동 0.04초
			new _stEnchantRingData(0.06f, 0, 0, 0, 1),					//정지 0.06초
			
			new _stEnchantRingData(0.06f, 0.834f, -0.010f),//이동 0.06초
			new _stEnchantRingData(0.08f, 0, 0, 0, 1),					//정지 0.08초
			
			new _stEnchantRingData(0.06f, 0.824f, 0.020f),	//이동 0.06초
			new _stEnchantRingData(0.06f, 0, 0, 0, 1),					//정지 0.06초
			
			new _stEnchantRingData(0.6f, 0.844f, 0.026f),	//이동 0.6초
			new _stEnchantRingData(0.14f, 0.870f,0.130f, -0.87f, 2),//반전원 0.14초	
		};

		/// <summary>
		/// True after PlayEfc (success) and false after PlayEfc2 (failure). It picks the effect
		/// object, the result text, the tween chain and the end value of the last ring entry.
		/// </summary>
		public bool MemEfcType = true;                                                    //이펙트 타입 (실패 또는 성공)

		/// <summary>
		/// When the enhance level reaches this value, SetItemData hides the next-level stat and
		/// shows the max-level text instead.
		/// </summary>
		private static int MaxLevel = 10;
		#region INIT
		//타이틀에 있는 변수들 초기화 함수
		public void Init(Transform obj_)
		{
			// Must run before any other method, because every widget field is only looked up here
			// by child path. A missing child makes FindChild return null, and the GetComponent
			// call after it then throws.
			Memobj	= obj_.gameObject;
			//강화이름

			obj_.FindChild("Titlie/text").GetComponent<UILabel>().text	= COtherGameTextXml.GetInstance.GetGameTextData(1919);

			//내구도 이름
			obj_.FindChild("Text_Durability").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1912);

			//강화버튼 글
			MemBuildupBtn	= Memobj.transform.FindChild("buildupBtn").GetComponent<UIButton>();
			MemBuildupBtn.transform.FindChild("text").GetComponent<UILabel>().text					= COtherGameTextXml.GetInstance.GetGameTextData(1899);
			
			//강화버튼 비용
			MemEnchantGold   = Memobj.transform.FindChild("buildupBtn/moneytext").GetComponent<UILabel>();

			//수리버튼 글
			MemFixBtn		= Memobj.transform.FindChild("RepairBtn").GetComponent<UIButton>();
			MemFixBtn.transform.FindChild("text").GetComponent<UILabel>().text					= COtherGameTextXml.GetInstance.GetGameTextData(1921);

			//수리버튼 비용
			MemFixGold	= Memobj.transform.FindChild("RepairBtn/moneytext").GetComponent<UILabel>();

			//강화 성공시 효과 글
			MemEnchantAtk				= Memobj.transform.FindChild("SuccessData/value").GetComponent<UILabel>();
			MemEnchantAtkText			= Memobj.transform.FindChild("SuccessData/text").GetComponent<UILabel>();
			MemMaxEnchantText			= Memobj.transform.FindChild("SuccessData/Maxlevel").GetComponent<UILabel>();
			MemMaxEnchantText.text		= COtherGameTextXml.GetInstance.GetGameTextData(2153);
			MemMaxEnchantText.gameObject.SetActive(false);


			//강화 성공시 현재 효과 글
			MemNowAtk		= Memobj.transform.FindChild("NowData/value").GetComponent<UILabel>();
			MemNowAtkText	= Memobj.transform.FindChild("NowData/text").GetComponent<UILabel>();

			//닫기버튼
			MemCloseBtn		= Memobj.transform.FindChild("ClaseBtn").GetComponent<UIButton>();

			//내구도 불
			MemDurabilityBar	= Memobj.transform.FindChild("DurabilityBar/Foreground").GetComponent<UISprite>();
			// The bar starts empty. Open sets the fill directly from durability, and later changes
			// animate through DurabilityBarMove.
			MemDurabilityBar.fillAmount = 0;

			//내구도 수치
			MemDurability		= Memobj.transform.FindChild("DurabilityBar/Durability").GetComponent<UILabel>();

			//아이템 이름
			MemItemName		= Memobj.transform.FindChild("name").GetComponent<UILabel>();

			//아이템 정보 나열
			MemEnchantItemTex	= Memobj.transform.FindChild("Info/tex_Item").GetComponent<UITexture>();
			MemItemGrade		= Memobj.transform.FindChild("Info/Grade/Label").GetComponent<UILabel>();
			MemItemEnchantvalue	= Memobj.transform.FindChild("Info/enchant").GetComponent<UILabel>();
			MemItemGradeImg		= Memobj.transform.FindChild("Info/Grade").GetComponent<UIImagesIcon>();
			MemInfoBg			= Memobj.transform.FindChild("Info/Background").GetComponent<UISprite>();
			//재료석 버튼
			MemBuildupStoneBtn	= Memobj.transform.FindChild("bulidupstone").GetComponent<UIButton>();
			MemBuildupStoneBtn.transform.FindChild("stone_text").GetComponent<UILabel>().text	= COtherGameTextXml.GetInstance.GetGameTextData(1920);

			//재료석 체크
			MemBuildupStoneCheck = Memobj.transform.FindChild("bulidupstone/check").GetComponent<UISprite>();
			
			//재료석 수치
			MemBuildupStonevalue = Memobj.transform.FindChild("bulidupstone/count_box/count_text").GetComponent<UILabel>();

			//경고글
			MemEnchantFailText			= Memobj.transform.FindChild("FailText").GetComponent<UILabel>();
			MemEnchantFailText.text		= COtherGameTextXml.GetInstance.GetGameTextData(1903);

			MemEnchantSucssecText		= Memobj.transform.FindChild("SuccessText").GetComponent<UILabel>();
			MemEnchantSucssecText.text	= COtherGameTextXml.GetInstance.GetGameTextData(1922);


			MemRedBox = Memobj.transform.FindChild("Info/Redbox").GetComponent<UISprite>();

			MemEnchantRing = Memobj.transform.FindChild("PopUpBg/EchantRing").GetComponent<UISprite>();

			MemEnchantCost	= Memobj.transform.FindChild("buildupBtn/cost_text").GetComponent<UILabel>();
			MemFixCost = Memobj.transform.FindChild("RepairBtn/cost_text").GetComponent<UILabel>();

			// These effect objects are found under a scene-wide path, not under the popup, so they
			// are shared and are switched on and off directly.
			MemSuccessEfc     = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-enchant-sucess01").gameObject;
			MemSuccessEfcText = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-sucesstext01").gameObject;
			MemFailFtc        = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-enchant-fail01").gameObject;
			MemGoldOutEffect  = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinout01").gameObject;

			// Sets a fixed size and places the success text effect 150 units above the center.
			MemSuccessEfcText.transform.localScale		= new Vector3(300, 300, 300);
			MemSuccessEfcText.transform.localPosition	= new Vector3(0, 150f, 0);

			// onClick is assigned, not added to, so running Init a second time replaces these
			// handlers instead of stacking them.
			UIEventListener.Get(MemFixBtn.gameObject).onClick = FixBtnDelegate;
			UIEventListener.Get(MemBuildupBtn.gameObject).onClick = EnchantBtnDelegate;
			UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseDelegate;
			UIEventListener.Get(MemBuildupStoneBtn.gameObject).onClick = BulidupStoneDelegate;
		}
		#endregion
		/// <summary>
		/// Must come before Open. The `as` cast leaves MemBuildupItem null when the item data is
		/// not a CEquipItem, and SetItemData and SetGoldText read it without checking.
		/// </summary>
		public void SetData(COwnItem item)
		{
			// Keeps the owned item. Every later display, cost and request reads this field.
			MemEnchantItem = item;
			MemBuildupItem = COtherXMLParser.GetInstance.GetItemData(MemEnchantItem.MemBaseItem.MemItemCode) as CEquipItem;
		}

		#region OPEN
		//여는 함수
		public void Open()
		{
			// Registers Close with the GUI manager under this object's name. Close removes it
			// again through RemoveSoloCloseDelegate.
			CNGUIMngr.GetInstance.ADDCloseDelegate(Memobj.name, Close);
			//팝업오픈시 배경클릭 막기
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);

			//보이게
			Memobj.gameObject.SetActive(true);

			// 경고글에 tween 이 있으면 사라지지 않아 이를 해결하기위해 여기에 정지함수를 넣어줌
			MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().StopAllCoroutines();

			//내구도가 5일 때 수리버튼을 어둡게 함
			if (5 == MemEnchantItem.MemDurability)
			{
				// Durability runs up to 5, and at 5 there is nothing to repair, so the repair
				// button is dimmed.
				MemFixBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
			}
			else
			{
				MemFixBtn.defaultColor = new Color(1.0f, 1.0f, 1.0f);
			}
			//강화도 수치
			MemDurability.text = MemEnchantItem.MemDurability.ToString() + " / 5";
			// Each point of durability is a fifth of the bar, so durability 3 gives a fill of 0.6.
			MemDurabilityBar.fillAmount = MemEnchantItem.MemDurability * 0.2f;

			//체크 막기
			MemBuildupStoneCheck.gameObject.SetActive(false);

			//재료석 수치
			MemEnchantStoneValue			= GetEnchantStoneCount();
			MemBuildupStonevalue.text		= MemEnchantStoneValue.ToString();

			//강화할 데이터 불러오기
			SetItemData();

			//수리비와 강화비
			SetGoldText();

			//원 클리어
			MemEnchantRing.fillAmount = 0;

			SetFixBtnColor();
			// The enhance button is tinted gray from level 10 on, matching the limit checked in
			// EnchantBtnDelegate.
			SetBuildupBtnColor(MemEnchantItem.MemEnchantSlot < 10);
			CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eItem_buildup_PopUp);
		}
		#endregion


		#region EventDelegate
		private void FixBtnDelegate(GameObject obj_, object data_)
		{
			// The cost is read back from the label that SetGoldText filled, with the money
			// formatting stripped. If the player cannot pay, a shop prompt opens and this popup
			// closes.
			if (ComputeMoney.GetInstance.RemoveSymbols(MemFixGold.text) > CPlayerManager.GetInstance.MyPlayerData.GetMoney())
			{
				CPopupManager.GetInstance.PopUpOpen(
					ePopupType.SMALL, 
					COtherGameTextXml.GetInstance.GetGameTextData(1662),
					COtherGameTextXml.GetInstance.GetGameTextData(690),
					COtherGameTextXml.GetInstance.GetGameTextData(1571),
					COtherGameTextXml.GetInstance.GetGameTextData(1549),
					ePopUpWhere.NONE,
					null,
					CGUIInventoryMngr.GetInstance.MoveShop
					);
				Close();
				return;
			}
			// At durability 5, SetGoldText wrote "0", so the money check above passes. This return
			// is what stops a repair request for an item at full durability.
			if (5 == MemEnchantItem.MemDurability)
				return;
			//서버에 데이터 보내기
			AsyncSocketSampleApp.FrmClient.GetInstance.OnRepairItem(MemEnchantItem.MemItemIndex);

			//골드 소비 파티클
			//이펙트 위치 수정.
			MemGoldOutEffect.transform.localPosition = 
				new Vector3(MemFixBtn.gameObject.transform.localPosition.x - 83,
							MemFixBtn.gameObject.transform.localPosition.y,
							MemFixBtn.gameObject.transform.localPosition.z);
			MemGoldOutEffect.SetActive(true);

			MemFixCost.gameObject.SetActive(true);
			// These callbacks chain the cost label's animation: the alpha tween ending starts the
			// fade-out in NextFixcostAlpah, and the position tween ending hides and resets the
			// label in NextFixcostPos.
			EventDelegate.Add(MemFixCost.GetComponent<TweenAlpha>().onFinished, NextFixcostAlpah);
			EventDelegate.Add(MemFixCost.GetComponent<TweenPosition>().onFinished, NextFixcostPos);
			MemFixCost.GetComponent<TweenAlpha>().PlayForward();
			MemFixCost.GetComponent<TweenPosition>().PlayForward();


			//버튼 비활성화
			MemBuildupBtn.isEnabled = false;
			MemFixBtn.isEnabled = false;
			MemCloseBtn.isEnabled = false;
			MemBuildupStoneBtn.isEnabled = false;

		}
		/// <summary>
		/// Set on each enhance click and cleared on the first DurabilityBarMove step of a bar
		/// slide.
		/// </summary>
		private bool MemOnemoreSound = false;                                                      //사운드 한번더 나게
		private void EnchantBtnDelegate(GameObject obj_, object data_)
		{
			MemOnemoreSound = true;
			// Checks run in a fixed order: gold, then level below 10, then durability above 0.
			// Each failed check returns before any request is sent. When gold is short, this popup
			// stays open, and the MoveShop callback closes it only if the prompt is confirmed.
			if (ComputeMoney.GetInstance.RemoveSymbols(MemEnchantGold.text) 
				> CPlayerManager.GetInstance.MyPlayerData.GetMoney())
			{
				//골드 부채직하면 골드샵으로 이동
				CPopupManager.GetInstance.PopUpOpen(
					ePopupType.SMALL,
					COtherGameTextXml.GetInstance.GetGameTextData(1662), 
					COtherGameTextXml.GetInstance.GetGameTextData(690),
					COtherGameTextXml.GetInstance.GetGameTextData(1571),
					COtherGameTextXml.GetInstance.GetGameTextData(1549),
					ePopUpWhere.NONE,
					null,
					MoveShop
				);
				return;
			}

			if (MemEnchantItem.MemEnchantSlot >= 10)
			{
				// At level 10 or higher, only a chat notice appears and nothing is sent.
				CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1121));
				return;
			}

			if ( MemEnchantItem.MemDurability == 0 ) 
			{
				// Zero durability blocks enhancing and shows an OK-only popup, so the player has
				// to repair first.
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
									COtherGameTextXml.GetInstance.GetGameTextData(1662),
									COtherGameTextXml.GetInstance.GetGameTextData(695),
									COtherGameTextXml.GetInstance.GetGameTextData(1630),
									COtherGameTextXml.GetInstance.GetGameTextData(1640));
				return;
			}

			// The mode comes from the stone checkbox. The last argument is 1 when the fail counter
			// for that mode is non-zero: with stones checked and a stone fail count of 2, it sends
			// ITEM_STONE with 1.
			if( MemUseStone)
			{
				if (CGUIInventoryMngr.GetInstance.GetStonefailCount() != 0)
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSmeltItem(
						(int)CGUIInventoryMngr.eItemSmelting.ITEM_STONE,
						MemEnchantItem.MemItemIndex,
						CGUIInventoryMngr.GetInstance.GetItemfailCount(),
						CGUIInventoryMngr.GetInstance.GetStonefailCount(),
						1);
				}
				else
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSmeltItem(
						(int)CGUIInventoryMngr.eItemSmelting.ITEM_STONE,
						MemEnchantItem.MemItemIndex,
						CGUIInventoryMngr.GetInstance.GetItemfailCount(),
						CGUIInventoryMngr.GetInstance.GetStonefailCount(),
						0);
				}
			}
			else
			{
				if (CGUIInventoryMngr.GetInstance.GetItemfailCount() != 0)
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSmeltItem(
						(int)CGUIInventoryMngr.eItemSmelting.ITEM,
						MemEnchantItem.MemItemIndex,
						CGUIInventoryMngr.GetInstance.GetItemfailCount(),
						CGUIInventoryMngr.GetInstance.GetStonefailCount(),
						1);
				}
				else
				{
					AsyncSocketSampleApp.FrmClient.GetInstance.OnSmeltItem(
						(int)CGUIInventoryMngr.eItemSmelting.ITEM,
						MemEnchantItem.MemItemIndex,
						CGUIInventoryMngr.GetInstance.GetItemfailCount(),
						CGUIInventoryMngr.GetInstance.GetStonefailCount(),
						0);
				}
			}

			//골드 소비 파티클
			//이펙트 위치 수정.
			MemGoldOutEffect.transform.localPosition = new Vector3(70f, -235f, 0);
			MemGoldOutEffect.SetActive(true);

			MemEnchantCost.gameObject.SetActive(true);
			// Same two-tween chain as repair, through NextEnchantcostAlpha and NextEnchantcostPos.
			EventDelegate.Add(MemEnchantCost.GetComponent<TweenAlpha>().onFinished, NextEnchantcostAlpha);
			EventDelegate.Add(MemEnchantCost.GetComponent<TweenPosition>().onFinished, NextEnchantcostPos);
			MemEnchantCost.GetComponent<TweenAlpha>().PlayForward();
			MemEnchantCost.GetComponent<TweenPosition>().PlayForward();

			//버튼 비활성화
			MemFixBtn.isEnabled = false;
			MemBuildupBtn.isEnabled = false;
			MemCloseBtn.isEnabled = false;
			MemBuildupStoneBtn.isEnabled = false;
		}

		public void MoveShop(GameObject obj_, object data_)
		{
			// The order matters: the prompt closes, the shop is flagged, this popup closes, and
			// only then is the gold tab chosen and the shop opened. The dictionary indexer throws
			// if "Shop_NormalWin" is not registered.
			CPopupManager.GetInstance.PopupClose();
			ShopBtnCheck();
			Close();

			(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData
				= eShopTabState.GOLD;
			CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
		}

		//상점 서버로부터 카운트를 받아야하기때문에 boolean으로 관리한다.
		public void ShopBtnCheck()
		{
			// Unlike the indexer in MoveShop, this lookup is guarded, so a missing shop window is
			// simply skipped.
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
				(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemBtnFlag = true;
		}

		private void MoveETCShop(GameObject obj_, object data_)
		{
			// Same steps as MoveShop, but opens the ETC tab. It is used when the player has no
			// stones.
			CPopupManager.GetInstance.PopupClose();
			ShopBtnCheck();
			Close();

			(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData
				= eShopTabState.ETC;
			CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");

		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
		private void BulidupStoneDelegate(GameObject obj_, object data_)
		{
			// Unchecking always works. Checking is allowed only when the cached stone count is
			// above zero; otherwise the prompt offers the ETC shop.
			if (MemUseStone)
			{
				MemBuildupStoneCheck.gameObject.SetActive(false);
				MemUseStone = false;
			}
			else
			{
				if (MemEnchantStoneValue <= 0)
				{
					//강화석 골드샵으로 이동
					CPopupManager.GetInstance.PopUpOpen(
							ePopupType.SMALL,
							COtherGameTextXml.GetInstance.GetGameTextData(1662),
							COtherGameTextXml.GetInstance.GetGameTextData(685),
							COtherGameTextXml.GetInstance.GetGameTextData(1571),
							COtherGameTextXml.GetInstance.GetGameTextData(1549),
							ePopUpWhere.NONE,
							null,
							MoveETCShop
						);
					return;
				}
				MemBuildupStoneCheck.gameObject.SetActive(true);
				MemUseStone = true;
			}
		}

		#endregion



		#region Utility
		//강화팝업 수정함수
		public void SmeltPopupUpdate()
		{
			// Clears the flag that PlayEfc and PlayEfc2 set, then rebuilds every display from
			// MemEnchantItem. It runs from RepairItem and from the text phase of PlayEnchantEffet.
			CNGUIMngr.GetInstance.NotCoercively = false;
			//강화할 아이템 정보
			MemBuildupItem = COtherXMLParser.GetInstance.GetItemData(MemEnchantItem.MemBaseItem.MemItemCode) as CEquipItem;

			//강화수치
			MemItemEnchantvalue.text = "+" + MemEnchantItem.MemEnchantSlot;
			
			// If enhancing used up the last stone, the checkbox is cleared so the next request
			// falls back to the ITEM mode.
			MemEnchantStoneValue = GetEnchantStoneCount();
			if (MemEnchantStoneValue == 0)
			{
				MemBuildupStoneCheck.gameObject.SetActive(false);
				MemUseStone = false;
			}
			MemBuildupStonevalue.text = MemEnchantStoneValue.ToString();

			SetItemData();
			//강화도수치
			MemDurability.text = MemEnchantItem.MemDurability.ToString() + " / 5";
			//강화비 수정
			SetGoldText();
			// Starts a slide from the current fill to the new durability. With fill 0.6 and
			// durability 2, destvalue is 0.4 − 0.6 = −0.2, so the bar slides down.
			startbarvalue	= MemDurabilityBar.fillAmount;
			destvalue		= MemEnchantItem.MemDurability * 0.2f - MemDurabilityBar.fillAmount;
			MemBarUpDate	= true;

			//팝업오픈중이라면 백그라운드 info팝업도 수정
			UpdateItmeInfo();
			SetFixBtnColor();
			// At zero durability, both fail counters are reset, so later requests send 0 for the
			// fail-count flag.
			if (0 == MemEnchantItem.MemDurability)
			{
				CGUIInventoryMngr.GetInstance.SetItemfailCount(0);
				CGUIInventoryMngr.GetInstance.SetStonefailCount(0);
			}
		}
		//강화도 바를 조금씩 움직이는 함수 (강화 횟수 바뀌었을 때 처리 해줌)
		private float	startbarvalue	= 0;
		/// <summary>
		/// Signed change added to startbarvalue over the slide. It goes back to zero when the slide
		/// ends.
		/// </summary>
		private float	destvalue		= 0;
		/// <summary>
		/// Set by RepairItem so that the end of the bar slide re-enables the buttons that
		/// FixBtnDelegate disabled.
		/// </summary>
		private bool	notenchant		= false;                                                   //수리 후 버튼 다시 활성화
		/// <summary>
		/// Set to 1 when a bar slide ends and moved to 2 on the first step of the next slide.
		/// </summary>
		private byte	MemSoundTime	= 0;                                                       //사운드 상태

		/// <summary>
		/// Fill is start + dest × t / 0.3. With start 0.6 and dest −0.2, at t = 0.15 it is 0.5.
		/// Once t reaches 0.3 it snaps to the exact target and the slide stops.
		/// </summary>
		public void DurabilityBarMove()
		{
			if (MemBarUpDate)
			{
				if (MemOnemoreSound)
				{
					MemOnemoreSound = false;
				}
				if (MemSoundTime == 1)
				{
					MemSoundTime = 2;
				}
				MembarTime += Time.deltaTime;
				MemDurabilityBar.fillAmount = startbarvalue + destvalue * MembarTime / 0.3f;
				if (MembarTime >= 0.3f)
				{
					MembarTime = 0;
					// Snapping to the target removes the overshoot left by the last frame's
					// deltaTime.
					MemDurabilityBar.fillAmount = startbarvalue + destvalue;
					MemBarUpDate = false;
					startbarvalue = 0;
					MemSoundTime = 1;
					destvalue = 0;
					//원래대로 돌아갈 경우 내구도가 0이되어서 버튼을 못누르는 오류를 잡기위해 일단
					if (notenchant == true)
					{
						notenchant = false;
						MemFixBtn.isEnabled = true;
						MemBuildupBtn.isEnabled = true;
						MemCloseBtn.isEnabled = true;
						MemBuildupStoneBtn.isEnabled = true;
					}
				}
			}
		}
		//이펙트 재생 / 강화도포함
		private float MembarTime = 0;
		/// <summary>
		/// Success entry point. It replaces MemEnchantItem with the returned item, and the text
		/// phase later displays it through SmeltPopupUpdate. The total timer starts at one frame's
		/// deltaTime.
		/// </summary>
		public void PlayEfc(COwnItem item)
		{
			CNGUIMngr.GetInstance.NotCoercively = true;
			MemEfcType = true;
			MemDeltaTime		= Time.deltaTime;
			MemEffetPlay		= true;
			EffectState			= efcstate.strat;
			MemEnchantItem		= item;
			// Hides the success text effect if a previous run left it active, so it can be
			// switched on again in the text phase.
			if (MemSuccessEfcText.activeInHierarchy)
			{
				MemSuccessEfcText.SetActive(false);
			}
		}

		//이펙트 재생 / 강화도 교체
		public void PlayEfc2(COwnItem item)
		{
			// Failure entry point. It is the same as PlayEfc but with MemEfcType false, which
			// picks the fail effect, the fail text and the empty ring ending.
			CNGUIMngr.GetInstance.NotCoercively = true;
			MemEfcType			= false;
			MemDeltaTime		= Time.deltaTime;
			MemEffetPlay		= true;
			EffectState			= efcstate.strat;
			MemEnchantItem		= item;
		}

		//외부에 현재 데이터를 보내줄 수 있는 함수
		public COwnItem GetItem()
		{
			return MemEnchantItem;
		}

		//아이템 강화 실패시 내구도 차감
		public void RepairItem(COwnItem item)
		{
			// Takes the refreshed item and starts the bar slide through SmeltPopupUpdate.
			// notenchant is set afterward so the buttons come back only when that slide ends.
			MemEnchantItem		= item;
			//강화도
			SmeltPopupUpdate();
			notenchant = true;
		}
		//이펙트는 실행
		private int RingMoveCount = 0;                                                    //회전잠금중의 카운트
		/// <summary>
		/// Advances the enhance effect by one step per call. It plays the ring table one entry at a
		/// time, switches to the text phase once the table is done and 2.2 scaled seconds have
		/// passed, and in endset waits until 4 scaled seconds before restoring the buttons.
		/// </summary>
		public void PlayEnchantEffet()
		{
			if (EffectState == efcstate.strat)
			{
				//성공 이펙트
				if (MemEfcType)
				{
					// The effect object is only switched on if it is not already active, so later
					// calls leave it playing.
					if (!MemSuccessEfc.activeInHierarchy)
					{
						MemSuccessEfc.SetActive(true);						
					}
					


				}
				//실패 이펙트
				else
				{
					if (!MemFailFtc.activeInHierarchy)
					{
						MemFailFtc.SetActive(true);
					}
				}
				// 원 무브 관련
				if (RingMoveCount < _stRingMoveList.Length)
				{				
					_stEnchantRingData temp = _stRingMoveList[RingMoveCount];
					switch (temp.MemState)
					{
						case 0:		//무브
						{
							MemDeltaTime2 += Time.deltaTime;
							// For the first entry (0.36 s, change 0.817), 0.18 s in gives a fill
							// of 0 + 0.817 × 0.5 = 0.4085.
							MemEnchantRing.fillAmount = temp.MemStartValue + temp.MemChangeValue * MemDeltaTime2 / temp.MemTime;
							if (MemDeltaTime2 >= temp.MemTime)
							{
								// Snaps to the entry's end value and resets the segment timer, so
								// the overshoot is not carried into the next entry.
								MemDeltaTime2 = 0;
								MemEnchantRing.fillAmount = temp.MemStartValue + temp.MemChangeValue;
								RingMoveCount++;
							}
						}
							break;

						case 1:		//정지
						{
							MemDeltaTime2 += Time.deltaTime;
							if (MemDeltaTime2 >= temp.MemTime)
							{
								MemDeltaTime2 = 0;
								RingMoveCount++;
							}
						}
							break;

						case 2:		//타입
						{
							// Only this entry branches on the result: 0.870 goes to 1.0 on success
							// and to 0 on failure.
							float tempvalue = MemEfcType ? temp.MemChangeValue : temp.MemChangeValueTwo;
							MemDeltaTime2 += Time.deltaTime;
							MemEnchantRing.fillAmount = temp.MemStartValue + tempvalue * MemDeltaTime2 / temp.MemTime;
							if (MemDeltaTime2 >= temp.MemTime)
							{
								MemDeltaTime2 = 0;
								MemEnchantRing.fillAmount = temp.MemStartValue + tempvalue;
								RingMoveCount++;
							}

							//아이콘 효과
							else
							{
								if (MemEfcType)
								{
									// On success, during the final entry, the item icon widgets
									// are hidden once and the fade-in below is started.
									if (MemDeltaTime3 == 0)
									{
										MemInfoBg.alpha = 0;
										MemEnchantItemTex.alpha = 0;
										MemItemGradeImg.gameObject.GetComponent<UISprite>().alpha = 0;
										MemEnchantItemTex.alpha = 0;
										MemItemEnchantvalue.alpha = 0;
										MemIconEfc = true;
										MemDeltaTime3 = 0;
									}
								}
							}
						}
							break;
					}
				}
				//무브가 끝나면 텍스트 효과 실행
				else
				{
					// Resetting the index here lets the next effect start again at the first table
					// entry.
					EffectState		= efcstate.text;
					RingMoveCount	= 0;
				}
			}

			//강화 성공글
			if ((2.2f * Time.timeScale)	<= MemDeltaTime && EffectState == efcstate.text)
			{
				if (MemEfcType)	//강화 성공 이펙트
				{
					// The sound manager is looked up by name each time. If it is not found, only
					// the sound is skipped.
					GameObject soundmgr = GameObject.Find("SoundManager");
					if (null != soundmgr)
					{
						soundmgr.GetComponent<Soundmanager>().OneShotPlay("ETC_1103");
					}




				 
					// The active check keeps the text from restarting. Alpha chains AlphaStepOne,
					// then AlphaTwoStep, then EndStep; scale chains ScaleOneStep, then
					// ScaleTwoStep.
					if (!MemEnchantSucssecText.gameObject.activeInHierarchy && MemEfcType)
					{
						MemSuccessEfcText.SetActive(true);
							

						MemEnchantSucssecText.gameObject.SetActive(true);
						MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().PlayForward();
						MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().PlayForward();
						EventDelegate.Add(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished,AlphaStepOne);
						EventDelegate.Add(MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().onFinished,ScaleOneStep);
						// Clears the ring before the refresh, so the popup shows the new values
						// together with the text.
						MemEnchantRing.fillAmount = 0;
						SmeltPopupUpdate();

					}
				}
				else//강화실패 이펙트
				{
					GameObject soundmgr = GameObject.Find("SoundManager");
					if (null != soundmgr)
					{
						soundmgr.GetComponent<Soundmanager>().OneShotPlay("ETC_1104");
					}
					
					if (!MemEnchantFailText.gameObject.activeInHierarchy)
					{
						MemEnchantFailText.gameObject.SetActive(true);
						// from and to are set here because AlphaStepOne and AlphaTwoStep change
						// them on the same tween during the previous run.
						MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().from = 0f;
						MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().to = 1f;
						MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().PlayForward();
						MemEnchantFailText.gameObject.GetComponent<TweenPosition>().PlayForward();
						EventDelegate.Add(MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().onFinished,AlphaStepOne);
						// The failure chain ends through the position tween: PositonStep adds
						// EndStep.
						EventDelegate.Add(MemEnchantFailText.gameObject.GetComponent<TweenPosition>().onFinished, PositonStep);
						SmeltPopupUpdate();
					}

				}

				// endset is set as soon as this block runs, so the text phase happens only once
				// per effect.
				EffectState = efcstate.endset;
			}

			if (MemEfcType)
			{
				// Fades the icon widgets in as t / 0.2, so t = 0.1 gives alpha 0.5. At 0.2 or more
				// they snap to 1 and the fade stops.
				if (MemIconEfc)
				{
					MemDeltaTime3 += Time.deltaTime;

					MemInfoBg.alpha = 0 + 1f * MemDeltaTime3 / 0.2f;
					MemEnchantItemTex.alpha = 0 + 1f * MemDeltaTime3 / 0.2f;
					MemItemGradeImg.gameObject.GetComponent<UISprite>().alpha = 0 + 1f * MemDeltaTime3 / 0.2f;
					MemEnchantItemTex.alpha = 0 + 1f * MemDeltaTime3 / 0.2f;
					MemItemEnchantvalue.alpha = 0 + 1f * MemDeltaTime3 / 0.2f;

					if (0.2f <= MemDeltaTime3)
					{
						MemDeltaTime3 = 0;
						MemInfoBg.alpha = 1;
						MemEnchantItemTex.alpha = 1;
						MemItemGradeImg.gameObject.GetComponent<UISprite>().alpha = 1;
						MemEnchantItemTex.alpha = 1;
						MemItemEnchantvalue.alpha = 1;
						MemIconEfc = false;
					}
				}
			}

			// Ends the effect at 4 scaled seconds: both effect objects are switched off, and the
			// buttons are enabled again. The enhance button is enabled only below level 10.
			if ((4f * Time.timeScale) <= MemDeltaTime && EffectState == efcstate.endset)
			{

				MemDeltaTime = 0;
				MemDeltaTime2 = 0;
				MemEffetPlay = false;
				MemSuccessEfc.SetActive(false);
				MemFailFtc.SetActive(false);
				EffectState = efcstate.None;

				MemFixBtn.isEnabled = true;
				MemCloseBtn.isEnabled = true;
				MemBuildupStoneBtn.isEnabled = true;

				MemBuildupBtn.isEnabled = MemEnchantItem.MemEnchantSlot < 10 ? true : false;
				SetBuildupBtnColor(MemEnchantItem.MemEnchantSlot < 10 ? true : false);
			}

			// The coin particle is hidden after 0.5 scaled seconds. If no enhance effect is
			// running (state None), the playing flag is cleared as well.
			if ((0.5f * Time.timeScale) <= MemDeltaTime)
			{
				MemGoldOutEffect.SetActive(false);
				if (EffectState == efcstate.None)
				{
					MemEffetPlay = false;
				}
			}

			// The timer is increased last, so every threshold check on a call sees the value from
			// before this frame.
			MemDeltaTime += Time.deltaTime;
		}

		#region EFFECTSET

		#region Text
		/// <summary>
		/// Second alpha stage: holds the text fully visible for 0.763 s on success or 0.537 s on
		/// failure. The method swaps its own callback for AlphaTwoStep so it does not run again.
		/// </summary>
		private void AlphaStepOne()
		{
			if (MemEfcType)
			{
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().duration = 0.763f;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().from = 1;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().to = 1;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().PlayForward();

				EventDelegate.Remove(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaStepOne);
				EventDelegate.Add(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);

			}
			else
			{
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().duration = 0.537f;
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().from = 1;
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().to = 1;
				EventDelegate.Remove(MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaStepOne);
				EventDelegate.Add(MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
		}
		private void AlphaTwoStep()
		{
			// Third alpha stage: fades from 1 to 0 over 0.5 s. Only the success text chains
			// EndStep here; the failure text reaches EndStep through its position tween.
			if (MemEfcType)
			{
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().from = 1;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().to = 0;
				MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().PlayForward();
				EventDelegate.Remove(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
				EventDelegate.Add(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished, EndStep);
			}
			else
			{
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().from = 1;
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().to = 0;

				EventDelegate.Remove(MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().onFinished, AlphaTwoStep);
				MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
		}
		#endregion
		#region Scale
		private void ScaleOneStep()
		{
			// Scale pulse for the success text: 1 to 1.1 over 0.63 s, then ScaleTwoStep brings it
			// back to 1 over 0.07 s.
			if (MemEfcType)
			{

				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().ResetToBeginning();
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().duration = 0.63f;
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().from = new Vector3(1, 1, 0);
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 0);
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().PlayForward();
				EventDelegate.Remove(MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().onFinished, ScaleOneStep);
				EventDelegate.Add(MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().onFinished, ScaleTwoStep);
			}
		}

		private void ScaleTwoStep()
		{
			if (MemEfcType)
			{
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().ResetToBeginning();
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().duration = 0.07f;
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 0);
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().to = new Vector3(1, 1, 0);
				MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().PlayForward();
				EventDelegate.Remove(MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().onFinished, ScaleTwoStep);
			}
		}
		#endregion
		#region position

		private void PositonStep()
		{
			// Second stage of the failure text's movement: it slides from y 150 to 90 over 1 s,
			// then EndStep runs.
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().duration = 1f;
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().from = new Vector3(0, 150, 0);
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().to = new Vector3(0, 90, 0);
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().PlayForward();

			EventDelegate.Remove(MemEnchantFailText.gameObject.GetComponent<TweenPosition>().onFinished, PositonStep);
			EventDelegate.Add(MemEnchantFailText.gameObject.GetComponent<TweenPosition>().onFinished, EndStep);
			
		}
		#endregion
		#region end

		private void EndStep()
		{

			//임시 값 초기화
			MemEnchantFailText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().ResetToBeginning();

			MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().duration = 0.2f;
			MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().from = 0;
			MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().to = 1;
			MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().duration = 0.167f;
			MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().from = new Vector3(2, 2, 0);
			MemEnchantSucssecText.gameObject.GetComponent<TweenScale>().to = new Vector3(1, 1, 0);
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().duration = 0.5f;
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().from = new Vector3(0, 180, 0);
			MemEnchantFailText.gameObject.GetComponent<TweenPosition>().to = new Vector3(0, 150, 0);

			// Removes the EndStep callbacks so a later tween ending does not hide the texts early.
			EventDelegate.Remove(MemEnchantSucssecText.gameObject.GetComponent<TweenAlpha>().onFinished, EndStep);
			EventDelegate.Remove(MemEnchantFailText.gameObject.GetComponent<TweenPosition>().onFinished, EndStep);
			MemEnchantSucssecText.gameObject.SetActive(false);
			MemEnchantFailText.gameObject.SetActive(false);
		}
		#endregion
		#region Gold
		//수리비에 알파값을 적용
		private void NextEnchantcostAlpha()
		{
			// Runs when the first alpha stage of the enhance cost label ends. It fades the label
			// from 1 to 0 over 1 s and unhooks itself so the fade-out does not chain again.
			MemEnchantCost.GetComponent<TweenAlpha>().ResetToBeginning();
			MemEnchantCost.GetComponent<TweenAlpha>().duration = 1;
			MemEnchantCost.GetComponent<TweenAlpha>().from = 1;
			MemEnchantCost.GetComponent<TweenAlpha>().to = 0;
			EventDelegate.Remove(MemEnchantCost.GetComponent<TweenAlpha>().onFinished, NextEnchantcostAlpha);
			MemEnchantCost.GetComponent<TweenAlpha>().PlayForward();
		}

		private void NextFixcostAlpah()
		{
			// Repair-cost version of NextEnchantcostAlpha: it fades the label out over 1 s and
			// unhooks itself.
			MemFixCost.GetComponent<TweenAlpha>().ResetToBeginning();
			MemFixCost.GetComponent<TweenAlpha>().duration = 1;
			MemFixCost.GetComponent<TweenAlpha>().from = 1;
			MemFixCost.GetComponent<TweenAlpha>().to = 0;
			EventDelegate.Remove(MemFixCost.GetComponent<TweenAlpha>().onFinished, NextFixcostAlpah);
			MemFixCost.GetComponent<TweenAlpha>().PlayForward();
		}

		private void NextEnchantcostPos()
		{
			// Runs when the cost label's position tween ends. It restores the 0 to 1 alpha setup
			// for the next click and hides the label.
			MemEnchantCost.GetComponent<TweenAlpha>().ResetToBeginning();
			MemEnchantCost.GetComponent<TweenPosition>().ResetToBeginning();
			MemEnchantCost.GetComponent<TweenAlpha>().duration = 1;
			MemEnchantCost.GetComponent<TweenAlpha>().from = 0f;
			MemEnchantCost.GetComponent<TweenAlpha>().to = 1;
			EventDelegate.Remove(MemEnchantCost.GetComponent<TweenPosition>().onFinished, NextEnchantcostPos);
			MemEnchantCost.gameObject.SetActive(false);
		}

		private void NextFixcostPos()
		{
			// Repair-cost version of NextEnchantcostPos: it restores the alpha setup and hides the
			// label.
			MemFixCost.GetComponent<TweenAlpha>().ResetToBeginning();
			MemFixCost.GetComponent<TweenPosition>().ResetToBeginning();
			MemFixCost.GetComponent<TweenAlpha>().duration = 1;
			MemFixCost.GetComponent<TweenAlpha>().from = 0f;
			MemFixCost.GetComponent<TweenAlpha>().to = 1;
			EventDelegate.Remove(MemFixCost.GetComponent<TweenPosition>().onFinished, NextFixcostPos);
			MemFixCost.gameObject.SetActive(false);
		}
		#endregion
		#endregion


		//아이템 이름 세팅하는 함수
		private void SetItemName()
		{
			// Grades 0 to 3 each pick a color tag and a grade word. Any other grade leaves both
			// empty. Grade 2 at level 3 gives the rare tag, then the grade word in brackets, the
			// name and " +3".
			string classname = string.Empty;
			string classText = string.Empty;
			switch (MemEnchantItem.MemGrade)
			{
				case 0:					
					classname = MemNomarlColor;
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1726);
					break;
				case 1:
					classname = MemMagicColor;
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1709);
					break;
				case 2:
					classname = MemRareColor;
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1731);
					break;
				case 3:
					classname = MemLegendColor;
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1723);
					break;
			}
			if (MemEnchantItem.MemEnchantSlot == 0)
			{
				MemItemName.text = classname +
								   "[" + classText + "]" +
								   MemEnchantItem.MemBaseItem.MemItemName;
			}
			else
			{
				MemItemName.text = classname +
								   "[" + classText + "]" +
								   MemEnchantItem.MemBaseItem.MemItemName +
								   " +" + MemEnchantItem.MemEnchantSlot;
			}
		}

		//강화할 데이터 불러오는 함수
		private void SetItemData()
		{

			//아이템 텍스쳐
			MemEnchantItemTex.sellectTextureNum = MemEnchantItem.MemBaseItem.MemUINumber;
			// The grade word is set only for MAGIC, RARE and LEGEND. Any other grade leaves the
			// label empty.
			string classText = string.Empty;
			switch ((CBaseItem.eGrade)MemEnchantItem.MemGrade)
			{
				case CBaseItem.eGrade.MAGIC:
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1709);
					break;
				case CBaseItem.eGrade.RARE:
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1731);
					break;
				case CBaseItem.eGrade.LEGEND:
					classText = COtherGameTextXml.GetInstance.GetGameTextData(1723);
					break;
			}
			//아이템 등급 텍스쳐
			MemItemGrade.text = classText;
			// Grades below MAGIC have no grade icon. Otherwise the icon index is grade − MAGIC, so
			// MAGIC uses icon 0.
			if (MemEnchantItem.MemGrade < (int)CBaseItem.eGrade.MAGIC)
			{
				MemItemGradeImg.gameObject.SetActive(false);
			}
			else
			{
				MemItemGradeImg.gameObject.SetActive(true);
				MemItemGradeImg.sellectIconNum = MemEnchantItem.MemGrade - (int)CBaseItem.eGrade.MAGIC;
				ItemGradeFontColor temp = new ItemGradeFontColor();
				MemItemGrade.color = temp.GetItemGradeColor(MemEnchantItem.MemGrade);
				MemItemGrade.effectColor = temp.GetItemGradeOutLineColor(MemEnchantItem.MemGrade);
			}
			//강화수치 수치
			if (MemBuildupItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
			{
				// The current stat is base + per-level bonus × level. With attack 100, bonus 5 and
				// level 3, it shows 115 now and 120 after the next level.
				MemNowAtk.text = (MemBuildupItem.MemEquipStats.MemAttack
								 + MemBuildupItem.MemEquipStats.MemEnchantAttack * MemEnchantItem.MemEnchantSlot).ToString();

				MemNowAtkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1384);
				// At MaxLevel or above there is no next value to show, so the max-level text
				// replaces it.
				if (MemEnchantItem.MemEnchantSlot >= MaxLevel)
				{
					MemEnchantAtkText.text = " ";
					MemEnchantAtk.text = " ";
					MemMaxEnchantText.gameObject.SetActive(true);
				}
				else
				{
					MemEnchantAtkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1336);

					MemEnchantAtk.text =
						(MemBuildupItem.MemEquipStats.MemAttack + MemBuildupItem.MemEquipStats.MemEnchantAttack *
						(MemEnchantItem.MemEnchantSlot + 1)).ToString();
					MemMaxEnchantText.gameObject.SetActive(false);
				}
			}
			else if (MemBuildupItem.MemEquipType == CBaseItem.eEquipType.ARMOR)
			{
				// Armor uses the same formula with the defence stats. Any other equip type leaves
				// these labels as they were.
				MemNowAtk.text = (MemBuildupItem.MemEquipStats.MemDefence +
					MemBuildupItem.MemEquipStats.MemEnchanDefence * MemEnchantItem.MemEnchantSlot).ToString();
				MemNowAtkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1383);
				if (MemEnchantItem.MemEnchantSlot >= MaxLevel)
				{
					MemEnchantAtkText.text = " ";
					MemEnchantAtk.text = string.Empty;
					MemMaxEnchantText.gameObject.SetActive(true);
				}
				else
				{
					MemEnchantAtkText.text = COtherGameTextXml.GetInstance.GetGameTextData(1335);
					MemEnchantAtk.text =
						(MemBuildupItem.MemEquipStats.MemDefence + MemBuildupItem.MemEquipStats.MemEnchanDefence *
						(MemEnchantItem.MemEnchantSlot + 1)).ToString();
					MemMaxEnchantText.gameObject.SetActive(false);
				}
			}

			//강화수치
			if (MemEnchantItem.MemEnchantSlot > 0)
			{
				MemItemEnchantvalue.text = "+" + MemEnchantItem.MemEnchantSlot;
			}
			else
			{
				MemItemEnchantvalue.text = string.Empty;
			}


			// The red box appears when durability is zero or below.
			if (0 < MemEnchantItem.MemDurability)
			{
				MemRedBox.gameObject.SetActive(false);
			}
			else
			{
				MemRedBox.gameObject.SetActive(true);
			}

			//아이템 이름
			SetItemName();
		}

		//보유하고 있는 강화석 개수
		private int GetEnchantStoneCount()
		{
			// Adds up MemCount over every matching stack, so two stacks of 3 and 4 give 7. It
			// returns 0 when none match.
			int count = 0;

			foreach (var item in CInventoryManager.GetInstance.MemInven.MemInven.Values)
			{
				if (MemEnchantStoneCode == item.MemBaseItem.MemItemCode)
				{
					count += item.MemCount;
				}
			}

			return count;
		}

		//강화비 넣기 
		private void SetGoldText()
		{
			//내구도가 5일 때 수리버튼이 비활성화 되기 때문에 값이 필요없을 것이라 봄
			if (MemEnchantItem.MemDurability >= 5)
			{
				MemFixBtn.defaultColor = new Color(0.58f, 0.58f, 0.58f);
				MemFixGold.text = "0";
			}
			else
			{
				MemFixBtn.defaultColor = new Color(1f, 1f, 1f);
				// Repair cost is grade × (5 − durability)² × 200, so grade 2 at durability 3 costs
				// 2 × 4 × 200 = 1600. The formatted text is what FixBtnDelegate later parses back.
				MemFixGold.text = ComputeMoney.GetInstance.Getmoney((int)(MemBuildupItem.MemEquipStats.MemGrade
					* ((5 - MemEnchantItem.MemDurability) * (5 - MemEnchantItem.MemDurability)) * 200));
				MemFixCost.text = "-" + MemFixGold.text;
			}
            //빌드업 가격 변경
			if (20 > MemEnchantItem.MemEnchantSlot)
			{
                // Enhance cost is (level + 1) × 300 × grade, so level 3 at grade 2 costs 4 × 300 ×
                // 2 = 2400. The "-" copy feeds the cost label that floats up on click.
                MemEnchantGold.text = ComputeMoney.GetInstance.Getmoney((int)(((MemEnchantItem.MemEnchantSlot + 1) * 300) * MemBuildupItem.MemEquipStats.MemGrade));
				MemEnchantCost.text = "-" + MemEnchantGold.text;
			}
			else
				MemEnchantGold.text = "0";
		}
		#endregion
		
		#region close
		//초기화 함수
		public void FirstInit()
		{
			// Hides the popup and clears the same state as Close, but does not remove the close
			// delegate or give back background clicks.
			Memobj.gameObject.SetActive(false);
			MemNowAtk.text = string.Empty;
			MemEnchantAtk.text = string.Empty;
			MemEnchantGold.text = string.Empty;
			MemFixGold.text = string.Empty;
			MemUseStone = false;

			CGUIInventoryMngr.GetInstance.SetItemfailCount(0);
			CGUIInventoryMngr.GetInstance.SetStonefailCount(0);
		}
		//닫는 함수
		public void Close()
		{
			// Removes the delegate that Open registered, clears the labels and the stone choice,
			// and resets both fail counters so the next request starts from zero.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(Memobj.name);
			Memobj.gameObject.SetActive(false);
			MemNowAtk.text = string.Empty;
			MemEnchantAtk.text = string.Empty;
			MemEnchantGold.text = string.Empty;
			MemFixGold.text = string.Empty;
			MemUseStone = false;

			CGUIInventoryMngr.GetInstance.SetItemfailCount(0);
			CGUIInventoryMngr.GetInstance.SetStonefailCount(0);

			//팝업 닫을 때 배경 클릭 다시 가능
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
		}
		#endregion

		private void UpdateItmeInfo()
		{
			// The indexer throws if "InventoryWin" is not registered. Each info popup is refreshed
			// only when it is showing the same item index.
			CUI_SoldierInventory soldierInvenWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

			if (null != soldierInvenWin.MemItemEquipPopup.GetItemData() && MemEnchantItem.MemItemIndex == soldierInvenWin.MemItemEquipPopup.GetItemData().MemItemIndex)
			{
				soldierInvenWin.MemItemEquipPopup.SetData(MemEnchantItem, (int)CUI_ItemPopup.eITEMTYPE.EQUIPMENT);
			}
			if (null != soldierInvenWin.MemItemPopup.GetItemData() && MemEnchantItem.MemItemIndex == soldierInvenWin.MemItemPopup.GetItemData().MemItemIndex)
			{
				soldierInvenWin.MemItemPopup.SetData(MemEnchantItem, (int)CUI_ItemPopup.eITEMTYPE.ITEM);
			}
		}
		private void SetFixBtnColor()
		{
			// At durability 5, the four child widgets of the repair button get the gray tint;
			// otherwise they go back to white.
			if (MemEnchantItem.MemDurability == 5)
			{
				MemFixBtn.transform.FindChild("img").GetComponent<UISprite>().color = MemBlackBtnColor;
				MemFixBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = MemBlackBtnColor;
				MemFixBtn.transform.FindChild("moneytext").GetComponent<UILabel>().color = MemBlackBtnColor;
				MemFixBtn.transform.FindChild("text").GetComponent<UILabel>().color = MemBlackBtnColor;
			}
			else
			{
				MemFixBtn.transform.FindChild("img").GetComponent<UISprite>().color = Color.white;
				MemFixBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = Color.white;
				MemFixBtn.transform.FindChild("moneytext").GetComponent<UILabel>().color = Color.white;
				MemFixBtn.transform.FindChild("text").GetComponent<UILabel>().color = Color.white;
			}
		}

		private void SetBuildupBtnColor(bool isEnable_)
		{
			// Changes only the tint of the enhance button's children. Whether it can be clicked is
			// set separately through isEnabled.
			if (!isEnable_)
			{
				MemBuildupBtn.transform.FindChild("img").GetComponent<UISprite>().color = MemBlackBtnColor;
				MemBuildupBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = MemBlackBtnColor;
				MemBuildupBtn.transform.FindChild("moneytext").GetComponent<UILabel>().color = MemBlackBtnColor;
				MemBuildupBtn.transform.FindChild("text").GetComponent<UILabel>().color = MemBlackBtnColor;
			}
			else
			{
				MemBuildupBtn.transform.FindChild("img").GetComponent<UISprite>().color = Color.white;
				MemBuildupBtn.transform.FindChild("moneyS").GetComponent<UITexture>().color = Color.white;
				MemBuildupBtn.transform.FindChild("moneytext").GetComponent<UILabel>().color = Color.white;
				MemBuildupBtn.transform.FindChild("text").GetComponent<UILabel>().color = Color.white;
			}
		}
	}
}
