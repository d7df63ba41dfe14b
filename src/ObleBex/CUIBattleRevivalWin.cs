/*
 * Runs the revival prompt window: it binds its labels and buttons by child name, shows the revival
 * cost and a five-step countdown, and fires the cancel handler when the countdown runs out.
 * InitData must come first: it calls Init to find the widgets, stores and attaches the revival and
 * give-up handlers, then calls Close to hide the countdown. Open picks cash or honour pricing and
 * swaps the revival click for a shortage notice when the player cannot pay, and Update ticks the
 * countdown only while the count label is active.
 */
using UnityEngine;
namespace ObleBex
{
	// ------------------------------------------------
	// Class : CUIBattleRevivalWin
	// ------------------------------------------------	
	public class CUIBattleRevivalWin : INGUIWin 
	{
		/// <summary>
		/// Update shows 4 down to 0 and fires cancel on the tick after 0, about six seconds after
		/// Open.
		/// </summary>
		const int TIME_COUNTDOWN = 5;// 자동 체크 카운트.
	
		// ----------------------------------------
		// 멤버 변수.
		// ----------------------------------------	
		private bool MemIsCheckRevival = false;		// 체크 여부.

		/// <summary>
		/// Kept so Open can restore the revival handler after an earlier Open replaced it with a
		/// shortage notice.
		/// </summary>
		private UIEventListener.VoidDelegate MemOkFunc = null;	// 부활 버튼 원래 이벤트.

		// ----------------------------------------
		// Resource 변수.
		// ----------------------------------------			
		
		private UILabel MemCountText = null;		// 남은 시간.
		
		private UILabel MemCashText = null;			// 캐쉬.
		
		private UILabel MemRevivalText = null;		// 부활 버튼 그라운드 Text.
		
		private GameObject MemRevivalBtn = null;	// 부활 버튼.
		
		private GameObject MemCancleBtn = null;		// 취소 버튼.
		
		private UISprite MemRevivalBtnBG = null;	// 부활 버튼에 들어가잇는 스프라이트.

		private UITexture MemCashImage = null;		// 부활 버튼에 들어가잇는 코인 스프라이트.
		
		
		// ----------------------------------------
		// Class : Time
		// ----------------------------------------			
		private int MemTimeCount = 0;
		
		/// <summary>
		/// Real seconds since the last countdown tick.
		/// </summary>
		private float MemTime = 0;
		
		public CUIBattleRevivalWin()
		{
			MemCountText = null;
			MemCashText = null;
			MemRevivalBtn = null;
			MemCancleBtn = null;
			MemRevivalText = null;
			MemRevivalBtnBG = null;
			MemCashImage = null;
			// 부활 체크 아직 안했다는 것임.
			MemIsCheckRevival = false;
		}
		
		// ----------------------------------------
		// Method : BeforeLoading
		// ----------------------------------------
		public override bool	BeforeLoading() 
		{	
			if (false == base.BeforeLoading())
				return false;
			
			return true;
		}

		// ----------------------------------------
		// Method : Init
		// ----------------------------------------
		public override void Init() 
		{
			base.Init();
			
			// Widgets are bound by exact child name; other children are skipped, and a missing one
			// leaves its field null.
			for (int i = 0; i < MemWin.transform.childCount; ++i)
			{
				Transform obj = MemWin.transform.GetChild(i);

				switch (obj.name)
				{
				case "BackGround":
					{
						Transform label = obj.FindChild("Info_Text");
						label.GetComponent<UILabel>().text =  COtherGameTextXml.GetInstance.GetGameTextData(2036);
					}
					break;
					
				case "Count_Text":
					{
						MemCountText = obj.GetComponent<UILabel>();
						MemCountText.gameObject.SetActive(false);
					}
					break;
				
				case "Revival_Btn":
					{
						InitRevivalBtn(obj);
						
						Transform label = obj.FindChild("Label");
						label.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2037);
					}
					break;
					
				case "GiveUp_Btn":
					{
						MemCancleBtn = obj.gameObject;
						
						Transform label = obj.FindChild("Label");
						label.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2038);
					}
					break;
					
				default:			
					{}
					break;
				}
				
			}
			
			MemTime = 0;
			MemTimeCount = 0;
		
		}

		/// <summary>
		/// Binds the cost label, sprites and label inside the revival button, and keeps the button
		/// object for handler wiring.
		/// </summary>
		private void InitRevivalBtn(UnityEngine.Transform root_)
		{
			// 부활 버튼일 경우 ...................
			for (int i = 0; i < root_.transform.childCount; ++i)
			{
				Transform obj = root_.transform.GetChild(i);

				switch (obj.name)
				{
				case "Cash_Text":					// 캐쉬.
					{
						MemCashText = obj.GetComponent<UILabel>();
					}
					break;

				case "Background":					// 버튼 스프라이트.
					{
						MemRevivalBtnBG = obj.GetComponent<UISprite>();
					}
					break;

				case "Cash_BG":						// 버튼에 들어가는 코인 스프라이트.
					{
						MemCashImage = obj.GetComponent<UITexture>();
					}
					break;
				
				case "Label":						// 버튼의 그라운드 Label
					{
						MemRevivalText = obj.GetComponent<UILabel>();
					}
					break;
					
				default:			
					{}
					break;
				}
			}
			
			MemRevivalBtn = root_.gameObject;
			
		}
		
		// ----------------------------------------
		// Method : Destroy
		// ----------------------------------------
		public override void Destroy() 
		{	
			// Handlers are cleared before the fields are nulled, because UIEventListener.Get needs
			// the button objects.
			base.Destroy();
			UIEventListener.Get(MemRevivalBtn).onClick = null;
			UIEventListener.Get(MemCancleBtn).onClick = null;
			
			MemCountText = null;
			
			MemCashText = null;
			
			MemRevivalBtn = null;
			
			MemCancleBtn = null;
			
			MemRevivalText = null;
			
			MemRevivalBtnBG = null;
			
			MemCashImage = null;
		}
		
		// ----------------------------------------
		// Method : Open
		// ----------------------------------------
		public override void Open() 
		{		
			base.Open();
		
			MemTime = 0;
			
			MemTimeCount = TIME_COUNTDOWN;
			
			// Showing the count label is what lets Update run the countdown.
			MemCountText.gameObject.SetActive(true);
		
			IsCheckRevival = true;		// 체크 상태 true.

			// The stored handler is restored first so the checks below decide afresh whether to
			// swap it.
			UIEventListener.Get(MemRevivalBtn).onClick = MemOkFunc;

			int cost = 0;
			int sprite_num = 0;
			// Outside Tower of Ghosts revival costs 5 cash. Inside, it costs
			// REVIVAL_TOWEROFGHOST_DG honour. If the player is short, the revival click handler is
			// replaced by a shortage notice until the next Open puts InitData's ok handler back.
			if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
			{
				cost = 5;
				sprite_num = 338;// ui,cash
				
				if( CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() < cost )
				{
					UIEventListener.Get(MemRevivalBtn).onClick = CashShortageCash;
				}
			}
			else
			{
				cost = CTempDataGather.REVIVAL_TOWEROFGHOST_DG;
				sprite_num = 334;// ui,dg(명예)
				
				if( CPlayerManager.GetInstance.MyPlayerData.GetHonor() < cost )
				{
					UIEventListener.Get(MemRevivalBtn).onClick = CashShortageHonor;
				}
			}
			
			// The label shows the cost of whichever branch ran, e.g. 5 outside the tower.
			MemCashText.text = cost.ToString();
			MemCashImage.sellectTextureNum = sprite_num;
		}
		
		private void CashShortageCash( UnityEngine.GameObject obj_, object para_)
		{
			CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( 1106 ) );
		}

		private void CashShortageHonor( UnityEngine.GameObject obj_, object para_)
		{
			CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( 830 ) );
		}		

		// ----------------------------------------
		// Method : Close
		// ----------------------------------------
		public override void Close() 
		{		
			base.Close();
			
			MemTime = 0;
			
			MemTimeCount = 0;
			
			MemCashText.text = string.Empty;
			
			// Hiding the count label stops Update, which returns while the label is inactive.
			MemCountText.gameObject.SetActive(false);
		}

		// ----------------------------------------
		// Method : InitData
		// ----------------------------------------		
		public void InitData( UIEventListener.VoidDelegate okfuc_,
							UIEventListener.VoidDelegate canclefuc_)
		{
			// Init runs here, so the widgets are bound before the handlers are attached to them.
			Init();
			// 부활 / 취소 버튼 이벤트.
			MemOkFunc = okfuc_;
			UIEventListener.Get(MemRevivalBtn).onClick = okfuc_;
			UIEventListener.Get(MemCancleBtn).onClick = canclefuc_;

			// Leaves the window hidden and the countdown stopped until Open.
			Close();
		}
		
		// ----------------------------------------
		// Method : Update
		// ----------------------------------------	
		public override void Update() 
		{
			if ((null != MemCountText) &&
			    (false == MemCountText.gameObject.activeSelf))
			{
				return;
			}
			
			// With time stopped there is nothing to count, and the check also keeps the division
			// below from dividing by zero.
			if (UnityEngine.Time.timeScale <= 0.0f)
				return;
			
			// Dividing by timeScale turns scaled frame time back into real time; at timeScale 0.5
			// a scaled 0.008 counts as 0.016, so the countdown keeps wall-clock pace.
			MemTime += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;

			if (1.0f <= MemTime)
			{
				// Time beyond 1 second is dropped on each tick, so ticks can land slightly late.
				MemTime = 0;
				
				--MemTimeCount;
				
				// The count reaches -1 one tick after 0 was shown; it is clamped back and the
				// cancel handler from InitData is invoked directly with null arguments, so that
				// handler must be non-null.
				if (MemTimeCount < 0)
				{
					MemTimeCount = 0;
				
					MemCountText.gameObject.SetActive(false);
					
					UIEventListener.Get(MemCancleBtn).onClick(null, null);// 캔슬 값.
					
					return;
				}
				
				MemCountText.text = MemTimeCount.ToString();
			}
		}

		/// <summary>
		/// Set to true by Open; false from construction until then.
		/// </summary>
		public bool		IsCheckRevival
		{
			set
			{
				MemIsCheckRevival = value;
			}
			
			get
			{
				return MemIsCheckRevival;
			}	
		}
	}
}
