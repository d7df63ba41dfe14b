/*
 * Handles the server's replies for shop purchases, real-money cash purchases and card and item
 * crafting, and turns each one into local state changes and UI feedback. NetRecivePacket is the
 * single entry point: it switches on the packet id and unpacks the payload. For most packets it
 * first checks the per-packet timeout flag and then, on a failure result, shows an error popup and
 * returns early. On success it updates the player, card (SoldierBaseData) and inventory stores
 * held by other singletons and then tells the open window to refresh. Several private handlers in
 * this class have the (GameObject, object) popup callback shape and are passed to CPopupManager,
 * so they run later when the player presses a popup button.
 */
using UnityEngine;
using System.Collections.Generic;
using ServerNet.Protocol.Tcp;
using System;
using System.Text.RegularExpressions;
using ServerModule;
using AsyncSocketSampleApp;

namespace ObleBex
{
	/// <summary>
	/// Holds no per-instance state, so every call works only through the shared managers it reaches
	/// via their GetInstance singletons.
	/// </summary>
	public class CUI_ShopPacket
	{
		#region Singleton
		/// <summary>
		/// Lazily created shared instance, handed out by GetInstance.
		/// </summary>
		static CUI_ShopPacket Instance = null;
		/// <summary>
		/// The constructor is public, so other code can still create separate instances beside the
		/// shared one.
		/// </summary>
		public CUI_ShopPacket(){}
		public static CUI_ShopPacket GetInstance
		{
			get
			{
				// Creates the instance on first access, and every later access returns that same
				// object.
				if(Instance == null)
				{
					Instance = new CUI_ShopPacket();
				}
				
				return Instance;
			}
		}
		#endregion Singleton
		
		/// <summary>
		/// Closes the cash event window, but only when it is registered with the GUI manager and
		/// its window object exists and is active in the hierarchy, so calling it when the window
		/// is closed or was never loaded does nothing.
		/// </summary>
		private void CloseCashEvent()
		{
			// ContainsKey is checked first because the indexer below would throw for a window name
			// that was never registered.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("CashEventWin"))
			{
				if(CNGUIMngr.GetInstance.MemGUIList["CashEventWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["CashEventWin"].MemWin.activeInHierarchy == true)
				{
					CNGUIMngr.GetInstance.CloseGUI("CashEventWin");
				}
			}
		}
		
		//	종합세트 결제 화면 
		private void SuggestPopupTypeOne(GameObject Obj_, object data_)
		{
			// Any open generic popup is closed first so that it does not stay on top of the cash
			// event window opened below.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin"))
			{
				if(CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy == true)
				{
					CNGUIMngr.GetInstance.CloseGUI("PopupWin");
				}
			}
			
			// OpenGUI must run before the lookup on the next line, because that lookup and the
			// cast expect the "CashEventWin" entry to exist and to be a CUICashEventWin.
			CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
			(CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.FiveHundred);	
		}
		
		//	구매완료시 확인 눌렀을 때
		private void CashPopupOK(GameObject Obj_, object data_)
		{
			// Runs as the OK callback of the purchase-complete popups built in the
			// X2G_CASH_BUY_ACK case: it closes that popup if it is still active and then asks the
			// receipt manager to check for failed receipts.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin"))
			{
				if(CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy == true)
				{
					CNGUIMngr.GetInstance.CloseGUI("PopupWin");
				}
			}
			// Runs after the popup is closed, so any follow-up UI the receipt check opens is not
			// hidden behind the purchase popup.
			CReceiptManager.GetInstance.CheckFailReceipt();
		}
		
		//	마하트마 결제 페이지 
		private void SuggestPopupTypeTwo(GameObject Obj_, object data_)
		{
			// Same close-then-open sequence as SuggestPopupTypeOne; the only difference is the
			// MemPay value passed to SetType.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin"))
			{
				if(CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy == true)
				{
					CNGUIMngr.GetInstance.CloseGUI("PopupWin");
				}
			}
			
			CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
			(CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.OneTHOUSAND);	
		}	
		
		/// <summary>
		/// Returns true when the packet id is one of the cases below and false for any other id.
		/// X2G_CASH_BUY_ACK can also return false on a failed result when the receipt manager
		/// reports it is not in its delay time. Each case reads its own payload type through
		/// GetData, so the case label and the generic type argument have to match.
		/// </summary>
		public bool NetRecivePacket(CNewMassage message_)
		{
			// Each case block is self-contained and ends in its own return, so no case falls
			// through into the next.
			switch(message_.MemPacket)
			{
			// Result of buying an item from the shop: it may update the cash balance, gold or
			// inventory capacity, depending on the purchase type.
			case PACKET.X2G_IT_BUY_SHOP_ITEM_ACK:
			{
				X2G_IT_BUY_SHOP_ITEM_ACK receive = message_.GetData<X2G_IT_BUY_SHOP_ITEM_ACK>();
				// When the timeout check for this packet name reports that the wait has ended,
				// only the timeout popup is shown and the rest of the reply is ignored.
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_BUY_SHOP_ITEM_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
				
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("CashEventWin"))
				{
					// The cash event window is closed through its own Close method and not through
					// CloseGUI, and only when it is active.
					if(null != CNGUIMngr.GetInstance.MemGUIList["CashEventWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["CashEventWin"].MemWin.activeInHierarchy == true)
					{
						(CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).Close();
					}
				}
				
				//------------------------------------------------------------------------------------
				// 에러 처리
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result)
				{
					// The small-load counter is decremented first, and only then do the known
					// error codes close the loading indicator. The final else branch shows its
					// popup without calling CloseSmallLoad.
					CNGUIMngr.GetInstance.MemCheckSmallLoadWinCount--;
					
					if(RESULT_T.ERR_NEED_MONEY == receive.result)
					{
						// The need-money, need-honor-point and need-cash results show the same
						// popup layout, with the server error text looked up by result code.
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), 
						                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else if(RESULT_T.ERR_NEED_HONORPOINT == receive.result)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), 
						                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else if(RESULT_T.ERR_NEED_CASH == receive.result)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), 
						                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else if(RESULT_T.ERR_CASH_SHOP_NO_SHOPCODE == receive.result)
					{
						// A missing shop code and an item that cannot be found both end in the
						// same chat notice and not in a popup.
						CChatManager.GetInstance.AddNotice("Shop Code Error");
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else if(RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND == receive.result)
					{
						CChatManager.GetInstance.AddNotice("Shop Code Error");
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else if(RESULT_T.ERR_ITEM_BUY_NOT_EXPIRE_BONUSCARD == receive.result)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(218),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					else
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error",
							COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result),
							COtherGameTextXml.GetInstance.GetGameTextData(1630));
					}
					
					return true;
				}
				//------------------------------------------------------------------------------------
				
				int moneyUpCount 	= 0;
				// These counters hold how much a value went up, taken as the server value minus
				// the local value before it is overwritten. Only the two inventory counters are
				// checked after the switch.
				int invenUpCount 	= 0;
				int cardInvenUpCount= 0;
				
				// The server's numeric type field is reinterpreted as an eCashState, and that
				// value picks both the cash update here and the switch branch below.
				eCashState buyType = (eCashState)receive.type;
				// For every purchase type except CASH_CASH_BUY, receive.money is written into the
				// local cash balance. CASH_CASH_BUY leaves the cash balance unchanged.
				if(buyType != eCashState.CASH_CASH_BUY)
				{
					CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(receive.money);
				}
				
				// If there is no shop table entry or item entry for the shop code, the popup,
				// sound and consume steps are all skipped, but the state updates in the switch
				// below still run.
				CCashShopData cashShopData = COtherXMLParser.GetInstance.GetCashShopData(receive.shopcode);
				if(cashShopData != null)
				{
					CBaseItem cashItem = COtherXMLParser.GetInstance.GetItemData(cashShopData.MemItemCode);
					if(cashItem != null)
					{
						// A non-empty bonus text adds the bonus amount to the popup message; an
						// empty one shows only the item name.
						if(!cashShopData.MemBonusCount.Equals(string.Empty))
						{
							// Parses the amount out of bracketed bonus text. For example "[A]
							// 1,000 [B]" splits on ']' into "[A", " 1,000 [B" and "", then index 1
							// splits on '[' into " 1,000 " and "B". Stripping every non-digit
							// gives "1000", which is converted to the int 1000. The text must
							// contain a ']' and digits before the next '[', otherwise the indexing
							// or the conversion throws.
							string[] tempAll = cashShopData.MemBonusCount.Split(']');
							tempAll = tempAll[1].Split('[');
							// The \D pattern removes everything that is not a decimal digit, so
							// thousands separators and spaces are dropped before Convert.ToInt32.
							string tempString = Regex.Replace(tempAll[0], @"\D", string.Empty);
							
							CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0015");
							CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE, COtherGameTextXml.GetInstance.GetGameTextData(1519),
								cashItem.MemItemName+COtherGameTextXml.GetInstance.GetGameTextData(1380)+ComputeMoney.GetInstance.Getmoney(Convert.ToInt32(tempString)) + ")",
								COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty,
								ePopUpWhere.BUYCOMPLETE, cashItem);
						}
						else
						{
							CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0015");
							CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE, COtherGameTextXml.GetInstance.GetGameTextData(1519),
								cashItem.MemItemName, COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, 
								ePopUpWhere.BUYCOMPLETE , cashItem);
						}
						// 숙주 영입 처리
						if(cashItem.MemItemCode == 10201)	// 아이드리스 숙주
						{
							// Four specific item codes are each routed to their own
							// CConSumeManager add method, with the shop entry's index and count.
							// Any other item code skips this step.
							CConSumeManager.GetInstance.ConSumeOneAdd(cashItem, cashShopData.MemIndex, cashShopData.MemCount);
						}
						if(cashItem.MemItemCode == 10202)	// 파빙 숙주
						{
							CConSumeManager.GetInstance.ConSumeTwoAdd(cashItem, cashShopData.MemIndex, cashShopData.MemCount);
						}
						if(cashItem.MemItemCode == 10203)	// 블리치 숙주
						{
							CConSumeManager.GetInstance.ConSumeThreeAdd(cashItem, cashShopData.MemIndex, cashShopData.MemCount);
						}
						if(cashItem.MemItemCode == 10204)
						{
							CConSumeManager.GetInstance.ConSumeFourAdd(cashItem, cashShopData.MemIndex, cashShopData.MemCount);
						}
					}
				}

				// Only money and the two inventory-capacity types change local values here. The
				// listed no-op types and any type that is not listed need nothing more than the
				// work done above.
				switch(buyType)
				{
				case eCashState.CASH_ITEM_BUY:
					break;
				case eCashState.CASH_MONEY_BUY:
					// The difference is taken before SetMoney overwrites the value. For example, a
					// local 1,000 and a server value of 1,500 give 500.
					moneyUpCount = receive.value - CPlayerManager.GetInstance.MyPlayerData.GetMoney();
					CPlayerManager.GetInstance.MyPlayerData.SetMoney(receive.value);
					break;
				case eCashState.CASH_CASH_BUY:
					break;
				case eCashState.CASH_ITEMINVEN_UPGRADE:
					// For example, a local item inventory size of 40 and a server value of 50 give
					// invenUpCount 10, which triggers the notice below.
					invenUpCount = receive.value - Global.GetInstance.Inventory;
					Global.GetInstance.Inventory = receive.value;
					break;
				case eCashState.CASH_CARD_BOOSTER:
					break;
				case eCashState.CASH_ITEM_BOOSTER:
					break;
				case eCashState.CASH_CARDINVEN_UPGRADE:
					cardInvenUpCount = receive.value - Global.GetInstance.CardInventory;
					Global.GetInstance.CardInventory = receive.value;
					break;
				case eCashState.CASH_SATIATION:
					break;
				case eCashState.CASH_DUNGEON_TICKET:
					break;
				case eCashState.CASH_30_BONUS_CARD_BUY:
					// The extra popup appears only for this purchase type together with this one
					// shop code. Other shop codes of the same type finish silently.
					if(receive.shopcode == 58) //SetCashCheckCount()에서 카운트 셋팅해주는 코드가 있다
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
							COtherGameTextXml.GetInstance.GetGameTextData(1733), 
							COtherGameTextXml.GetInstance.GetGameTextData(213), 
							COtherGameTextXml.GetInstance.GetGameTextData(1713), string.Empty, ePopUpWhere.NONE, null);
					}
					break;
				}

				// The expansion notices are shown only when the matching capacity actually grew. A
				// zero or negative difference shows nothing.
				if(invenUpCount > 0)
				{
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(500));
				}
				if(cardInvenUpCount > 0)
				{
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(503));
				}
				
				return true;
			}
			// Result of a real-money cash purchase: it syncs the cash balance, clears the stored
			// receipt and shows a purchase-complete popup whose OK button runs CashPopupOK.
			case PACKET.X2G_CASH_BUY_ACK:
			{			
				X2G_CASH_BUY_ACK receive = message_.GetData<X2G_CASH_BUY_ACK>();
				
				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CASH_BUY_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }
								
				// The cash event window is closed before the result is checked, so it is gone on
				// both the success path and the failure path.
				CloseCashEvent();
				//------------------------------------------------------------------------------------
				// 에러 처리
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result)
				{
					// A receipt error deletes the stored receipt and offers a button that runs
					// OpenSupport. Any other error keeps the receipt and offers a button that runs
					// RePurchase.
					switch(receive.result)
					{
					case RESULT_T.ERR_CASH_FAILE_RECEIPT_ERR:
						CReceiptManager.GetInstance.Delete();
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1618), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(693), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1594), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1612), 
						                                    ePopUpWhere.NONE, null,OpenSupport,null);
						break;
					default:
						// Outside the receipt manager's delay time the failure returns false right
						// away, so no popup is shown and the small loading window is not closed by
						// this handler.
						if(CReceiptManager.GetInstance.IsCashDaleyTime() == false)
						{
							return false;	
						}
						
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1618), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(732), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1650), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1612), 
						                                    ePopUpWhere.NONE, null,RePurchase,null);
						break;
					}
					CNGUIMngr.GetInstance.CloseSmallLoad();
					
					return true;
				}
				
				// Stays 0 on every platform except Android, which then always lands in the default
				// branch of the storeType switch further down.
				long storeType = 0;
				
				if(Application.platform == RuntimePlatform.Android)
				{
					// The shop code is turned into a store-relative number by subtracting an
					// offset from CPlayerManager, chosen by the code range: 50–55, 43–48, or
					// anything else. For example, shop code 52 with an offset of 47 would give 5.
					if(receive.shopcode >= 50 && receive.shopcode <= 55)			// 3차 캐쉬 구매
					{
						storeType = receive.shopcode - CPlayerManager.GetInstance.CashCalcueThree;
					}
					else if(receive.shopcode >= 43 && receive.shopcode <= 48)	// 2차 캐쉬 구매
					{
						storeType = receive.shopcode - CPlayerManager.GetInstance.CashCalcueTwo;
					}
					else
					{
						storeType = receive.shopcode - CPlayerManager.GetInstance.CashCalcueOne;
					}
				}

				// The server's cash value replaces the local balance, and the receipt is deleted
				// right after because the server has confirmed this purchase.
				CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(receive.cash);
				CReceiptManager.GetInstance.Delete();
				
				// The braces that follow only group the popup, sound and shop refresh steps; they
				// do not add a condition.
				CNGUIMngr.GetInstance.CloseSmallLoad();
				{
					// Three shop codes use event-set titles from the cash shop event table. Every
					// other code is looked up as a normal cash shop item.
					switch(receive.shopcode)
					{
					// Uses event entry 2 and the NONE popup location, while the two cases below
					// use event entry 4 and the BUYCOMPLETE location.
					case	49:	//	종합세트
						{
							CCashEventData data = COtherXMLParser.GetInstance.GetCashShopEventData(2);
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1519),
								"[D7FFCC]\""+ data.MemTitleText+COtherGameTextXml.GetInstance.GetGameTextData(825),
								COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null,CashPopupOK,null);
						}
						break;
						
					case	56:	//	마하트마
						{
							CCashEventData data = COtherXMLParser.GetInstance.GetCashShopEventData(4);
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1519),
								"[D7FFCC]\""+ data.MemTitleText+COtherGameTextXml.GetInstance.GetGameTextData(825),
								COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, null,CashPopupOK,null);
						}
						break;
						
					case	57:	// 	2차 마하트마
						{
							CCashEventData data = COtherXMLParser.GetInstance.GetCashShopEventData(4);
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1519),
								"[D7FFCC]\""+ data.MemTitleText+COtherGameTextXml.GetInstance.GetGameTextData(825),
								COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, null,CashPopupOK,null);
						}
						break;
						
					default:
					{
						// Assumes the shop code exists in the cash shop table and its item exists
						// in the item table. Unlike the shop-item case, neither lookup is checked
						// for null here.
						CCashShopData data = COtherXMLParser.GetInstance.GetCashShopData((int)receive.shopcode);
						int ItemCode = data.MemItemCode;
						string tempString = COtherXMLParser.GetInstance.GetItemData(ItemCode).MemItemName	;
							int UIimageNum = COtherXMLParser.GetInstance.GetItemData(ItemCode).MemUINumber;

						string moneyString = string.Empty;
						// Builds the same bonus suffix as the shop-item case: the digits between
						// the first ']' and the next '[' become the bonus amount.
						if(!data.MemBonusCount.Equals(string.Empty))
						{
							string[] tempAll = data.MemBonusCount.Split(']');
							tempAll = tempAll[1].Split('[');
							string tempString2 = Regex.Replace(tempAll[0], @"\D", string.Empty);

							moneyString = COtherGameTextXml.GetInstance.GetGameTextData(1380)+ComputeMoney.GetInstance.Getmoney(Convert.ToInt32(tempString2)) + ")";
						}
							
							// All three branches open the same Texture popup, made of the item
							// name, bonus text and UI image number, with CashPopupOK as the
							// callback.
							switch(storeType)
							{
							case 5:
								CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture, COtherGameTextXml.GetInstance.GetGameTextData(1519),
									"[D7FFCC]\""+ tempString+moneyString+COtherGameTextXml.GetInstance.GetGameTextData(1056),
									COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, UIimageNum, CashPopupOK	, null);
								break;
							case 6:
								CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture, COtherGameTextXml.GetInstance.GetGameTextData(1519),
									"[D7FFCC]\""+ tempString+moneyString+COtherGameTextXml.GetInstance.GetGameTextData(1056),
									COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, UIimageNum, CashPopupOK	, null);
								break;
							default:
								CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture, COtherGameTextXml.GetInstance.GetGameTextData(1519),
									"[D7FFCC]\""+ tempString+moneyString+COtherGameTextXml.GetInstance.GetGameTextData(1056),
									COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, UIimageNum, CashPopupOK	, null);
								break;
							}
					}
						break;
					}
					
					// The purchase sound and the shop refresh run after every shop code, the event
					// sets included.
					CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0015");
					
					if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
					{
						// When the normal shop window is open, it is switched back to the
						// cash-charge tab with no event filter and its scroll list is rebuilt.
						if(null != CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy == true)
						{
							//갯수 초기화 해주어야한다 
							(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemShopState = eShopTabState.CASHCHARGE;
							(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemEventState = eCashEventType.NONE;
							(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).UpdateScroll();	
						}
					}
				}

				return true;
			}
			// Result of breaking a card's limit: it sets the new money, reloads the main card's
			// base data, removes the material card and refreshes the inventory window.
			case PACKET.X2G_WD_OVERLIMIT_CARD_ACK:
			{
				X2G_WD_OVERLIMIT_CARD_ACK receive = message_.GetData<X2G_WD_OVERLIMIT_CARD_ACK>();
				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_OVERLIMIT_CARD_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
								
				// The loading indicator is closed before the result is checked, so both the
				// success and failure paths leave it closed.
				CNGUIMngr.GetInstance.CloseSmallLoad();
				if(RESULT_T.RESULT_SUCCESS != receive.result_)
				{
					switch(receive.result_)
					{
					case RESULT_T.ERR_NOT_FOUND_MERCENARYPK:				
						CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(790), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty,  ePopUpWhere.NONE, (int)0, null);
						break;
						
					case RESULT_T.ERR_NEED_MONEY:
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(690), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1549), 
						                                    ePopUpWhere.NONE, null, CGUIInventoryMngr.GetInstance.MoveShop,null);
						break;
						
					case RESULT_T.ERR_ITEM_FAIL_CREATE:
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(756), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						break;
						
					default:	
						
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713),
						                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result_),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						break;
					}
					// After any of the error popups, FrontBoxDelete is called before returning.
					CNGUIMngr.GetInstance.FrontBoxDelete();
					return true;
				}
				
				// The server's character money replaces the local value before the card stores are
				// touched.
				CPlayerManager.GetInstance.MyPlayerData.SetMoney(receive.charmoney);
				
				CSoldierDataBase loaded = new CSoldierDataBase();
				// If the main card is not in the local store, a fresh CSoldierDataBase is used
				// instead. Its code_ then keeps the default value, which is what gets passed to
				// the mercenary lookup below.
				if(SoldierBaseData.GetInstance.MemMercenaryData.ContainsKey(receive.maincardpk))
				{
					loaded = SoldierBaseData.GetInstance.LoadCardData(receive.maincardpk);			// 변경이 된 데이타
				}
				// The base data is looked up again from the card's code so the object LoadCardData
				// returned carries the mercenary definition.
				loaded.mercenaryBase_ = COtherXMLParser.GetInstance.GetMercenaryData(loaded.code_);
				
				// 삭제
				SoldierBaseData.GetInstance.Delete(receive.partcardpk);
			
				// Only a registered inventory window is told to play the limit-break result. If it
				// is not registered, the store updates above still stand.
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin"))
				{
					CUI_SoldierInventory invenMain = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
					invenMain.SoldierBreakLimite();
				}
			}
				return true;
			// Result of combining cards: it removes every material card, adds the output cards and
			// starts the mix effect on the inventory window.
			case PACKET.X2G_CARD_COMBINATION_TRY_ACK:
			{
				// The new object created here is replaced right away by the GetData result on the
				// next line.
				X2G_CARD_COMBINATION_TRY_ACK	receive = new X2G_CARD_COMBINATION_TRY_ACK();
				receive = message_.GetData<X2G_CARD_COMBINATION_TRY_ACK>();

				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CARD_COMBINATION_TRY_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
				
				// Closed before the result check, so each error path below only has to show its
				// popup and call FrontBoxDelete.
				CNGUIMngr.GetInstance.CloseSmallLoad();

				//------------------------------------------------------------------------------------
				// 용병 합성하기 에러
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result)
				{
					switch(receive.result)
					{
					case RESULT_T.ERR_NEED_MONEY:
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(690), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1549), 
						                                    ePopUpWhere.NONE, null, CGUIInventoryMngr.GetInstance.MoveShop,null);
						break;	
					case RESULT_T.ERR_DB_SP_CARD_COMBINATION :
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1096), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						break;
					case RESULT_T.ERR_ITEM_FAIL_CREATE :
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(775), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						break;
					//------------------------------------------------------------------------------------
					// CARD 광장 전대장 용병번호가 이상함
					//------------------------------------------------------------------------------------
					case RESULT_T.ERR_NOT_FOUND_MERCENARYPK :
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(790), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						break;
					default:	
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(790), 	//790번은 잠시 후 다시 시도해 주세요 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						
						break;
					}
					CNGUIMngr.GetInstance.FrontBoxDelete();
					return true;
				}
				//------------------------------------------------------------------------------------
				CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1124");

				// Money is updated before the card changes so the inventory window already shows
				// the new balance when the effect starts.
				CPlayerManager.GetInstance.MyPlayerData.SetMoney(receive.money);
				
				// 합성하고 사라지는 입자들
				List<CSoldierDataBase> suriList = new List<CSoldierDataBase>();
				// Each material card is loaded before it is deleted so it can be collected in
				// suriList. The list is cleared at the end and is not read in between.
				for(int i=0; i<receive.combinationcard.Count; i++)
				{
					_stCardCombinationDestroyData data = receive.combinationcard[i];
					CSoldierDataBase soldierData = SoldierBaseData.GetInstance.LoadCardData(data.pk_);
					suriList.Add(soldierData);

					// 삭제
					SoldierBaseData.GetInstance.Delete(soldierData.pk_);
				}
				
				// Outputcard
				CSoldierDataBase outputcardData = new CSoldierDataBase();				
				// Every output card is added to the store, but outputcardData keeps only the last
				// one. With several output cards, only the final card reaches the mix effect.
				for(int j=0; j<receive.outputcard.Count; j++)
				{
					_stMercenaryData data = receive.outputcard[j];
					SoldierBaseData.GetInstance.Add(data);
					outputcardData = SoldierBaseData.GetInstance.LoadCardData(data.pk_);
					outputcardData.mercenaryBase_ = COtherXMLParser.GetInstance.GetMercenaryData(data.code_);
				}

				(CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory).ActiveSoldierMixEffect(true, outputcardData);
				// 메모리 해제
				suriList.Clear();
				// The lookup of "InventoryWin" just before this line is not checked, so this case
				// expects the inventory window to be registered and of type CUI_SoldierInventory.
				return true;
			}
		
		// Result of feeding soulstones to a card for experience: it applies the server's new level
		// and exp and updates the soulstone stacks, whether they sit in the inventory or in
		// storage.
		case PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_ACK:
		{
			X2G_CARD_USE_SOULSTONE_EXP_UP_ACK receive =  new X2G_CARD_USE_SOULSTONE_EXP_UP_ACK();
			// The new object is overwritten by GetData, as in the other cases.
			receive = message_.GetData<X2G_CARD_USE_SOULSTONE_EXP_UP_ACK>();
			
			// 타임 아웃
			if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CARD_USE_SOULSTONE_EXP_UP_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }
			
			//------------------------------------------------------------------------------------
			//	ERROR 
			//------------------------------------------------------------------------------------
			if(RESULT_T.RESULT_SUCCESS != receive.result)
			{
				// Unknown failures show text 1269 with the numeric result code appended to it.
				// Every failure then releases the soul-injection UI state, provided the inventory
				// window exists.
				switch(receive.result)
				{
				case RESULT_T.ERR_NEED_MONEY :
					CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(690), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1549), 
					                                    ePopUpWhere.NONE, null, CGUIInventoryMngr.GetInstance.MoveShop,null);
					break;
				case RESULT_T.ERR_NOT_FOUND_MERCENARYPK:				
					CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(790), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE);
					break;
					
				default:
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1269)+receive.result, 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE);
					break;
				}
				// The "as" cast gives null when the registered window is not a
				// CUI_SoldierInventory, and the handler then stops quietly. The dictionary indexer
				// still expects the key to be registered.
				CUI_SoldierInventory soldier 	= CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				if(soldier == null) return true;
				
				soldier.ACKSoulInjectionRelese();
				return true;
			}
			//------------------------------------------------------------------------------------
			CSoldierDataBase soldierData 	= SoldierBaseData.GetInstance.LoadCardData(receive.pk_);
			// Only exp and level come from the reply. The _stMercenaryData built below copies
			// every other field from the locally stored card.
			int				 soldierExp 	= receive.exp_;
			Byte			 soldierLevel 	= receive.level_;
			
			// This copy is what gets handed to ACKSoulInjection. SoldierBaseData is not updated
			// here with the new exp or level.
			_stMercenaryData mercenary = new _stMercenaryData();
			mercenary.pk_ 					= soldierData.pk_;
			mercenary.code_ 				= soldierData.code_;
			mercenary.slot_ 				= soldierData.slot_;
			mercenary.enchant_ 				= soldierData.enchant_;
			mercenary.revivaltime 			= soldierData.revivaltime;
			mercenary.exp					= soldierExp;
			mercenary.level					= soldierLevel;
			mercenary.overbreak				= soldierData.overbreak;
			mercenary.enchantpoint			= soldierData.enchantpoint;
			
			_stItemData InvenSoulstoneData = new _stItemData();
			// Only the first entry of each list is used. An empty list leaves the default
			// _stItemData, whose index or data then goes to the inventory call if usedb_ picks
			// that source.
			if(0 < receive.max_data.Count)
			{
				InvenSoulstoneData = receive.max_data[0];
			}
			_stItemData StoreSoulstoneData = new _stItemData();
			if(0 < receive.sto_data.Count)
			{
				StoreSoulstoneData = receive.sto_data[0];
			}
			
			// usedb_ picks how the soulstones were consumed. 1 deletes the inventory stack, 2
			// rewrites it, 3 deletes the storage stack, 4 rewrites it, and 5 rewrites the
			// inventory stack and deletes the storage stack. Any other value changes nothing in
			// the inventory.
			switch(receive.usedb_)
			{
			case 1	:
				CInventoryManager.GetInstance.MemInven.DeleteItem(InvenSoulstoneData.itemindex_);
				break;
			case 2	:	
				CInventoryManager.GetInstance.MemInven.RenewalItem(InvenSoulstoneData, false );
				break;
			case 3	:	
				CInventoryManager.GetInstance.MemInven.DeleteItem(StoreSoulstoneData.itemindex_);
				break;
			case 4	:	
				CInventoryManager.GetInstance.MemInven.RenewalItem(StoreSoulstoneData, false);
				break;
			case 5	:	
				CInventoryManager.GetInstance.MemInven.RenewalItem(InvenSoulstoneData, false);
				CInventoryManager.GetInstance.MemInven.DeleteItem(StoreSoulstoneData.itemindex_);
				break;
				
			}

			// The UI gets the rebuilt mercenary data and the server's success flag; the inventory
			// changes above already ran whether the window exists or not.
			CUI_SoldierInventory soldiers 	= CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			if(soldiers == null) return true;
			soldiers.ACKSoulInjection(mercenary,  receive.success_);
		}
			return true;
		// Result of breaking down cards into an item: it deletes the destroyed cards, adds the
		// output item to the inventory and re-sorts the card list.
		case PACKET.X2G_CARD_DECOMPOSITION_TRY_ACK:
		{
			X2G_CARD_DECOMPOSITION_TRY_ACK receive = new X2G_CARD_DECOMPOSITION_TRY_ACK();
			receive = message_.GetData<X2G_CARD_DECOMPOSITION_TRY_ACK>();
			
			// 타임 아웃
			if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CARD_DECOMPOSITION_TRY_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
			
			//------------------------------------------------------------------------------------
			// 해체 에러
			//------------------------------------------------------------------------------------				
			if(RESULT_T.RESULT_SUCCESS != receive.result)
			{
				// Unknown failure codes show no popup, but the loading indicator is still closed
				// and the disassembly UI state is still released below.
				switch(receive.result)
				{
				case RESULT_T.ERR_CARD_NOT_FOUND:
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1128), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;	
					
				case RESULT_T.ERR_ITEM_DESTROY_ITEM_NOT_FOUND_OBJECT:
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1128), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;					
					
					//인벤이 꽉참
				case RESULT_T.ERR_FULL_INVENTORY:
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(774), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;
					
				case RESULT_T.ERR_NOT_FOUND_MERCENARYPK:
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(790), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;
					
				case RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND :
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(789), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;
					
				case RESULT_T.ERR_ITEM_FAIL_CREATE :
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, 
					                                    "Error", 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(820), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
					break;
					
				// Falls through to the shared cleanup after the switch with no message at all.
				default:	
					break;
				}
				CNGUIMngr.GetInstance.CloseSmallLoad();
				
				CUI_SoldierInventory soldier 	= CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				if(soldier == null) return true;
				soldier.ACKDiSsaembleRelese();
				return true;
			}

			//------------------------------------------------------------------------------------
			
			for(int i=0; i<receive.destroycardpk.Count; i++)
			{
				// Each destroyed card is loaded and then deleted by the pk of the loaded data.
				_stMercenaryPk data = receive.destroycardpk[i];
				CSoldierDataBase soldierData = SoldierBaseData.GetInstance.LoadCardData(data.pk_);
				
				// 삭제
				SoldierBaseData.GetInstance.Delete(soldierData.pk_);
			}
			
			// The output item is read only when at least one card was destroyed. With none
			// destroyed, the default _stItemData is looked up and added.
			_stItemData outputItem = new _stItemData();
			if(receive.destroycardpk.Count > 0)
			{
				outputItem = receive.outputitem[0];
			}
			
			// The item table entry is found from the output item's code, and the rest of the
			// item's fields are passed through to AddItem from the reply.
			CBaseItem CreateItemByIndex = COtherXMLParser.GetInstance.GetItemData((int)outputItem.itemcode_);
			CInventoryManager.GetInstance.MemInven.AddItem(CreateItemByIndex, outputItem.equippart_, 
			                                               outputItem.itemindex_, 
			                                               outputItem.itemcount_, 
			                                               outputItem.enchantslot_, 
			                                               outputItem.itemslot1, 
			                                               outputItem.itemslot2, 
			                                               outputItem.itemslot3, 
			                                               outputItem.itemslot4, 
			                                               outputItem.itemslot5, 
			                                               outputItem.itemslotvlue1, 
			                                               outputItem.itemslotvlue2, 
			                                               outputItem.itemslotvlue3, 
			                                               outputItem.itemslotvlue4, 
			                                               outputItem.itemslotvlue5, 
			                                               outputItem.durability, 
			                                               outputItem.grade, 
			                                               outputItem.pk_, true);
			
			// If the inventory window is not a CUI_SoldierInventory, this case closes the loading
			// indicator itself and returns. On the path below it does not call CloseSmallLoad
			// directly.
			CUI_SoldierInventory soldiers 	= CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
			if(soldiers == null)
			{
				CNGUIMngr.GetInstance.CloseSmallLoad();
				return true;
			}
			// The item code and the reply's item count tell the window what the disassembly
			// produced, and then the right-hand list is re-sorted and the group buttons reset.
			soldiers.ACKDissaemble(outputItem.itemcode_, receive.itemcount);
			
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightDefaultAll);
			CGUIInventoryMngr.GetInstance.SoldierGroupAllBtnSetting();
		}
			return true;
		// This reply needs no processing here beyond closing the loading indicator.
		case PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_ACK:
		{
			CNGUIMngr.GetInstance.CloseSmallLoad();
		}
			return true;
		// Applies a server-side money change and passes the resulting values to the window
		// registered as "CCheatKeyWin". This case has no timeout check.
		case PACKET.X2G_CT_MONEY_ACK:
			{
				X2G_CT_MONEY_ACK receive = message_.GetData<X2G_CT_MONEY_ACK>();
				
				CNGUIMngr.GetInstance.CloseSmallLoad();

				//------------------------------------------------------------------------------------
				// 에러 처리
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result_)
				{
					// Any failure shows the server's error text for the code and stops; the window
					// is not updated.
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", 
					                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result_),
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
					return true;
				}
				//------------------------------------------------------------------------------------
				
				(CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).ServerDataGroup1(receive.aftervalues);
				// The line before this expects "CCheatKeyWin" to be registered and of type
				// CGUICheatkey.
				return true;
			}
		// Grants cards from the server, adds each one to the card store and posts a chat notice
		// per card.
		case PACKET.X2G_CT_MERCENARY_ACK:
			{
				// The loading indicator is closed before the timeout check, and unlike most cases
				// the timeout popup does not end processing here.
				CNGUIMngr.GetInstance.CloseSmallLoad();
				X2G_CT_MERCENARY_ACK receive = message_.GetData<X2G_CT_MERCENARY_ACK>();
				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CT_MERCENARY_ACK"))
					FrmClient.GetInstance.OverTimePopUpOpen(); 
				
				//------------------------------------------------------------------------------------
				// 에러 처리
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result_)
				{	
					// Only two error codes post a chat notice. Any other failure returns with no
					// message.
					if(RESULT_T.ERR_CT_NOT_CODE == receive.result_)
					{
						CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1123));
					}
					if(RESULT_T.ERR_EMPTY_CARD_CUBBYHOLE_COUNT == receive.result_)
					{
						CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1126));
					}

					return true;
				}
				//------------------------------------------------------------------------------------
				bool sooldierhave = receive.data.Count > 0 ? true : false;
				(CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).ServerDataGroup3(sooldierhave, receive.level);
			
				// Each card is added before it is loaded back, because LoadCardData reads from the
				// same store, and its definition is then attached so its name can go into the
				// notice.
				for(int i=0; i<receive.data.Count; i++)
				{
					_stMercenaryData data = receive.data[i];
					SoldierBaseData.GetInstance.Add(data);
					CSoldierDataBase soldierData = SoldierBaseData.GetInstance.LoadCardData(data.pk_);
					soldierData.mercenaryBase_ = COtherXMLParser.GetInstance.GetMercenaryData(data.code_);
					CChatManager.GetInstance.AddNotice(soldierData.mercenaryBase_.MemName + COtherGameTextXml.GetInstance.GetGameTextData(1179));
				}

			}
			return true;
		// Grants items from the server, rewrites each inventory entry and posts a chat notice per
		// item.
		case PACKET.X2G_CT_ITEM_ACK:
			{
				CNGUIMngr.GetInstance.CloseSmallLoad();
				X2G_CT_ITEM_ACK receive = message_.GetData<X2G_CT_ITEM_ACK>();
				
				//------------------------------------------------------------------------------------
				// 에러 처리
				//------------------------------------------------------------------------------------				
				if(RESULT_T.RESULT_SUCCESS != receive.result_)
				{
					// This first if stands alone. The else below pairs only with the
					// empty-cubbyhole test, so any other code, ERR_CT_NOT_CODE included, also gets
					// the error popup.
					if(RESULT_T.ERR_CT_NOT_CODE == receive.result_)
					{
						CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1123));
					}
					if(RESULT_T.ERR_EMPTY_ITEM_CUBBYHOLE_COUNT == receive.result_)
					{
						CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1126));
					}
					else
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", 
						                                    COtherXMLParser.GetInstance.GetErrCodeExplain(receive.result_), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
					}				
					
					
					return true;
				}
			
				// RenewalItem is called with true for every item, and the item name for the notice
				// comes from the item table looked up by code.
				for(int i=0; i<receive.data.Count; i++)
				{
					_stItemData data = receive.data[i];
					CBaseItem CreateItemByIndex = COtherXMLParser.GetInstance.GetItemData((int)data.itemcode_);
					CInventoryManager.GetInstance.MemInven.RenewalItem(data, true);
					CChatManager.GetInstance.AddNotice(CreateItemByIndex.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1179));
				}
				
				(CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).ServerDataGroup4();
			}
			return true;
		
		// Stores the player's review value and closes out the review flow in the town frame.
		case PACKET.X2G_REVIEW_UPDATE_ACK:
			{
				X2G_REVIEW_UPDATE_ACK receive = message_.GetData<X2G_REVIEW_UPDATE_ACK>();
				
				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_REVIEW_UPDATE_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
				
				CNGUIMngr.GetInstance.CloseSmallLoad();
				// The current frame may not be the town, so frameTown can be null. Both paths
				// below check it before use.
				CFrameTown frameTown = CFrameManager.GetInstance.CurrentFrame as CFrameTown;
				
				// On failure only the review flow is ended; MemReview is left unchanged.
				if(RESULT_T.RESULT_SUCCESS != receive.result)
				{
					if(frameTown == null) return true;
					frameTown.SetEndReview(null,null);
					return true;
				}
				
				// The new review value is stored on every success, but the review is only treated
				// as finished, with the reward flag cleared, from 5 upward.
				CPlayerManager.GetInstance.MyPlayerData.MemReview = receive.review;
				if(receive.review >= 5)
				{
					if(frameTown == null)
					{
						CDebug.GetInstance.Yh("타운프레임과도 에러");
						return true;
					}
					CPlayerManager.GetInstance.MemReviewReward = false;
					frameTown.SetEndReview(null,null); // 12 12 중복 두번 도는걸 막아본다
				}
			
			}
			return true;
		// Result of enchanting a card with a material card: it updates money, copies the server's
		// card state into the local card, deletes the material and starts the success or failure
		// animation.
		case PACKET.X2G_CARD_ENCHANT_TRY_ACK:
			{
				 
				X2G_CARD_ENCHANT_TRY_ACK receive = message_.GetData<X2G_CARD_ENCHANT_TRY_ACK>();
				
				// 타임 아웃
				if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CARD_ENCHANT_TRY_ACK")){ FrmClient.GetInstance.OverTimePopUpOpen(); return true; }	
				// The loading indicator is closed before the result is checked, so it ends up
				// closed on every path that gets past the timeout check.
				CNGUIMngr.GetInstance.CloseSmallLoad();

				if(RESULT_T.RESULT_SUCCESS != receive.result)
				{

					// Each known error calls FrontBoxDelete after its popup. Unknown errors do
					// neither, and return with no message.
					switch(receive.result)
					{
					case RESULT_T.ERR_CARD_NOT_FOUND:
						CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(958), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						CNGUIMngr.GetInstance.FrontBoxDelete();
						break;
						
					case RESULT_T.ERR_CARD_ENCHANT_MAX_COUNT:
					case RESULT_T.ERR_ALEADY_SLOT:
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(957), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						CNGUIMngr.GetInstance.FrontBoxDelete();
						break;
						
					case RESULT_T.ERR_NEED_MONEY:
						CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(690), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1571), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1549), 
						                                    ePopUpWhere.NONE, null, CGUIInventoryMngr.GetInstance.MoveShop,null);
						CNGUIMngr.GetInstance.FrontBoxDelete();
						break;
						
					case RESULT_T.ERR_MASTER_CARD_ENCHANT_MAX_COUNT : //8397
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(776),
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						CNGUIMngr.GetInstance.FrontBoxDelete();
						break;
												
					//------------------------------------------------------------------------------------
					// CARD 광장 전대장 용병번호가 이상함
					//------------------------------------------------------------------------------------
					case RESULT_T.ERR_NOT_FOUND_MERCENARYPK :
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(790), 
						                                    COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
						CNGUIMngr.GetInstance.FrontBoxDelete();
						break;
						
					default:
						break;
					}
					
					return true;
				}				
						
				// Only the first entry of enchantmer is used, so a successful reply has to carry
				// at least one card there.
				CPlayerManager.GetInstance.MyPlayerData.SetMoney(receive.money);
						
				// The local card's enchant level from before this update. It is compared after the
				// copy below to tell success from failure.
				int charaterPrevEnchant = 0;
						
				CSoldierDataBase loaded = new CSoldierDataBase();
				// The new object is replaced by the stored card for the first enchanted pk.
				loaded	= SoldierBaseData.GetInstance.LoadCardData(receive.enchantmer[0].pk_);	// 변경이 된 데이타
						
				// The previous level comes from the inventory manager's currently loaded soldier,
				// read before loaded's fields are overwritten.
				charaterPrevEnchant	= CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().enchant_;

				// Every field shown is copied from the server data. exp is not among them, so the
				// loaded card keeps its local exp.
				loaded.pk_					= receive.enchantmer[0].pk_;
				loaded.code_				= receive.enchantmer[0].code_;
				loaded.slot_				= receive.enchantmer[0].slot_;
				loaded.enchant_				= receive.enchantmer[0].enchant_;
				loaded.revivaltime			= receive.enchantmer[0].revivaltime;
				loaded.level				= receive.enchantmer[0].level;
				loaded.overbreak			= receive.enchantmer[0].overbreak;
				loaded.enchantpoint			= receive.enchantmer[0].enchantpoint;
				
				// The enchant point is written back to the card store by pk, and the material card
				// is removed from the store.
				SoldierBaseData.GetInstance.CardEnchantPoint(loaded.pk_, loaded.enchantpoint);
				SoldierBaseData.GetInstance.Delete(receive.meterialmerpk);
						
				// An unchanged level counts as a failed attempt, and only a change starts the
				// success animation and grants the reward. For example, 3 before and 4 after takes
				// the success branch, while 3 and 3 takes the failure branch.
				if(loaded.enchant_ == charaterPrevEnchant)
				{
					CNGUIMngr.GetInstance.NotCoercively = false;
					CGUIInventoryMngr.GetInstance.SoldierEnchantStart(false);
				}
				else
				{
					// The inventory manager's loaded soldier is replaced with the updated data
					// only on success.
					CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(loaded);
					CGUIInventoryMngr.GetInstance.SoldierEnchantStart(true);

					SoldierBaseData.GetInstance.CardEnchantReward(loaded.pk_, loaded.enchant_);
				}
			}
			return true;
		

			
		// Result of combining items: it applies count changes, new items and deleted items, then
		// shows how much of the result the player received in the material popup.
		case PACKET.X2G_IT_ITEM_COMBINE_ACK:
		{
			// Like X2G_CT_MERCENARY_ACK, the timeout popup here does not stop the reply from being
			// applied.
			X2G_IT_ITEM_COMBINE_ACK receive = message_.GetData<X2G_IT_ITEM_COMBINE_ACK>();
			
			// 타임 아웃
			if(FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_ITEM_COMBINE_ACK"))
				FrmClient.GetInstance.OverTimePopUpOpen();

			// A full inventory gets its own text; every other failure shares one text. Both paths
			// close the loading indicator and the front box.
			if(RESULT_T.RESULT_SUCCESS != receive.result)
			{
			
				if(receive.result == RESULT_T.ERR_FULL_INVENTORY)
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1095), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
				}
				else
				{
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), 
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1565), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (int)0, null);
				}
				
				CNGUIMngr.GetInstance.CloseSmallLoad();
				CNGUIMngr.GetInstance.FrontBoxDelete();
				return true;
			}
			
			// gettingItemCount adds up the units gained over all three lists, and gettingItemData
			// ends as the last item that gained units.
			CNGUIMngr.GetInstance.CloseSmallLoad();
			int gettingItemCount = 0;
			COwnItem gettingItemData = null;

			// Entries whose index is not in the local inventory are skipped.
			for(int i = 0; i < receive.UpdateItem.Count; ++i)
			{
				_stItemData itemData = receive.UpdateItem[i];

				COwnItem targetItem = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(itemData.itemindex_);
				
				if(targetItem == null)
				{
					continue;
				}

				// Only increases count toward the amount received. For example, holding 3 with a
				// server count of 5 adds 2, while a drop from 5 to 3 adds nothing but is still
				// written back.
				int getCount = itemData.itemcount_ - targetItem.MemCount;
				if(0 < getCount)
				{
					gettingItemCount += getCount;
					gettingItemData = targetItem;
				}
				
				// The server count always replaces the local one, decreases included.
				targetItem.MemCount = itemData.itemcount_;
			}
			
			// A newly inserted stack counts in full, and after AddItem it is found again by index
			// so the popup can show it.
			for(int i = 0; i < receive.InsertItem.Count; ++i)
			{
				_stItemData itemData = receive.InsertItem[i];
				
				// An insert whose item code is missing from the item table is skipped and does not
				// count toward the total.
				CBaseItem CreateItemByIndex = COtherXMLParser.GetInstance.GetItemData((int)itemData.itemcode_);
				if(CreateItemByIndex == null)
				{
					continue;
				}
				CInventoryManager.GetInstance.MemInven.AddItem(CreateItemByIndex, itemData.equippart_, 
				                                               itemData.itemindex_, 
				                                               itemData.itemcount_, 
				                                               itemData.enchantslot_, 
				                                               itemData.itemslot1, 
				                                               itemData.itemslot2, 
				                                               itemData.itemslot3, 
				                                               itemData.itemslot4, 
				                                               itemData.itemslot5, 
				                                               itemData.itemslotvlue1, 
				                                               itemData.itemslotvlue2, 
				                                               itemData.itemslotvlue3, 
				                                               itemData.itemslotvlue4, 
				                                               itemData.itemslotvlue5, 
				                                               itemData.durability, 
				                                               itemData.grade, 
				                                               itemData.pk_, true);
				
				// Found again after AddItem so gettingItemData refers to the inventory's own
				// entry.
				gettingItemData = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(itemData.itemindex_);
				gettingItemCount +=  itemData.itemcount_;
			}
			
			// Deleted stacks go through DestroyItem with the player's ID and do not change the
			// gained count.
			for(int i = 0; i < receive.Deleteitem.Count; ++i)
			{
				_stItemData itemData = receive.Deleteitem[i];
				CInventoryManager.GetInstance.DestroyItem(CPlayerManager.GetInstance.MyPlayerData.MemID, itemData.itemindex_);
			}
			
			// The gained count and item are shown only when the item popup window is a
			// CUI_Inven_Popup. The sorts below run either way.
			CUI_Inven_Popup ItemMax = CNGUIMngr.GetInstance.MemGUIList["Item_PopUps"] as CUI_Inven_Popup;
			if(ItemMax != null)
			{
				CGUIInventoryMngr.GetInstance.SetTakeMaterialItemCount(gettingItemCount);
				ItemMax.GetMaterialPopup().SetUpDate(false);
				ItemMax.GetMaterialPopup().SetMixItem(gettingItemData);
			}

			// The item list is re-sorted and the right-hand scroll goes back to whatever sort was
			// last chosen.
			CGUIInventoryMngr.GetInstance.ResetSort_Item();
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(CGUIInventoryMngr.GetInstance.GetLastRightScrollSort());
			
			
		
		}
			return true;
			
		default:
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Runs as the button callback of the failed-purchase popup. It checks that a last order ID
	/// exists and, for the Google store state, that an item is stored for that order. Every path
	/// ends by closing the popup.
	/// </summary>
	void RePurchase(GameObject obj, object data_)
	{
		// A null order ID means there is no stored receipt to retry, so the popup is closed and
		// nothing else happens.
		string orderID = CReceiptManager.GetInstance.GetLastOrderID();
		if(orderID == null)
		{
			Debug.LogError("RePurchase : Null orderID");
			CPopupManager.GetInstance.PopupClose();
			return;
		}
		
		// Only the Google store state needs an item for the order. Every other store state goes
		// straight to closing the popup.
		switch(CUI_ConnectManager.Getinstance.MemStoreState)
		{
		case eStoreState.GOOGLE:
			{
				string item = CReceiptManager.GetInstance.GetItem(orderID);
				
				if(item == null)
				{
					Debug.LogError("GOOGLE RePurchase : Null item");
					CPopupManager.GetInstance.PopupClose();
					return;
				}
			}
			break;
		default:
			break;
		}
		
		// Reached after the checks pass; the popup is closed here as well.
		CPopupManager.GetInstance.PopupClose();
	}
	
	/// <summary>
	/// Runs as the button callback of the receipt-error popup. It opens a support page in the
	/// platform's browser and passes the player's nickname, a fixed version string, the device
	/// model and the operating system as query parameters.
	/// </summary>
	public void OpenSupport(GameObject obj, object data_)
	{
		// The values are joined into the query string as they are, using Unity's SystemInfo for
		// the device and OS fields.
		string s = "http://support.example/mobile/reception?type=1&gamecode=GAME_CODE_PLACEHOLDER&p1=" + CPlayerManager.GetInstance.MyPlayerData.MemNickName + "&p2=V0.1.4&p3=" + SystemInfo.deviceModel
													  + "&p4=" + SystemInfo.operatingSystem;
		// Application.OpenURL hands the address to the platform, and this method returns without
		// waiting for any result.
		Application.OpenURL(s);
	}	
}
}
