/*
 * Fills and shows a sale confirmation popup built on NGUI: Init walks the window's child hierarchy
 * once and binds the OK and cancel buttons and four labels by object name. Open reads the pending
 * sale data and popup state from CPopupManager and sends them to one of four InputData overloads.
 * Each overload calls base.Open, writes the labels, records the amount in MemNeedMoney and sets
 * the button click handlers. The soldier and single-item handlers build a one-entry sell request,
 * pass it to the socket client and close the popup, so Init must run before any InputData call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex 
{
	/// <summary>
	/// The popup is only shown from inside an InputData overload, never by Open itself.
	/// </summary>
	public class CUI_Inven_SalePopup : INGUIWin
	{
		/// <summary>
		/// Holds every descendant of the window, filled by SetChildGameObject during Init.
		/// </summary>
		private List<GameObject> MemEZGUI = new List<GameObject>();

		//버튼
		private UIButton MemBtnOk;
		private UIButton MemBtnCancle;

        //라벨
        private UILabel MemGoldName;
        private UILabel MemGoldValue; 
        private UILabel MemRateValue;
        private UILabel MemItemName;

        /// <summary>
        /// The amount from the most recent InputData call, read back through GetNeedMoney.
        /// </summary>
        private int MemNeedMoney;

		public CUI_Inven_SalePopup() {}

		/// <summary>
		/// Recursive depth-first walk that adds each child before that child's own children, so the
		/// list covers the whole subtree below t_, not just direct children.
		/// </summary>
		private void SetChildGameObject(Transform t_)
		{
            
            for (int i = 0; i < t_.childCount; ++i)
            {
                Transform child = t_.GetChild(i);
                MemEZGUI.Add(child.gameObject);

                SetChildGameObject(child);
            }
		}
		
		/// <summary>
		/// The list is cleared first so that running Init again does not add the hierarchy twice.
		/// Any field whose object name is not found stays null, and if two objects share a name the
		/// one visited later in the walk wins.
		/// </summary>
		public override void Init()
		{
            MemEZGUI.Clear();
            SetChildGameObject(MemWin.transform);


            // Only the six names below are bound, and every other object is skipped.
            foreach (GameObject obj in MemEZGUI)
            {
                switch (obj.name)
                {
                    case "btn_ok":
                        {
                            MemBtnOk = obj.GetComponent<UIButton>();
                        }
                        break;
                    case "btn_cancle":
                        {
                            MemBtnCancle = obj.GetComponent<UIButton>();
                        }
                        break;
                    case "GoldName":
                        {
                            MemGoldName = obj.GetComponent<UILabel>();
                        }
                        break;
                    case "GoldValue":
                        {
                            MemGoldValue = obj.GetComponent<UILabel>();
                        }
                        break;
                    case "RateValue":
                        {
                            MemRateValue = obj.GetComponent<UILabel>();
                        }
                        break;
                    case "name":
                        {
                            MemItemName = obj.GetComponent<UILabel>();
                        }
                        break;
                }
            }

		}

		/// <summary>
		/// The state checks are separate ifs, not else-ifs. If the state matches none of them, no
		/// InputData runs, so base.Open is never called and the popup stays hidden.
		/// </summary>
		public override void Open()
		{

            CSalePopupData data = CPopupManager.GetInstance.GetSaleData();


            // This state passes only the item, so the OK button gets SendSale_Item as its handler.
            if (CPopupManager.GetInstance.MemSalePopupState == CPopupManager.SalePopupState.ItemPopUpOpenOne)
            {
                InputData(data.MemItem); //버튼에이벤트x 

            }

            if (CPopupManager.GetInstance.MemSalePopupState == CPopupManager.SalePopupState.ItemPopUpOpenTwo)
            {
                InputData(data.MemItem,data.MemOkbtn);//버튼에이벤트ox
            }

            if (CPopupManager.GetInstance.MemSalePopupState == CPopupManager.SalePopupState.MultiSalePopUpOpen) //다중 판매만 
            {
                InputData(data.MemSaleItem,data.MemName,data.MemText,data.MemOkbtn,data.MemCanclebtn);
            }

            if (CPopupManager.GetInstance.MemSalePopupState == CPopupManager.SalePopupState.SoldierPopUpOpen) 
            {
                 InputData(data.MemSoldier);
            }
		}

		public override void Close()
		{
			base.Close();
		}

		public override void Update() {}

		public void Release() {}
        private void DefaultData()
        {
            MemGoldValue.text = string.Empty;
            MemRateValue.text = string.Empty;
            MemItemName.text = string.Empty;
        }

        /// <summary>
        /// The price comes straight from the soldier's base data. The soldier object is kept as the
        /// OK button's parameter so that SendSale_Soldier can read its pk_ later.
        /// </summary>
        public void InputData(CSoldierDataBase data_)
        {
            base.Open();

            int getmoney = data_.mercenaryBase_.MemSaleProceeds;

            MemNeedMoney = getmoney;

            string totalmoney = ComputeMoney.GetInstance.Getmoney(getmoney);

            MemGoldValue.text = totalmoney;

            // The soldier's name is given NGUI colour markup and a leading quote mark, then put
            // into a text template fetched by id.
            string desc = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(905), "[00afef]" + "'" + data_.mercenaryBase_.MemName);
            MemRateValue.text = desc;

            MemGoldName.text = COtherGameTextXml.GetInstance.GetGameTextData(1458);
            MemItemName.text = COtherGameTextXml.GetInstance.GetGameTextData(1491);


            // The handlers are assigned with =, not +=, so reopening the popup replaces the
            // earlier handlers instead of stacking them.
            UIEventListener.Get(MemBtnOk.gameObject).parameter = data_;
            UIEventListener.Get(MemBtnOk.gameObject).onClick = SendSale_Soldier;
            UIEventListener.Get(MemBtnCancle.gameObject).onClick = Cancle;


        }


        /// <summary>
        /// This is the same flow as the soldier overload, but it takes the price from the item's
        /// base data and confirms through SendSale_Item.
        /// </summary>
        public void InputData(COwnItem data_)
        {
            base.Open();

            int getmoney = data_.MemBaseItem.MemSaleProceeds;

            MemNeedMoney = getmoney;

            string totalmoney = ComputeMoney.GetInstance.Getmoney(getmoney);

            MemGoldValue.text = totalmoney;

            string desc = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1069), data_.MemBaseItem.MemItemName);
            MemRateValue.text = desc;

            MemGoldName.text = COtherGameTextXml.GetInstance.GetGameTextData(1458);
            MemItemName.text = COtherGameTextXml.GetInstance.GetGameTextData(1482);


            UIEventListener.Get(MemBtnOk.gameObject).parameter = data_;
            UIEventListener.Get(MemBtnOk.gameObject).onClick = SendSale_Item;
            UIEventListener.Get(MemBtnCancle.gameObject).onClick = Cancle;

        }

        /// <summary>
        /// Returns whichever amount the last InputData overload stored, including a multi-sale
        /// total.
        /// </summary>
        public int GetNeedMoney()
        {
            return MemNeedMoney;
        }

        /// <summary>
        /// The OK action comes from the caller here, and this overload works out its own amount
        /// rather than reading a stored sale price.
        /// </summary>
        public void InputData(COwnItem data_, UIEventListener.VoidDelegate ok_)
        {
            base.Open();

            CEquipItem equipitem = data_.MemBaseItem as CEquipItem;

            int istat = equipitem.MemEquipStats.MemGrade;

            int slot = (int)data_.MemEnchantSlot;

            // The cost grows with the square of the grade and linearly with the enchant slot. For
            // example, grade 3 and slot 2 give 3*3*400 + 2*800 - 200 = 3600 + 1600 - 200 = 5000.
            int getmoney = istat * istat * 400 + slot * 800 - 200;
         

            MemNeedMoney = getmoney;

            string totalmoney = ComputeMoney.GetInstance.Getmoney(getmoney);


            CUI_SoldierInventory ctemp = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

            MemGoldValue.text = totalmoney;

            string desc = data_.MemBaseItem.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1021);
            MemRateValue.text = desc;

            MemGoldName.text = COtherGameTextXml.GetInstance.GetGameTextData(1455);
            MemItemName.text = COtherGameTextXml.GetInstance.GetGameTextData(1518);


            UIEventListener.Get(MemBtnOk.gameObject).parameter = data_;
            UIEventListener.Get(MemBtnOk.gameObject).onClick = ok_;
            UIEventListener.Get(MemBtnCancle.gameObject).onClick = Cancle;
        }

        /// <summary>
        /// The caller supplies the label texts and both button handlers. The dictionary itself
        /// becomes the OK parameter, so the caller's handler receives every selected entry.
        /// </summary>
        public void InputData(Dictionary<uint, cRegistSaleItem> data_, string name_,string text_, UIEventListener.VoidDelegate ok_, UIEventListener.VoidDelegate cancle_)
        {
            base.Open();

            MemGoldName.text = COtherGameTextXml.GetInstance.GetGameTextData(1458);
            MemRateValue.text = text_;
            MemItemName.text = name_;

            UIEventListener.Get(MemBtnOk.gameObject).parameter = data_;
            UIEventListener.Get(MemBtnOk.gameObject).onClick = ok_;
            UIEventListener.Get(MemBtnCancle.gameObject).onClick = cancle_;



            // The total is reset before summing, so an empty dictionary shows 0 and a reopened
            // popup does not add to the previous total.
            MemNeedMoney = 0;
                       
                      

            foreach(cRegistSaleItem data in data_.Values)
            {
                MemNeedMoney += data.MemSalePreceeds;
            }
            
            string totalmoney = ComputeMoney.GetInstance.Getmoney(MemNeedMoney);

            MemGoldValue.text = totalmoney;
        }

        /// <summary>
        /// The clicked object must be named btn_ok and carry a parameter. Otherwise the method
        /// returns and the popup stays open.
        /// </summary>
        private void SendSale_Soldier(GameObject ptr_, object obj_)
        {
            if (ptr_ == null)
            {
                return;
            }

            switch (ptr_.name)
            {
                case "btn_ok":
                    {
                        if (obj_ == null)
                        {
                            return;
                        }


                        CSoldierDataBase type = obj_ as CSoldierDataBase;

                        // Sends one soldier with category 2 and count 1, keyed by the soldier's
                        // pk_, and closes the popup right after the request is handed off.
                        _stSellItemReq[] req = new _stSellItemReq[1];


                        req[0].itemindex = type.pk_;
                        req[0].categorize = 2;
                        req[0].count = 1;

                        AsyncSocketSampleApp.FrmClient.GetInstance.OnSellItem(req);
                        Close();
                    }
                    break;
            }


        }
        

        /// <summary>
        /// This mirrors SendSale_Soldier, but it uses category 1 and the item's MemItemIndex.
        /// </summary>
        private void SendSale_Item(GameObject ptr_, object obj_)
        {
            if (ptr_ == null)
            {
                return;
            }

            switch (ptr_.name)
            {
                case "btn_ok":
                    {
                        if (obj_ == null)
                        {
                            return;
                        }

                        COwnItem data = obj_ as COwnItem;

                        _stSellItemReq[] req = new _stSellItemReq[1];


                        req[0].itemindex = data.MemItemIndex;
                        req[0].categorize = 1;
                        req[0].count = 1;

                        AsyncSocketSampleApp.FrmClient.GetInstance.OnSellItem(req);
                        Close();
                    }
                    break;
            }


        }


        /// <summary>
        /// Closes the popup only when the clicked object is named btn_cancle, and a click from any
        /// other object does nothing.
        /// </summary>
        private void Cancle(GameObject ptr_, object obj_)
        {
            switch (ptr_.name)
            {
                case "btn_cancle":
                    {
                        Close();
                    }
                    break;
            }
               
        }

	}
}
