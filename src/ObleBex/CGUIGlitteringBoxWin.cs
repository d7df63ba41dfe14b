/// <summary>
/// 반짝뽑기 사기.
/// </summary>
using UnityEngine;

namespace ObleBex
{
    public class CGUIGlitteringBoxWin : INGUIWin
    {
        #region ::MemberVariable
        /// <summary>
        /// The buttons clamp the purchase count to 1..20; cost is count times MemCostCash, so with
        /// 1 per item the cost equals the count.
        /// </summary>
        private const int MemCountMax = 20;
        private const int MemCountMin = 1;
        private const int MemCostCash = 1;
        public int MemCount;
        private UILabel MemCountText;
        private UILabel MemCost;
        #endregion

        #region ::Win Function
        public override bool BeforeLoading()
        {
            return true;
        }
        public override void Init()
        {
            for(int i = 0; i < MemWin.transform.childCount; i++)
            {
                Transform child = MemWin.transform.GetChild(i);

                switch(child.name)
                {
                    case "Text":
                        child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(276);
                        break;
                    case "Count":
                        MemCountText = child.GetComponent<UILabel>();
                        break;
                    case "CostTitle":
                        child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(256);
                        break;
                    case "Cost":
                        MemCost = child.GetComponent<UILabel>();
                        child.FindChild("Icon").GetComponent<UITexture>().sellectTextureNum = 417;
                        break;
                    case "BtnMinus5":
                        UIEventListener.Get(child.gameObject).onClick = BuyCountMinus5;
                        break;
                    case "BtnMinus1":
                        UIEventListener.Get(child.gameObject).onClick = BuyCountMinus1;
                        break;
                    case "BtnPlus1":
                        UIEventListener.Get(child.gameObject).onClick = BuyCountPlus1;
                        break;
                    case "BtnPlus5":
                        UIEventListener.Get(child.gameObject).onClick = BuyCountPlus5;
                        break;
                    case "BtnOk":
                        child.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1614);
                        UIEventListener.Get(child.gameObject).onClick = BuyOK;
                        break;
                    case "BtnCancle":
                        child.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1717);
                        UIEventListener.Get(child.gameObject).onClick = CloseDelegate;
                        break;
                }
            }
        }

        public override void Open()
        {
            base.Open();

            // Registers Close with the manager under this window's name; Close removes it again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            // Each opening starts from 1 item at cost 1; an earlier selection is not kept.
            MemCountText.text = "1";
            MemCost.text = 1.ToString();
            MemCount = 1;
        }

        public override void Update()
        {
            
        }
        #endregion

        #region ::Delegate
        /// <summary>
        /// 사기버튼들
        /// </summary>
        private void BuyCountPlus5(GameObject obj_, object data_)
        {
            // Clamped to the maximum: 18 + 5 gives 20, not 23, and the cost shown is 20 × 1 = 20.
            MemCount = System.Math.Min(MemCountMax, MemCount + 5);
            MemCountText.text = MemCount.ToString();
            MemCost.text = (MemCount * MemCostCash).ToString();
        }
        private void BuyCountPlus1(GameObject obj_, object data_)
        {
            MemCount = System.Math.Min(MemCountMax, MemCount + 1);
            MemCountText.text = MemCount.ToString();
            MemCost.text = (MemCount * MemCostCash).ToString();
        }
        private void BuyCountMinus1(GameObject obj_, object data_)
        {
            MemCount = System.Math.Max(MemCountMin, MemCount - 1);
            MemCountText.text = MemCount.ToString();
            MemCost.text = (MemCount * MemCostCash).ToString();
        }
        private void BuyCountMinus5(GameObject obj_, object data_)
        {
            // Clamped to the minimum: 3 - 5 gives 1, not -2.
            MemCount = System.Math.Max(MemCountMin, MemCount - 5);
            MemCountText.text = MemCount.ToString();
            MemCost.text = (MemCount * MemCostCash).ToString();
        }
        //확인메시지 보내기.
        private void BuyOK(GameObject obj_, object data_)
        {
            // With fewer gold keys than the selected count, a notice popup opens and the window
            // closes without sending anything.
            if(CInventoryManager.GetInstance.GetTotalGoldKeyCount < MemCount)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1662),
                        COtherGameTextXml.GetInstance.GetGameTextData(618),
                        COtherGameTextXml.GetInstance.GetGameTextData(1571),
                        COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, 0);
                CNGUIMngr.GetInstance.CloseGUI("GlitteringBoxWin");
                return;
            }
            // Otherwise a confirmation popup shows the cost and count labels formatted into text
            // 258 in that order; SendBuyOK is passed as its callback.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                COtherGameTextXml.GetInstance.GetGameTextData(1733),
                    string.Format(COtherGameTextXml.GetInstance.GetGameTextData(258), MemCost.text, MemCountText.text),
                        COtherGameTextXml.GetInstance.GetGameTextData(1713),
                        COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, SendBuyOK);
        }
        
        //서버에 보내기.
        private void SendBuyOK(GameObject obj_, object data_)
        {
            // Sends item id 60 with the count as a byte; the 1..20 clamp keeps it within byte
            // range. The popup then closes and the small loading window opens, with the manager's
            // counter of such windows raised by one.
            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(60, (byte)MemCount);
            CPopupManager.GetInstance.PopupClose();
            CNGUIMngr.GetInstance.OpenSmallLoad();
            CNGUIMngr.GetInstance.MemCheckSmallLoadWinCount++;
            
        }


        /// <summary>
        /// 공통으로 사용되는 것.
        /// </summary>
        private void CloseDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.CloseGUI("GlitteringBoxWin");
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            // If the shop window is open, its MemBtnFlag is set back to true before this window
            // closes.
            CGUIShop shop = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");

            if(null != shop)
            {
                shop.MemBtnFlag = true;
            }
            base.Close();
        }
        #endregion
    }
}
