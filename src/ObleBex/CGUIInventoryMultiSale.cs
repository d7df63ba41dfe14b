/*
 * Drives a confirmation popup for selling several picked soldiers or items at once. Init caches
 * the popup's widgets and routes both buttons to Sell. SetData builds the sell request array and
 * the total price from the inventory manager's current picks. Sell then either sends the request
 * or first steps through one or two confirmation stages, chosen by MemWarring and MemWarring2.
 * Close and FirstInit hide the popup, clear those flags, restore the OK handler and, once isfirst
 * is set, refresh the inventory window; CloseEnd clears isfirst again.
 */
using UnityEngine;
using System.Collections.Generic;
using AsyncSocketSampleApp;

namespace ObleBex
{
	public class CGUIInventoryMultiSale
	{
		private GameObject MemObj;

		private UIButton MemSaleBtn;
		private UIButton MemCancleBtn;

		private UILabel MemName;
		private UILabel MemMoney;

		/// <summary>
		/// 0 means the picks are soldiers and 1 means items; SetData, SendPacket, Sell_Warring and
		/// the close paths branch on it, and any other value leaves MemSalelist and the labels as
		/// they were.
		/// </summary>
		private int MemType;

		/// <summary>
		/// Set true in SetData when a picked soldier's MemRank or an equip item's MemGrade is above
		/// 3; only Close and FirstInit set it back to false.
		/// </summary>
		private bool MemWarring;
		/// <summary>
		/// Set true in SetData when SoldierItemCheck returns true for a picked soldier; like
		/// MemWarring, only Close and FirstInit clear it.
		/// </summary>
		private bool MemWarring2;
		/// <summary>
		/// Holds one request entry per picked soldier or item, rebuilt by SetData and read by
		/// SendPacket; Close does not clear it, so a send made after Close still has the list.
		/// </summary>
		private _stSellItemReq[] MemSalelist;

		/// <summary>
		/// Stays false until the first Close or FirstInit call, which only sets it; later calls
		/// also refresh the inventory window. CloseEnd resets it.
		/// </summary>
		private bool isfirst;
		/// <summary>
		/// Set by SendPacket just before it calls Close, so Close can skip reloading the character
		/// model after a soldier sale; every Close and FirstInit resets it.
		/// </summary>
		private bool issend;
		
		private GameObject MemGoldInEffect;
		
		public CGUIInventoryMultiSale()
		{
			
		}

		public void Init(Transform obj_)
		{
			MemObj = obj_.gameObject;

			// Title
			obj_.FindChild("Title/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1926);

			// 판매 확인 버튼
			MemSaleBtn = obj_.FindChild("OkBtn").GetComponent<UIButton>();
			MemSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1915);
			// The cancel button shares this handler; Sell tells the two apart by GameObject name,
			// so the children must stay named OkBtn and CancleBtn.
			UIEventListener.Get(MemSaleBtn.gameObject).onClick = Sell;

			// 판매 취소 버튼
			MemCancleBtn = obj_.FindChild("CancleBtn").GetComponent<UIButton>();
			MemCancleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1901);
			UIEventListener.Get(MemCancleBtn.gameObject).onClick = Sell;

			// 다중 판매 목록
			MemName = obj_.FindChild("Name").GetComponent<UILabel>();
			MemMoney = obj_.FindChild("Money/text").GetComponent<UILabel>();


			// Looked up by absolute scene path, so this effect object must already exist when Init
			// runs.
			MemGoldInEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinin01").gameObject;
		}

		public void SetData(int type_)
		{
			// Registered under the popup's GameObject name; Close removes it by the same name.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name, Close);

			MemObj.SetActive(true);

			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);

			MemMoney.transform.parent.gameObject.SetActive(true);

			int intPrice = 0;

			MemType = type_;

			// The coin effect is switched off on every opening and switched on only when a sale is
			// sent.
			if(MemGoldInEffect.activeInHierarchy)
			{
				MemGoldInEffect.SetActive(false);
			}
			
			if(MemType == 0)
			{
				List<CSoldierDataBase> cSoldierDataBase = CGUIInventoryMngr.GetInstance.GetPick_Soldiers();
				
				MemSalelist = new _stSellItemReq[cSoldierDataBase.Count];
				
				for (int i = 0; i < cSoldierDataBase.Count; i++)
				{
					MemSalelist[i].itemindex = cSoldierDataBase[i].pk_;
					// Soldiers go out with categorize 2 and count 1; items use categorize 1 and
					// their own count.
					MemSalelist[i].categorize = 2;
					MemSalelist[i].count = 1;
					
					intPrice += cSoldierDataBase[i].mercenaryBase_.MemSaleProceeds;
					
					if (3 < (int)cSoldierDataBase[i].mercenaryBase_.MemRank)
					{
						MemWarring = true;
					}
					
					if (CGUIInventoryMngr.GetInstance.SoldierItemCheck(cSoldierDataBase[i]) == true)
					{
						MemWarring2 = true;
					}
				}
				
				MemMoney.text = ComputeMoney.GetInstance.Getmoney(intPrice);
				
				MemName.text = COtherGameTextXml.GetInstance.GetGameTextData(1006);
			}
			else if (MemType == 1)
			{
				List<COwnItem> cGetPick_Items = CGUIInventoryMngr.GetInstance.GetPick_Items();
				
				MemSalelist = new _stSellItemReq[cGetPick_Items.Count];

				for (int i = 0; i < cGetPick_Items.Count; i++)
				{
					MemSalelist[i].itemindex = cGetPick_Items[i].MemItemIndex;
					MemSalelist[i].categorize = 1;
					MemSalelist[i].count = cGetPick_Items[i].MemCount;
					
					// Item price is proceeds times count; for example, picks of 3 at 100 and 2 at
					// 50 give 300 + 100 = 400. Soldiers add their MemSaleProceeds once each.
					intPrice += cGetPick_Items[i].MemBaseItem.MemSaleProceeds * cGetPick_Items[i].MemCount;
					
					CEquipItem cEquipItem = cGetPick_Items[i].MemBaseItem as CEquipItem;
					
					if (cEquipItem != null)
					{
						if (3 < ((int)cEquipItem.MemEquipStats.MemGrade))
						{
							MemWarring = true;
						}
					}
				}
				
				MemMoney.text = ComputeMoney.GetInstance.Getmoney(intPrice);

				MemName.text = COtherGameTextXml.GetInstance.GetGameTextData(988);
			}
		}

		public void FirstInit()
		{
			// Putting Sell back undoes the swap that Sell_Warring makes, so the next opening
			// starts again at the first confirmation stage.
			UIEventListener.Get(MemSaleBtn.gameObject).onClick = Sell;

			MemObj.SetActive(false);

			// Only the soldier multi-sale mode is turned off here, while Close checks and turns
			// off both modes.
			CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Soldier(false);

			MemWarring = false;
			MemWarring2 = false;
	
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);

			if (isfirst == true)
			{
				CUI_SoldierInventory cCUI_InventoryWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

				if (cCUI_InventoryWin != null)
				{
					if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null)
					{
						cCUI_InventoryWin.OnOffCenterBtn(0);
					}
					else
					{
						cCUI_InventoryWin.OnOffCenterBtn(5);
					}

					cCUI_InventoryWin.SetCenterText(string.Empty);

					// A soldier sale that was sent skips reloading the character model; item
					// sales, and closes without a send, reload it.
					if ((issend == false) || (MemType == 1))
					{
						CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
						CGUIInventoryRender.GetInstance.ModelInfo();
					}
				}
			}
			else
			{
				isfirst = true;
			}

			issend = false;
		}

		public void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);

			UIEventListener.Get(MemSaleBtn.gameObject).onClick = Sell;
			
			MemObj.SetActive(false);

			// Each mode is switched off only if it is currently on.
			if (CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Soldier)
			{
				CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Soldier(false);
			}

			if (CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Item)
			{
				CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Item(false);
			}
			
			MemWarring = false;
			MemWarring2 = false;

			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);

			if (isfirst == true)
			{
				CUI_SoldierInventory cCUI_InventoryWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
				
				if (cCUI_InventoryWin != null)
				{
					if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null)
					{
						cCUI_InventoryWin.OnOffCenterBtn(0);
					}
					else
					{
						cCUI_InventoryWin.OnOffCenterBtn(5);
					}

					cCUI_InventoryWin.SetCenterText(string.Empty);

					if ((issend == false) || (MemType == 1))
					{
						CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
						CGUIInventoryRender.GetInstance.ModelInfo();
					}
				}
			}
			else
			{
				isfirst = true;
			}
			
			// Reset last, after the check above has read it.
			issend = false;

		}

		public void CloseEnd()
		{
			// With isfirst false, the next Close or FirstInit only sets it again and skips the
			// inventory window refresh.
			isfirst = false;

		}
		
		private void Sell(GameObject ptr_, object obj_)
		{
			if (ptr_.name == "OkBtn")
			{
				// This first stage does not sell. Sell_Warring swaps the OK handler so that a
				// second press goes to Sell_Warring(GameObject, object).
				if (MemWarring == true)
				{
					Sell_Warring();
					return;
				}
				else if (MemWarring2 == true)
				{
					// EquipSoldierSale runs when this popup's confirm callback fires, and it is
					// what sends the sale.
					CPopupManager.GetInstance.PopUpOpen (ePopupType.SMALL,
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1583),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(729),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1533),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1549),
					                                                       ePopUpWhere.NONE, null, EquipSoldierSale, null);
					return;
				}
				else
				{
					MemGoldInEffect.SetActive(true);

					SendPacket();
				}
			}

			if (ptr_.name == "CancleBtn")
			{
				Close();
			}
		}

		private void EquipSoldierSale(GameObject obj_, object para_)
		{
			CPopupManager.GetInstance.PopupClose ();

			MemGoldInEffect.SetActive(true);
			
			SendPacket();
		}

		private void Sell_Warring(GameObject ptr_, object obj_)
		{
			if (ptr_.name == "OkBtn")
			{
				if (MemWarring2 == true)
				{
					// Close runs before the popup opens. It resets the flags and the handler but
					// keeps MemSalelist and MemType, which EquipSoldierSale then sends.
					Close();
					
					CPopupManager.GetInstance.PopUpOpen (ePopupType.SMALL,
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1583),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(729),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1533),
					                                                       COtherGameTextXml.GetInstance.GetGameTextData(1549),
					                                                       ePopUpWhere.NONE, null, EquipSoldierSale, null);
				}
				else
				{
					MemGoldInEffect.SetActive(true);

					SendPacket();
				}
			}
		}
		
		private void Sell_Warring()
		{
			// Hides the price row and replaces the name text for this stage; SetData restores both
			// the next time it runs.
			MemMoney.transform.parent.gameObject.SetActive(false);
			
			if (MemType == 0)
			{
				MemName.text = COtherGameTextXml.GetInstance.GetGameTextData(779);
			}
			else if (MemType == 1)
			{
				MemName.text = COtherGameTextXml.GetInstance.GetGameTextData(773);
			}
			
			UIEventListener.Get(MemSaleBtn.gameObject).onClick = Sell_Warring;
		}

		private void SendPacket()
		{
			// Set before Close so that Close's model reload check sees a sale went out.
			issend = true;

			if (MemType == 0)
			{
				FrmClient.GetInstance.OnSellItem(MemSalelist);
				Close();
			}
			else if (MemType == 1)
			{
				FrmClient.GetInstance.OnSellItem(MemSalelist);
				Close();			
			}

		}

	}
}
