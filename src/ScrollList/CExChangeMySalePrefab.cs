/*
 * Displays one row for an item the player has listed on the exchange: name with a grade prefix,
 * enchant, grade badge, image, remaining time or final status, and price. Init caches the widgets,
 * wires a single button and renders at once through SetData. SetData stores the button mode in
 * MemItemBtnIcon.sellectIconNum: 1 means the listing is still on sale, 0 means sold or expired.
 * ItemClick reads that value to choose its action. A live listing is cancelled through a
 * confirmation popup and MarketSaleCancel. A finished one is collected with MarketMyItemRecieve.
 * Both actions are refused with an inventory popup when the inventory count has reached the Global
 * limit.
 */
using UnityEngine;
using System.Collections.Generic;
using System; // Datetime

namespace ScrollList
{
    using ObleBex;
    public class CExChangeMySalePrefab : cUIScrollListBase
    {
        // 원본 데이터
        _stExchangeItem_Info MemData;

        UILabel MemItemName;
        UILabel MemEnchant;
        UIImagesIcon MemGrade;
        UILabel MemGradeText;
        UITexture MemImg;
        UILabel MemGoldText;
        UILabel MemEndTimeText;
        UIButton MemItemBtn;
        UIImagesIcon MemItemBtnIcon;
        UILabel MemItemBtnText;

        CExChangeMyRegister MemManager;

        public CExChangeMySalePrefab()
        {

        }

        /// <summary>
        /// Every child path must exist under this row, and SetData runs at the end so the row is
        /// populated as soon as Init returns.
        /// </summary>
        public void Init(CExChangeMyRegister mng_, _stExchangeItem_Info data_)
        {
            MemManager = mng_;

            Transform MyTrans = transform;
            MemData = data_;
            MemItemName = MyTrans.FindChild("ItemName").GetComponent<UILabel>();
            MemEnchant = MyTrans.FindChild("Slot/enchant").GetComponent<UILabel>();
            MemGrade = MyTrans.FindChild("Slot/Grade").GetComponent<UIImagesIcon>();
            MemGradeText = MyTrans.FindChild("Slot/Grade/Label").GetComponent<UILabel>();
            MemImg = MyTrans.FindChild("Slot/tex_Item").GetComponent<UITexture>();

            MemGoldText = MyTrans.FindChild("Gold_Text").GetComponent<UILabel>();
            MemEndTimeText = MyTrans.FindChild("Time_Text").GetComponent<UILabel>();

            MemItemBtn = MyTrans.FindChild("Btn").GetComponent<UIButton>();
            MemItemBtnIcon = MyTrans.FindChild("Btn/Background").GetComponent<UIImagesIcon>();
            MemItemBtnText = MyTrans.FindChild("Btn/Label").GetComponent<UILabel>();

            // One handler serves both button modes, and ItemClick branches on the icon state set
            // by SetData.
            UIEventListener.Get(MemItemBtn.gameObject).onClick = ItemClick;

            SetData();
        }

        private void SetData()
        {
            string GradeText = string.Empty;
            // Unlike the grade badge, grade 0 has text here, so ungraded items still get a
            // bracketed prefix. Grade 2 gives "[" + text 1731 + "]" + item name, and a grade
            // outside 0-3 gives "[]" + name.
            switch (MemData.grade)
            {
                case 0: 
                    GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1726);
                    break;
                case 1:
                    GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                    break;
                case 2:
                    GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                    break;
                case 3:
                    GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                    break;
                default:
                    break;
            }

            CBaseItem TempBase = COtherXMLParser.GetInstance.GetItemData((int)MemData.itemcode_);
            MemItemName.text = "[" + GradeText + "]" + TempBase.MemItemName;

            string EnchanText = string.Empty;
            if (0 < MemData.enchant)
            {
                EnchanText = "+" + MemData.enchant.ToString();
            }
            MemEnchant.text = EnchanText;

            MemGradeText.text = GradeText;
            
            // A grade below 1 hides the badge and its label, even though grade 0 text was used in
            // the name above. Otherwise the icon index is the grade minus one.
            if (1 > MemData.grade)
            {
                MemGradeText.gameObject.SetActive(false);
                MemGrade.gameObject.SetActive(false);
            }
            else
            {
                MemGradeText.gameObject.SetActive(true);
                MemGrade.gameObject.SetActive(true);
                MemGrade.sellectIconNum = MemData.grade - 1;
                ItemGradeFontColor TempItemGradeFontColor = new ItemGradeFontColor();
                MemGradeText.color = TempItemGradeFontColor.GetItemGradeColor(MemData.grade);
                MemGradeText.effectColor = TempItemGradeFontColor.GetItemGradeOutLineColor(MemData.grade);
            }

            MemImg.sellectTextureNum = TempBase.MemUINumber;

            // Gets "0" when no time is left, or "hours,minutes,seconds" otherwise.
            string Time = PointTimer(MemData.endtime_);

            // 이쁜 UI를 위해 땜빵
            if ( ("0" == Time) && (1 == MemData.salestate_) )
            {
                // A listing still flagged 1 (on sale) with no time left is shown as state 3
                // (expired). This changes MemData, so a later ItemClick sends 3 to the server. It
                // also guarantees that case 1 below always has a comma-separated time with at
                // least two parts.
                MemData.salestate_ = 3;
            }

            string[] SplitTime = Time.Split(new Char[] { ',' });

            switch (MemData.salestate_)
            {
                case 1: // 판매중
                    // Icon 1 is the marker ItemClick treats as "cancel this sale".
                    MemItemBtnIcon.sellectIconNum = 1;
                    // Only hours and minutes are shown, and the seconds part is dropped.
                    MemEndTimeText.text = COtherGameTextXml.GetInstance.GetGameTextData(1516) + SplitTime[0] + COtherGameTextXml.GetInstance.GetGameTextData(1665) + SplitTime[1] + COtherGameTextXml.GetInstance.GetGameTextData(1778);
                    MemItemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1640);
                    break;
                case 2: // 판매 완료
                    // Icon 0 makes ItemClick collect the item instead of cancelling.
                    MemItemBtnIcon.sellectIconNum = 0;
                    // The bracketed hex prefix is an NGUI colour tag applied to the status text.
                    MemEndTimeText.text = "[75FF0F]" + COtherGameTextXml.GetInstance.GetGameTextData(1539);
                    MemItemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1677);
                    break;
                case 3: // 판매 기한 만료
                    MemItemBtnIcon.sellectIconNum = 0;
                    MemEndTimeText.text = "[FF0000]" + COtherGameTextXml.GetInstance.GetGameTextData(1355);
                    MemItemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1677);
                    break;
                default:
                    break;
            }

            // Copies the chosen icon's sprite into the button's normal sprite so its idle look
            // matches the current mode.
            MemItemBtn.normalSprite = MemItemBtnIcon.target.spriteName;

            MemGoldText.text = ChangeGoldText((int)MemData.saleprice_);
        }
        
        /// <summary>
        /// Inserts a comma every three digits from the right for values above 999. Values of 999 or
        /// less, negatives included, are returned as plain ToString output.
        /// </summary>
        private string ChangeGoldText(int gold_)
        {
            string temp = string.Empty;
            char[] Text = null;
            List<char> Reverse = new List<char>();

            if (999 < gold_)
            {
                // 금액 배열 변경치
                Text = gold_.ToString().ToCharArray();

                int ScanCount = 0;

                for (int i = Text.Length - 1; i >= 0; --i)
                {
                    ++ScanCount;

                    // The characters are walked from the last digit. When the counter reaches a
                    // multiple of 4, a comma is added and the counter is bumped past it, so a
                    // comma follows every third digit. Tracing 1234567 builds
                    // 7,6,5,',',4,3,2,',',1, which reads back as "1,234,567".
                    if (0 == ScanCount % 4)
                    {
                        Reverse.Add(',');
                        ++ScanCount;
                    }

                    Reverse.Add(Text[i]);
                }

                // The list was built last digit first, so it is read from the end to restore the
                // order.
                for (int i = Reverse.Count - 1; i >= 0; --i)
                {
                    temp += Reverse[i];
                }

            }
            else
            {
                temp = gold_.ToString();
            }

            return temp;
        }

        /// <summary>
        /// Treats time_ as seconds after 1970-01-01 09:00, a base nine hours after the Unix epoch,
        /// and subtracts the local DateTime.Now. The remainder is worked out in milliseconds.
        /// </summary>
        private string PointTimer(long time_)
        {
            DateTime dateTime = new DateTime(1970, 1, 1, 9, 0, 0);
            dateTime = dateTime.AddSeconds(time_);
            TimeSpan ResTime = dateTime.Subtract(System.DateTime.Now);
            ulong BeforeTime = (ulong)(ResTime.TotalSeconds * 1000);

            // When the remaining milliseconds read as zero or less, "0" is returned, and SetData
            // uses that to mark a still-on-sale listing as expired.
            if (0 >= (long)BeforeTime)
            {
                return "0";
            }

            ulong Day, Hour, Minute, Second = 0;
            ulong Fraction = 0;

            Day = BeforeTime;

            // 시 분 초 계산
            Second = Day / 1000;

            Fraction = Second % 60;

            Minute = (Second / 60) % 60;

            Hour = (Second / 60 / 60);

            // 0이면 0만 리턴 그외에는 Split 한 값 리턴
            return Hour.ToString() + "," + Minute.ToString() + "," + Fraction.ToString();
        }

        private void ItemClick(GameObject obj, object data_)
        {
            // The click sound plays before any branch, including the inventory-full case.
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

            // 판매 취소
            if (1 == MemItemBtnIcon.sellectIconNum)
            {
                // Opens a confirmation popup, and SaleCancelOk is passed as one of its callbacks
                // to perform the cancellation.
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1457),
                COtherGameTextXml.GetInstance.GetGameTextData(730), COtherGameTextXml.GetInstance.GetGameTextData(1630),
                COtherGameTextXml.GetInstance.GetGameTextData(1640), ePopUpWhere.NONE, null, SaleCancelOk, null);

            }
            else
            {
                // The item cannot be received once the inventory count is at or above the Global
                // limit, so the manager's inventory popup is shown instead.
                if (CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
                {
                    MemManager.GetMamanger().MoveInventoryPopUp();
                }
                else
                {
                    CNGUIMngr.GetInstance.OpenSmallLoad();
                    // Sends the listing key together with the displayed sale state, which may be
                    // the 3 forced in SetData.
                    AsyncSocketSampleApp.FrmClient.GetInstance.MarketMyItemRecieve(MemData.exchangepk_, MemData.salestate_); // 기간 만료 및 판매 완료 처리 패킷
                }
            }
        }

        /// <summary>
        /// Runs from the confirmation popup, closes it in both branches, and applies the same
        /// inventory-full rule before sending the cancel request.
        /// </summary>
        private void SaleCancelOk(GameObject obj, object data_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");

            if (CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
            {
                CPopupManager.GetInstance.PopupClose();
                MemManager.GetMamanger().MoveInventoryPopUp();
            }
            else
            {
                CPopupManager.GetInstance.PopupClose();
                CNGUIMngr.GetInstance.OpenSmallLoad();
                AsyncSocketSampleApp.FrmClient.GetInstance.MarketSaleCancel(MemData.exchangepk_);
            }
        }
    }
}
