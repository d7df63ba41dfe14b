/*
 * Shows a cash-shop event popup whose texts and three item images come from the event data looked
 * up by pay type. A caller picks the event with SetType, which runs Init first if the window has
 * not been initialized and then fills every label and texture through SetUI. Open registers a
 * close callback with the GUI manager and sets MemOpenCheck. Close removes that callback and
 * resets the pay type, MemData and MemOpenCheck, and the cancel button leads to Close. Destroy
 * drops all cached widget references.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUICashEventWin : INGUIWin
    {
        /// <summary>
        /// Holds the event chosen by the last SetType call, and is reset to MemPay.None on Close
        /// and on Destroy.
        /// </summary>
        MemPay MemPayType;

        UILabel MemTitle;
        UILabel MemSubTitle;
        UILabel MemTerm;
        UILabel Memprovision;

        UITexture MemItemOne;
        UILabel MemItemOneText;

        UITexture MemItemTwo;
        UILabel MemItemTwoText;

        UITexture MemItemThree;
        UILabel MemItemThreeText;

        UIButton MemPaybtn;
        UILabel MemPayLabel;
        UIButton MemCanclebtn;

        GameObject MemPopuptype;

        /// <summary>
        /// Public flag that is true only between Open and Close, so other code can tell whether
        /// this popup is showing.
        /// </summary>
        public bool MemOpenCheck;

        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
            base.Init();

            MemTitle      = MemWin.transform.FindChild("CashEvent/Title").GetComponent<UILabel>();
            MemSubTitle   = MemWin.transform.FindChild("CashEvent/SubTitle").GetComponent<UILabel>();
            MemTerm       = MemWin.transform.FindChild("CashEvent/Term").GetComponent<UILabel>();
            Memprovision  = MemWin.transform.FindChild("CashEvent/Provioson").GetComponent<UILabel>();

            MemItemOne = MemWin.transform.FindChild("CashEvent/EventDetail/Item0/Item_Tex").GetComponent<UITexture>();
            MemItemOneText = MemWin.transform.FindChild("CashEvent/EventDetail/Item0/Item_Explain").GetComponent<UILabel>();

            MemItemTwo = MemWin.transform.FindChild("CashEvent/EventDetail/Item1/Item_Tex").GetComponent<UITexture>();
            MemItemTwoText = MemWin.transform.FindChild("CashEvent/EventDetail/Item1/Item_Explain").GetComponent<UILabel>();

            MemItemThree = MemWin.transform.FindChild("CashEvent/EventDetail/Item2/Item_Tex").GetComponent<UITexture>();
            MemItemThreeText = MemWin.transform.FindChild("CashEvent/EventDetail/Item2/Item_Explain").GetComponent<UILabel>();

            MemPaybtn      = MemWin.transform.FindChild("CashEvent/btn_ok").GetComponent<UIButton>();
            MemPayLabel    = MemPaybtn.transform.FindChild("text").GetComponent<UILabel>();
            MemCanclebtn      = MemWin.transform.FindChild("CashEvent/btn_cancle").GetComponent<UIButton>();
            // The cancel caption uses game text 1713, the same text the achievement popup puts on
            // its OK buttons.
            MemCanclebtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1713);
            UIEventListener.Get(MemCanclebtn.gameObject).onClick    = CancleDelegate;
                    
            MemPopuptype = MemWin.transform.FindChild("CashEvent/EventDetail").gameObject;
        }

        public override void Open()
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, this.Close);
            base.Open();
            MemOpenCheck = true;
        }

        void SetUI(MemPay type_)
        {
            // The enum is cast to its integer value to select the event record, so a MemPay whose
            // value is 2 reads event 2. The returned record's fields are then copied straight into
            // the widgets.
            CCashEventData data = COtherXMLParser.GetInstance.GetCashShopEventData((int)type_);
            MemTitle.text = data.MemTitleText;
            MemSubTitle.text = data.MemSubTitle;
            MemTerm.text = data.MemEventTerm;
            Memprovision.text = data.MemProvision;

            MemItemOne.sellectTextureNum = data.MemItemOneNum;
            MemItemOneText.text = data.MemItemOneText;

            MemItemTwo.sellectTextureNum = data.MemItemTwoNum;
            MemItemTwoText.text = data.MemItemTwoText;

            MemItemThree.sellectTextureNum = data.MemItemThreeNum;
            MemItemThreeText.text = data.MemItemThreeText;
        }

        public void SetType(MemPay type_)
        {
            // Init binds the widgets that SetUI writes to, so it must run first. This lets SetType
            // be called on a window whose Init has not yet run.
            if (MemInit == false)
            {
                Init();
            }
            MemPayType = type_;
            SetUI(MemPayType);
        }

        void BuyDelegate(GameObject obj_, object data_)
        {

        }

        void CancleDelegate(GameObject obj_, object data_)
        {
            this.Close();
        }

        public override void Close()
        {            
            // The close callback is removed before base.Close, the reverse of the order in Open,
            // and the event state is cleared afterwards so a later SetType starts fresh.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
            MemPayType = MemPay.None;
            MemData = null;
            MemOpenCheck = false;
        }

        public override void Update()
        {

        }

        public override void Destroy()
        {
            base.Destroy();
            MemPayType = MemPay.None;
            MemTitle = null;
            MemSubTitle = null;
            MemTerm = null;
            Memprovision = null;
            MemItemOne = null;
            MemItemOneText = null;
            MemItemTwo = null;
            MemItemTwoText = null;
            MemItemThree = null;
            MemItemThreeText = null;
            MemPaybtn = null;
            MemPayLabel = null;
            MemCanclebtn = null;
            MemPopuptype = null;
        }
    }
}
