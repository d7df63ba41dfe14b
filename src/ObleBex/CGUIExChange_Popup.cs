/*
 * Drives the exchange window's overlay panels: a filter drop-down, an item panel that either
 * registers and repairs an inventory item or shows a listing for purchase, a purchase-result panel
 * and a page counter. The owning CGUIExChange, set through Setmanager, feeds items and page data
 * in through the public Recieve* methods and SetDropData. The popup reports choices back to it
 * through SendSelectDropData, RecievePageNumber, BuyDataDelete and REQSaleDataList. MemOpenState
 * records which of the four panels OpenPopup last showed, and ClosePopup hides that same one, so
 * panels should be shown only through OpenPopup. Repair, registration and purchase send requests
 * through FrmClient, and ItemRepair, ReceiveRegister and ReceiveItemBuy apply their results. Init
 * must run before Open or any other call, since it looks up every widget and fills the drop-down
 * label tables.
 */
using AsyncSocketSampleApp;
using System;
using System.Collections.Generic;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// Holds one item context at a time: MemItemInfo for registering (state 2) and MemBuyItem for
    /// buying (states 3 and 4). The money fields below belong only to the registration flow.
    /// </summary>
    public class CGUIExChange_Popup : INGUIWin {
        /// <summary>
        /// Widgets of the item slot icon, shared by register mode and buy-view mode.
        /// </summary>
        struct RegisterSlot
        {
            public UILabel Enchant;
            public UIImagesIcon Grade;
            public UILabel GradeText;
            public UITexture Img;
        }

        /// <summary>
        /// Widget handles of the filter drop-down. DropBtn and DropText hold seven rows each,
        /// matching the longest label tables (Rank and Enchant), and rows past the category's count
        /// are hidden.
        /// </summary>
        struct DropBox
        {
            public GameObject DropBoxMain;
            public GameObject DropBoxSub;
            public UISprite BackGround;
            public UIButton CategoryBtn;
            public UILabel CategoryText;
            public UIButton[] DropBtn;
            public UILabel[] DropText;
        }

        /// <summary>
        /// Row labels per filter category, indexed by drop-down row. Each array's length caps the
        /// row count SetDropData may show for that category, since GetDropName indexes it directly.
        /// </summary>
        struct DropBoxNames
        {
            public string[] Job;
            public string[] ItemType;
            public string[] Rank;
            public string[] Option;
            public string[] Enchant;
            public string[] SaleState;
            public string[] InvenType;
        }

        /// <summary>
        /// Repair button group. Its click parameter is 1, and MoneyText shows the repair cost set
        /// by SetDurability.
        /// </summary>
        struct RegisterLeft
        {
            public UIButton Btn;
            public GameObject Cover;
            public UILabel MoneyText;
            public UILabel MoneyEffect;
        }

        /// <summary>
        /// Register button group. Its click parameter is 2, and MoneyText shows the listing fee
        /// computed in ChangeRegisterMoney.
        /// </summary>
        struct RegisterRight
        {
            public UIButton Btn;
            public GameObject Cover;
            public UILabel MoneyText;
            public UILabel MoneyEffect;
        }

        /// <summary>
        /// MinGold and MaxGold hold comma-formatted limits that RegisterAndRepairClick parses back.
        /// SaleGold and SaleGoldChange are a label and an input on the same object, with
        /// SaleGoldCover over them until it is hidden.
        /// </summary>
        struct RegisterOtherData
        {
            public UIButton CloseBtn;
            public UILabel MinGold;
            public UILabel MaxGold;
            public UILabel SaleGold;
            public UIInput SaleGoldChange;
            public UILabel ItemName;
            public GameObject InputMent;
            public UILabel AccountText;
            public GameObject SaleGoldCover;
        }

        /// <summary>
        /// Stat labels. For weapons the Defence pair shows attack values, and the name labels are
        /// switched to match.
        /// </summary>
        struct RegisterInfo
        {
            public UILabel NameDefence;
            public UILabel NameDefaultDefence;
            public UILabel Defence;
            public UILabel DefaultDefence;
            public UILabel Job;
            public UILabel negu;
            public UILabel Defaultnegu;
            public UILabel Option1;
            public UILabel Option2;
            public UILabel Option3;
        }

        /// <summary>
        /// Purchase-result panel shown in state 4 and filled by SetBuyPopUpData.
        /// </summary>
        struct BuyData
        {
            public GameObject Object;
            public UIImagesIcon Grade;
            public UILabel GradeText;
            public UIButton OkBtn;
            public UILabel ItemName;
            public UILabel ItemEnchant;
            public UITexture ItemImg;
        }

        /// <summary>
        /// Owning exchange window; it receives page, filter, list-reload, inventory-popup and
        /// listing-removal requests from this popup.
        /// </summary>
        private CGUIExChange MemManager;
        private UIButton MemPageLeft;
        private UIButton MemPageRight;
        private UILabel MemPageText;
        private GameObject Mempage;
        /// <summary>
        /// Filter category (0 to 6) of the open drop-down. GetChangeDropNumber reads it, so it must
        /// be set before a row is mapped.
        /// </summary>
        private int MemCategoryNumber;
        private CGUIExChange_Popup.RegisterOtherData MemRegister_Other;
        private CGUIExChange_Popup.RegisterSlot MemRegister_Slot;
        private CGUIExChange_Popup.RegisterRight MemRegister_Right;
        private CGUIExChange_Popup.RegisterLeft MemRegister_Left;
        private CGUIExChange_Popup.RegisterInfo MemRegister_Info;
        private CGUIExChange_Popup.BuyData MemBuyInfo;
        private UIButton MemBuyBtn;
        /// <summary>
        /// Inventory item being registered or repaired; set only by RecieveClickMyInvenItem.
        /// </summary>
        private COwnItem MemItemInfo;
        /// <summary>
        /// Listing being viewed or bought. RecieveClickBuyItem sets it, and the state-4 panel and
        /// BuyPopupClick reuse it.
        /// </summary>
        private _stExchangeItem_Info MemBuyItem;
        /// <summary>
        /// Listing fee: 5 for each whole 100 of MemRegisterMoney.
        /// </summary>
        private uint MemChargeMoney;
        /// <summary>
        /// Sale price last accepted from the input; it stays 0 until a valid price is typed.
        /// </summary>
        private uint MemRegisterMoney;
        /// <summary>
        /// Last valid price typed. It is restored into the input when an entry with a non-digit is
        /// rejected.
        /// </summary>
        private uint MemBeforeMoney;
        private CGUIExChange_Popup.DropBox MemDropBox;
        private GameObject MemItemRegister;
        private CGUIExChange_Popup.DropBoxNames MemDropNames;
        private UIButton MemBackGround;
        /// <summary>
        /// Which panel OpenPopup last showed: 1 is the drop-down, 2 register, 3 buy view and 4
        /// purchase result. It is not cleared on close.
        /// </summary>
        private int MemOpenState;
        public CGUIExChange_Popup()
        {
        }
        /// <summary>
        /// Must be called before any click that forwards to the manager, since MemManager is null
        /// until then.
        /// </summary>
        public void Setmanager(CGUIExChange mng_)
        {
            this.MemManager = mng_;
        }
        public override bool BeforeLoading()
        {
            return true;
        }
        /// <summary>
        /// Builds the drop-down label tables and binds every widget by its path under MemWin. If a
        /// child in the window is renamed or moved, FindChild returns null and the lookup throws.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.MemDropBox = new CGUIExChange_Popup.DropBox();
            this.MemBuyInfo = new CGUIExChange_Popup.BuyData();
            this.MemDropBox.DropBtn = new UIButton[7];
            this.MemDropBox.DropText = new UILabel[7];
            this.MemDropNames = new CGUIExChange_Popup.DropBoxNames();
            // Table lengths set how many rows each category can show: 4, 2, 7, 5, 7, 3 and 5 for
            // categories 0 to 6.
            this.MemDropNames.Job = new string[4];
            this.MemDropNames.ItemType = new string[2];
            this.MemDropNames.Rank = new string[7];
            this.MemDropNames.Option = new string[5];
            this.MemDropNames.Enchant = new string[7];
            this.MemDropNames.SaleState = new string[3];
            this.MemDropNames.InvenType = new string[5];
            this.MemDropNames.Job[0] = COtherGameTextXml.GetInstance.GetGameTextData(1666);
            this.MemDropNames.Job[1] = COtherGameTextXml.GetInstance.GetGameTextData(1683);
            this.MemDropNames.Job[2] = COtherGameTextXml.GetInstance.GetGameTextData(1668);
            this.MemDropNames.Job[3] = COtherGameTextXml.GetInstance.GetGameTextData(1607);
            this.MemDropNames.ItemType[0] = COtherGameTextXml.GetInstance.GetGameTextData(1595);
            this.MemDropNames.ItemType[1] = COtherGameTextXml.GetInstance.GetGameTextData(1675);
            this.MemDropNames.Rank[0] = COtherGameTextXml.GetInstance.GetGameTextData(1604);
            this.MemDropNames.Rank[1] = COtherGameTextXml.GetInstance.GetGameTextData(1767);
            this.MemDropNames.Rank[2] = COtherGameTextXml.GetInstance.GetGameTextData(1766);
            this.MemDropNames.Rank[3] = COtherGameTextXml.GetInstance.GetGameTextData(1765);
            this.MemDropNames.Rank[4] = COtherGameTextXml.GetInstance.GetGameTextData(1764);
            this.MemDropNames.Rank[5] = COtherGameTextXml.GetInstance.GetGameTextData(1762);
            this.MemDropNames.Rank[6] = COtherGameTextXml.GetInstance.GetGameTextData(1761);
            this.MemDropNames.Option[0] = COtherGameTextXml.GetInstance.GetGameTextData(1576);
            this.MemDropNames.Option[1] = COtherGameTextXml.GetInstance.GetGameTextData(1569);
            this.MemDropNames.Option[2] = COtherGameTextXml.GetInstance.GetGameTextData(1598);
            this.MemDropNames.Option[3] = COtherGameTextXml.GetInstance.GetGameTextData(1602);
            this.MemDropNames.Option[4] = COtherGameTextXml.GetInstance.GetGameTextData(1564);
            this.MemDropNames.Enchant[0] = COtherGameTextXml.GetInstance.GetGameTextData(1620);
            // Rows 1 to 6 of the enchant table are literal labels. GetChangeDropNumber sends the
            // row index itself as the filter value, so "+5" is sent as 1.
            this.MemDropNames.Enchant[1] = "+5";
            this.MemDropNames.Enchant[2] = "+6";
            this.MemDropNames.Enchant[3] = "+7";
            this.MemDropNames.Enchant[4] = "+8";
            this.MemDropNames.Enchant[5] = "+9";
            this.MemDropNames.Enchant[6] = "+10";
            this.MemDropNames.SaleState[0] = COtherGameTextXml.GetInstance.GetGameTextData(1563);
            this.MemDropNames.SaleState[1] = COtherGameTextXml.GetInstance.GetGameTextData(1636);
            this.MemDropNames.SaleState[2] = COtherGameTextXml.GetInstance.GetGameTextData(1539);
            // Row 0 of InvenType has its own label, and rows 1 to 4 reuse the Job labels.
            // SetBuyData and SetRegisterData index this table directly by the item's job code, so
            // that code must be 0 to 4.
            this.MemDropNames.InvenType[0] = COtherGameTextXml.GetInstance.GetGameTextData(1555);
            this.MemDropNames.InvenType[1] = COtherGameTextXml.GetInstance.GetGameTextData(1666);
            this.MemDropNames.InvenType[2] = COtherGameTextXml.GetInstance.GetGameTextData(1683);
            this.MemDropNames.InvenType[3] = COtherGameTextXml.GetInstance.GetGameTextData(1668);
            this.MemDropNames.InvenType[4] = COtherGameTextXml.GetInstance.GetGameTextData(1607);
            // Root of the page counter; it stays hidden unless RecievePageNumber gets more than
            // one page.
            this.Mempage = base.MemWin.transform.FindChild("Page").gameObject;
            this.MemPageText = base.MemWin.transform.FindChild("Page/PageValue").GetComponent<UILabel>();
            this.MemPageLeft = base.MemWin.transform.FindChild("Page/PageDown").GetComponent<UIButton>();
            this.MemPageRight = base.MemWin.transform.FindChild("Page/PageUp").GetComponent<UIButton>();
            // Both page arrows share PageClick and are told apart by their parameter: 1 for
            // PageDown, 2 for PageUp.
            UIEventListener.Get(this.MemPageLeft.gameObject).onClick = new UIEventListener.VoidDelegate(this.PageClick);
            UIEventListener.Get(this.MemPageRight.gameObject).onClick = new UIEventListener.VoidDelegate(this.PageClick);
            UIEventListener.Get(this.MemPageLeft.gameObject).parameter = 1;
            UIEventListener.Get(this.MemPageRight.gameObject).parameter = 2;
            // Clicking the drop-down's backdrop closes it.
            this.MemBackGround = base.MemWin.transform.FindChild("DropBoxMain/Back").GetComponent<UIButton>();
            UIEventListener.Get(this.MemBackGround.gameObject).onClick = new UIEventListener.VoidDelegate(this.BackGroundClick);
            this.MemDropBox.DropBoxMain = base.MemWin.transform.FindChild("DropBoxMain").gameObject;
            this.MemDropBox.DropBoxSub = base.MemWin.transform.FindChild("DropBoxMain/DropBox").gameObject;
            this.MemDropBox.BackGround = base.MemWin.transform.FindChild("DropBoxMain/DropBox/Bg").GetComponent<UISprite>();
            this.MemDropBox.CategoryBtn = base.MemWin.transform.FindChild("DropBoxMain/DropBox/Category").GetComponent<UIButton>();
            UIEventListener.Get(this.MemDropBox.CategoryBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.CategoryClick);
            this.MemDropBox.CategoryText = base.MemWin.transform.FindChild("DropBoxMain/DropBox/Category/Button_Text/Label").GetComponent<UILabel>();
            // Binds rows Drop_01 to Drop_07. Each row's parameter is its zero-based index, which
            // DropBoxClick maps through GetChangeDropNumber.
            for (int i = 0; i < 7; i++)
            {
                this.MemDropBox.DropBtn[i] = base.MemWin.transform.FindChild("DropBoxMain/DropBox/Drop_0" + (i + 1)).GetComponent<UIButton>();
                this.MemDropBox.DropText[i] = base.MemWin.transform.FindChild(string.Format("DropBoxMain/DropBox/Drop_0{0}/Button_Text/Label", i + 1)).GetComponent<UILabel>();
                UIEventListener.Get(this.MemDropBox.DropBtn[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.DropBoxClick);
                UIEventListener.Get(this.MemDropBox.DropBtn[i].gameObject).parameter = i;
            }
            this.MemItemRegister = base.MemWin.transform.FindChild("Item_Register_PopUp").gameObject;
            this.MemRegister_Left.Btn = base.MemWin.transform.FindChild("Item_Register_PopUp/RepairBtn").GetComponent<UIButton>();
            this.MemRegister_Left.Cover = base.MemWin.transform.FindChild("Item_Register_PopUp/RepairBtn/Back").gameObject;
            this.MemRegister_Left.MoneyText = base.MemWin.transform.FindChild("Item_Register_PopUp/RepairBtn/moneytext").GetComponent<UILabel>();
            this.MemRegister_Left.MoneyEffect = base.MemWin.transform.FindChild("Item_Register_PopUp/RepairBtn/cost_text").GetComponent<UILabel>();
            // Repair and register share one handler, told apart by parameter 1 and 2.
            UIEventListener.Get(this.MemRegister_Left.Btn.gameObject).onClick = new UIEventListener.VoidDelegate(this.RegisterAndRepairClick);
            UIEventListener.Get(this.MemRegister_Left.Btn.gameObject).parameter = 1;
            this.MemRegister_Right.Btn = base.MemWin.transform.FindChild("Item_Register_PopUp/RegisterBtn").GetComponent<UIButton>();
            this.MemRegister_Right.Cover = base.MemWin.transform.FindChild("Item_Register_PopUp/RegisterBtn/Back").gameObject;
            this.MemRegister_Right.MoneyText = base.MemWin.transform.FindChild("Item_Register_PopUp/RegisterBtn/moneytext").GetComponent<UILabel>();
            this.MemRegister_Right.MoneyEffect = base.MemWin.transform.FindChild("Item_Register_PopUp/RegisterBtn/cost_text").GetComponent<UILabel>();
            // This listener is attached with +=, so it is added to any delegate already on that
            // object instead of replacing it.
            UIEventListener.Get(this.MemRegister_Right.Btn.gameObject).onClick += new UIEventListener.VoidDelegate(this.RegisterAndRepairClick);
            UIEventListener.Get(this.MemRegister_Right.Btn.gameObject).parameter = 2;
            this.MemRegister_Slot.Enchant = base.MemWin.transform.FindChild("Item_Register_PopUp/Slot/enchant").GetComponent<UILabel>();
            this.MemRegister_Slot.Grade = base.MemWin.transform.FindChild("Item_Register_PopUp/Slot/Grade").GetComponent<UIImagesIcon>();
            this.MemRegister_Slot.GradeText = base.MemWin.transform.FindChild("Item_Register_PopUp/Slot/Grade/Label").GetComponent<UILabel>();
            this.MemRegister_Slot.Img = base.MemWin.transform.FindChild("Item_Register_PopUp/Slot/tex_Item").GetComponent<UITexture>();
            this.MemRegister_Info.NameDefence = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Left/Defence").GetComponent<UILabel>();
            this.MemRegister_Info.NameDefaultDefence = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Left/DefaultDefence").GetComponent<UILabel>();
            this.MemRegister_Info.Defence = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Defence").GetComponent<UILabel>();
            this.MemRegister_Info.DefaultDefence = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/DefaultDefence").GetComponent<UILabel>();
            this.MemRegister_Info.Job = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Job").GetComponent<UILabel>();
            this.MemRegister_Info.negu = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/negu").GetComponent<UILabel>();
            this.MemRegister_Info.Defaultnegu = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Defaultnegu").GetComponent<UILabel>();
            this.MemRegister_Info.Option1 = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Option1").GetComponent<UILabel>();
            this.MemRegister_Info.Option2 = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Option2").GetComponent<UILabel>();
            this.MemRegister_Info.Option3 = base.MemWin.transform.FindChild("Item_Register_PopUp/Info/Right/Option3").GetComponent<UILabel>();
            this.MemRegister_Other.ItemName = base.MemWin.transform.FindChild("Item_Register_PopUp/Titlie/ItemName").GetComponent<UILabel>();
            this.MemRegister_Other.CloseBtn = base.MemWin.transform.FindChild("Item_Register_PopUp/ClaseBtn").GetComponent<UIButton>();
            UIEventListener.Get(this.MemRegister_Other.CloseBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.RegisterClose);
            this.MemRegister_Other.MinGold = base.MemWin.transform.FindChild("Item_Register_PopUp/MoneyText1").GetComponent<UILabel>();
            this.MemRegister_Other.MaxGold = base.MemWin.transform.FindChild("Item_Register_PopUp/MoneyText2").GetComponent<UILabel>();
            this.MemRegister_Other.SaleGold = base.MemWin.transform.FindChild("Item_Register_PopUp/MoneyText3").GetComponent<UILabel>();
            // The cover sits over the price field. Tapping it runs MoneyCoverClick, which reveals
            // the input in register mode.
            this.MemRegister_Other.SaleGoldCover = base.MemWin.transform.FindChild("Item_Register_PopUp/MoneyText3Cover").gameObject;
            UIEventListener.Get(this.MemRegister_Other.SaleGoldCover.gameObject).onClick = new UIEventListener.VoidDelegate(this.MoneyCoverClick);
            // The input and the SaleGold label sit on the same object. The input takes integer
            // digits from a number pad, and every change runs ChangeRegisterMoney.
            this.MemRegister_Other.SaleGoldChange = base.MemWin.transform.FindChild("Item_Register_PopUp/MoneyText3").GetComponent<UIInput>();
            this.MemRegister_Other.SaleGoldChange.validation = UIInput.Validation.Integer;
            this.MemRegister_Other.SaleGoldChange.keyboardType = UIInput.KeyboardType.NumberPad;
            EventDelegate.Add(this.MemRegister_Other.SaleGoldChange.onChange, new EventDelegate.Callback(this.ChangeRegisterMoney));
            this.MemRegister_Other.InputMent = base.MemWin.transform.FindChild("Item_Register_PopUp/NotChangeGroup/Account2").gameObject;
            this.MemRegister_Other.AccountText = base.MemWin.transform.FindChild("Item_Register_PopUp/NotChangeGroup/Account").GetComponent<UILabel>();
            // The buy button sits inside the register panel. OpenPopup(3) shows it and
            // OpenPopup(2) hides it.
            this.MemBuyBtn = base.MemWin.transform.FindChild("Item_Register_PopUp/BuyBtn").GetComponent<UIButton>();
            UIEventListener.Get(this.MemBuyBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.BuyClick);
            // Type_2 is the purchase-result panel. Its OK button closes it and has the manager
            // drop the bought listing.
            this.MemBuyInfo.Object = base.MemWin.transform.FindChild("Type_2").gameObject;
            this.MemBuyInfo.ItemEnchant = base.MemWin.transform.FindChild("Type_2/enchant").GetComponent<UILabel>();
            this.MemBuyInfo.Grade = base.MemWin.transform.FindChild("Type_2/Grade").GetComponent<UIImagesIcon>();
            this.MemBuyInfo.GradeText = base.MemWin.transform.FindChild("Type_2/Grade/Label").GetComponent<UILabel>();
            this.MemBuyInfo.ItemImg = base.MemWin.transform.FindChild("Type_2/Item").GetComponent<UITexture>();
            this.MemBuyInfo.ItemName = base.MemWin.transform.FindChild("Type_2/ItemName").GetComponent<UILabel>();
            this.MemBuyInfo.OkBtn = base.MemWin.transform.FindChild("Type_2/ok_btn").GetComponent<UIButton>();
            UIEventListener.Get(this.MemBuyInfo.OkBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.BuyPopupClick);
        }
        /// <summary>
        /// Starts with every overlay panel and the page counter hidden. The close delegate is not
        /// registered until OpenPopup.
        /// </summary>
        public override void Open()
        {
            base.Open();
            this.MemBuyInfo.Object.SetActive(false);
            this.MemItemRegister.SetActive(false);
            this.MemDropBox.DropBoxMain.SetActive(false);
            this.Mempage.SetActive(false);
        }
        public override void Close()
        {
            base.Close();
        }
        public override void Update()
        {
        }
        /// <summary>
        /// Only touches widgets. MemRegisterMoney and MemChargeMoney are reset by SetRegisterData,
        /// not here.
        /// </summary>
        private void InitItemRegister()
        {
            this.MemRegister_Other.SaleGoldChange.value = "0";
            this.MemRegister_Other.SaleGold.text = string.Empty;
            this.MemRegister_Right.MoneyText.text = string.Empty;
            this.MemRegister_Left.MoneyText.text = string.Empty;
        }
        /// <summary>
        /// Unregisters the window close delegate added by OpenPopup and hides the panel named by
        /// MemOpenState. States 2 and 3 share the item panel. For any other state, only the
        /// delegate is removed.
        /// </summary>
        private void ClosePopup()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(base.MemWin.name);
            switch (this.MemOpenState)
            {
                case 1:
                {
                    this.MemDropBox.DropBoxMain.SetActive(false);
                    return;
                }
                case 2:
                {
                    this.MemItemRegister.SetActive(false);
                    return;
                }
                case 3:
                {
                    this.MemItemRegister.SetActive(false);
                    return;
                }
                case 4:
                {
                    this.MemBuyInfo.Object.SetActive(false);
                    return;
                }
            }
        }
        /// <summary>
        /// Registers ClosePopup as the window's close handler, hides all three panels so only one
        /// is visible, records who_ in MemOpenState and shows the matching panel. Callers fill the
        /// panel afterwards, as RecieveClickMyInvenItem and RecieveClickBuyItem do, because the
        /// Set*Data methods override some of the visibility set here. A value outside 1 to 4 leaves
        /// every panel hidden but still registers the delegate and stores the state.
        /// </summary>
        public void OpenPopup(int who_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(base.MemWin.name, new INGUICloseType.SubWindowInit(this.ClosePopup));
            this.MemDropBox.DropBoxMain.SetActive(false);
            this.MemItemRegister.SetActive(false);
            this.MemBuyInfo.Object.SetActive(false);
            this.MemOpenState = who_;
            switch (who_)
            {
                case 1:
                {
                    this.MemDropBox.DropBoxMain.SetActive(true);
                    return;
                }
                // Register mode shows the repair and register buttons instead of buy. The price
                // cover is hidden here, and SetRegisterData shows it again.
                case 2:
                {
                    this.MemItemRegister.SetActive(true);
                    this.MemBuyBtn.gameObject.SetActive(false);
                    this.MemRegister_Left.Btn.gameObject.SetActive(true);
                    this.MemRegister_Right.Btn.gameObject.SetActive(true);
                    this.MemRegister_Other.AccountText.text = COtherGameTextXml.GetInstance.GetGameTextData(699);
                    this.MemRegister_Other.SaleGoldCover.SetActive(false);
                    return;
                }
                // Buy-view mode shows only the buy button and a read-only price label under a
                // shown cover, with no input prompt.
                case 3:
                {
                    this.MemItemRegister.SetActive(true);
                    this.MemBuyBtn.gameObject.SetActive(true);
                    this.MemRegister_Left.Btn.gameObject.SetActive(false);
                    this.MemRegister_Right.Btn.gameObject.SetActive(false);
                    this.MemRegister_Other.AccountText.text = COtherGameTextXml.GetInstance.GetGameTextData(923);
                    this.MemRegister_Other.InputMent.SetActive(false);
                    this.MemRegister_Other.SaleGoldCover.SetActive(true);
                    this.MemRegister_Other.SaleGold.gameObject.SetActive(true);
                    return;
                }
                // Fills the result panel from MemBuyItem, so MemBuyItem must already hold the
                // bought listing.
                case 4:
                {
                    this.MemBuyInfo.Object.SetActive(true);
                    this.SetBuyPopUpData();
                    return;
                }
                default:
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Fills the purchase-result panel from MemBuyItem. For an item code of 0, an unknown code
        /// or a non-equipment item it does nothing, and the panel keeps whatever it last showed.
        /// </summary>
        private void SetBuyPopUpData()
        {
            if (this.MemBuyItem.itemcode_ != 0)
            {
                CBaseItem itemData = COtherXMLParser.GetInstance.GetItemData((int)this.MemBuyItem.itemcode_);
                if (itemData != null)
                {
                    CBaseItem cBaseItem = itemData;
                    if (cBaseItem as CEquipItem == null)
                    {
                        return;
                    }
                    string text = string.Empty;
                    // Enchant text appears only above 0; for example, 3 gives "+3".
                    if (this.MemBuyItem.enchant > 0)
                    {
                        text = "+" + this.MemBuyItem.enchant;
                    }
                    this.MemBuyInfo.ItemEnchant.text = text;
                    this.MemBuyInfo.ItemImg.sellectTextureNum = itemData.MemUINumber;
                    string text2 = string.Empty;
                    // Grades 0 to 3 have names. Any other grade leaves the name empty, so the
                    // title below reads "[]" followed by the item name.
                    switch (this.MemBuyItem.grade)
                    {
                        case 0:
                        {
                            text2 = COtherGameTextXml.GetInstance.GetGameTextData(1726);
                            break;
                        }
                        case 1:
                        {
                            text2 = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                            break;
                        }
                        case 2:
                        {
                            text2 = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                            break;
                        }
                        case 3:
                        {
                            text2 = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                            break;
                        }
                    }
                    this.MemBuyInfo.GradeText.text = text2;
                    // Grade 0 shows no badge. A grade g of 1 or more uses icon g - 1 and that
                    // grade's text and outline colours.
                    if (this.MemBuyItem.grade < 1)
                    {
                        this.MemBuyInfo.GradeText.gameObject.SetActive(false);
                        this.MemBuyInfo.Grade.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.MemBuyInfo.GradeText.gameObject.SetActive(true);
                        this.MemBuyInfo.Grade.gameObject.SetActive(true);
                        this.MemBuyInfo.Grade.sellectIconNum = this.MemBuyItem.grade - 1;
                        ItemGradeFontColor itemGradeFontColor = new ItemGradeFontColor();
                        this.MemBuyInfo.GradeText.color = itemGradeFontColor.GetItemGradeColor(this.MemBuyItem.grade);
                        this.MemBuyInfo.GradeText.effectColor = itemGradeFontColor.GetItemGradeOutLineColor(this.MemBuyItem.grade);
                    }
                    // The title is the grade name in brackets followed by the item name.
                    this.MemBuyInfo.ItemName.text = "[" + text2 + "]" + itemData.MemItemName;
                    return;
                }
            }
        }
        /// <summary>
        /// Forwards 1 (down) or 2 (up) to the manager, which owns the page number. This popup's own
        /// counter changes only when RecievePageNumber is called.
        /// </summary>
        private void PageClick(GameObject obj_, object para_)
        {
            int num = (int)para_;
            this.MemManager.RecievePageNumber(num);
        }
        /// <summary>
        /// Adds up the local x and y of target_ and of each ancestor, up to and including the first
        /// one whose name contains "Win", plus that ancestor's parent. Scale and rotation are
        /// ignored, and z is always 0. Example: target (10, 20), under a parent at (5, 5), under
        /// "PopupWin" at (100, 0), whose parent sits at (0, -50), gives (115, -25). target_ must
        /// have such an ancestor, and that ancestor must have a parent.
        /// </summary>
        private Vector3 ParentVector(GameObject target_)
        {
            float num = target_.transform.localPosition.x;
            float num2 = target_.transform.localPosition.y;
            Transform transform = target_.transform.parent;
            // Stops at the first ancestor whose name contains "Win". The loop body does not add
            // that ancestor, so the steps below add it and then its parent.
            for (; !transform.name.Contains("Win"); transform = transform.transform.parent)
            {
                num += transform.localPosition.x;
                num2 += transform.localPosition.y;
            }
            num += transform.localPosition.x;
            num2 += transform.localPosition.y;
            transform = transform.transform.parent;
            num += transform.localPosition.x;
            num2 += transform.localPosition.y;
            return new Vector3(num, num2, 0f);
        }
        /// <summary>
        /// Prepares the drop-down for category_: stores the category for row mapping, sets the
        /// header text, moves the list to the clicked control's position and fills the first count_
        /// rows. count_ must not exceed 7 or the length of the category's label table, or indexing
        /// throws. Making the panel visible is left to OpenPopup(1).
        /// </summary>
        public void SetDropData(int category_, string name_, int count_, GameObject obj_)
        {
            Vector3 localPosition = this.ParentVector(obj_);
            this.MemCategoryNumber = category_;
            this.MemDropBox.CategoryText.text = name_;
            this.MemDropBox.DropBoxSub.transform.localPosition = localPosition;
            // Categories 5 and higher are raised 23 units above the anchor.
            if (category_ >= 5)
            {
                this.MemDropBox.DropBoxSub.transform.localPosition = new Vector3(this.MemDropBox.DropBoxSub.transform.localPosition.x, this.MemDropBox.DropBoxSub.transform.localPosition.y + 23f, this.MemDropBox.DropBoxSub.transform.localPosition.z);
            }
            // Hides all rows first, so rows from a longer previous category do not stay visible.
            for (int i = 0; i < this.MemDropBox.DropBtn.Length; i++)
            {
                this.MemDropBox.DropBtn[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < count_; j++)
            {
                this.MemDropBox.DropBtn[j].gameObject.SetActive(true);
                this.MemDropBox.DropText[j].text = this.GetDropName(category_, j);
            }
            // Sizes the backdrop to the row count. With count_ = 4 it sits at y = -50 - 25*3 =
            // -125 with height 50*4 + 2 = 202, which is 50 units per row.
            this.MemDropBox.BackGround.transform.localPosition = new Vector3(0f, -50f + -25f * (float)(count_ - 1), 0f);
            this.MemDropBox.BackGround.height = 50 * count_ + 2;
        }
        /// <summary>
        /// Header text for a category. Each id matches row 0 of that category's label table, and an
        /// unknown category gives an empty string.
        /// </summary>
        private string GetCategoryName(int category_)
        {
            string empty = string.Empty;
            switch (category_)
            {
                case 0:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1666);
                    break;
                }
                case 1:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1595);
                    break;
                }
                case 2:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1604);
                    break;
                }
                case 3:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1576);
                    break;
                }
                case 4:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1620);
                    break;
                }
                case 5:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1563);
                    break;
                }
                case 6:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1555);
                    break;
                }
                default:
                {
                    return empty;
                }
            }
            return empty;
        }
        /// <summary>
        /// Filter value of each category's row 0, as produced by GetChangeDropNumber: 1 for job, 7
        /// for item type and 100 for categories 2 to 6. An unknown category gives 0.
        /// </summary>
        private int GetDefaultCategoryNumber(int category_)
        {
            int result = 0;
            switch (category_)
            {
                case 0:
                {
                    result = 1;
                    break;
                }
                case 1:
                {
                    result = 7;
                    break;
                }
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                {
                    result = 100;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up a row label. An unknown category gives an empty string, but a row past the
        /// category's table length throws.
        /// </summary>
        private string GetDropName(int category_, int drop_)
        {
            string empty = string.Empty;
            switch (category_)
            {
                case 0:
                {
                    empty = this.MemDropNames.Job[drop_];
                    break;
                }
                case 1:
                {
                    empty = this.MemDropNames.ItemType[drop_];
                    break;
                }
                case 2:
                {
                    empty = this.MemDropNames.Rank[drop_];
                    break;
                }
                case 3:
                {
                    empty = this.MemDropNames.Option[drop_];
                    break;
                }
                case 4:
                {
                    empty = this.MemDropNames.Enchant[drop_];
                    break;
                }
                case 5:
                {
                    empty = this.MemDropNames.SaleState[drop_];
                    break;
                }
                case 6:
                {
                    empty = this.MemDropNames.InvenType[drop_];
                    break;
                }
            }
            return empty;
        }
        /// <summary>
        /// Entry point for registering: keeps the item, opens state 2, then fills the panel. low_
        /// and high_ become the price range that RegisterAndRepairClick enforces. The order matters
        /// because SetRegisterData overrides visibility that OpenPopup(2) sets.
        /// </summary>
        public void RecieveClickMyInvenItem(COwnItem item_, uint low_, uint high_)
        {
            this.MemItemInfo = item_;
            this.OpenPopup(2);
            this.SetRegisterData(low_, high_);
        }
        /// <summary>
        /// Entry point for buying: keeps the listing, opens state 3, then fills the panel with the
        /// listing and the price range low_ to high_.
        /// </summary>
        public void RecieveClickBuyItem(_stExchangeItem_Info item_, uint low_, uint high_)
        {
            this.MemBuyItem = item_;
            this.OpenPopup(3);
            this.SetBuyData(low_, high_);
        }
        /// <summary>
        /// Fills the item panel from the listing's static item data plus its own enchant, grade,
        /// options and price. An unknown or non-equipment item code returns early, and the panel
        /// stays open with its earlier contents.
        /// </summary>
        private void SetBuyData(uint low_, uint high_)
        {
            CBaseItem itemData = COtherXMLParser.GetInstance.GetItemData((int)this.MemBuyItem.itemcode_);
            if (itemData != null)
            {
                CEquipItem equipItem = itemData as CEquipItem;
                if (equipItem == null)
                {
                    return;
                }
                // The job code indexes InvenType: 0 gives that table's own first label, and 1 to 4
                // give the job names.
                int num = Convert.ToInt32(itemData.MemJobCode);
                this.MemRegister_Info.Job.text = this.MemDropNames.InvenType[num];
                // A listing always shows durability as 5 of 5.
                this.MemRegister_Info.negu.text = "5";
                this.MemRegister_Info.Defaultnegu.text = "/5";
                this.MemRegister_Info.Option1.text = this.GetOptionName(this.MemBuyItem.itemopcode1, this.MemBuyItem.valueprob1);
                this.MemRegister_Info.Option2.text = this.GetOptionName(this.MemBuyItem.itemopcode2, this.MemBuyItem.valueprob2);
                this.MemRegister_Info.Option3.text = this.GetOptionName(this.MemBuyItem.itemopcode3, this.MemBuyItem.valueprob3);
                // Weapons show attack and everything else shows defence. The total is base +
                // enchant × per-enchant bonus + flat bonus, for example 100 + 3 × 10 + 5 = 135,
                // while the default label shows the base alone.
                if (equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
                {
                    this.MemRegister_Info.DefaultDefence.text = equipItem.MemEquipStats.MemAttack.ToString();
                    int num2 = equipItem.MemEquipStats.MemAttack + (int)this.MemBuyItem.enchant * (int)equipItem.MemEquipStats.MemEnchantAttack + (int)equipItem.MemEquipStats.MemPlusAttack;
                    this.MemRegister_Info.Defence.text = num2.ToString();
                    this.MemRegister_Info.NameDefaultDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1429);
                    this.MemRegister_Info.NameDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1696);
                }
                else
                {
                    this.MemRegister_Info.DefaultDefence.text = ((int)equipItem.MemEquipStats.MemDefence).ToString();
                    int num3 = (int)equipItem.MemEquipStats.MemDefence + (int)this.MemBuyItem.enchant * (int)equipItem.MemEquipStats.MemEnchanDefence + (int)equipItem.MemEquipStats.MemPlusDefence;
                    this.MemRegister_Info.Defence.text = num3.ToString();
                    this.MemRegister_Info.NameDefaultDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1428);
                    this.MemRegister_Info.NameDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1674);
                }
                string text = string.Empty;
                if (this.MemBuyItem.enchant > 0)
                {
                    text = "+" + this.MemBuyItem.enchant;
                }
                this.MemRegister_Slot.Enchant.text = text;
                this.MemRegister_Slot.Img.sellectTextureNum = itemData.MemUINumber;
                string text2 = string.Empty;
                switch (this.MemBuyItem.grade)
                {
                    case 0:
                    {
                        text2 = COtherGameTextXml.GetInstance.GetGameTextData(1726);
                        break;
                    }
                    case 1:
                    {
                        text2 = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                        break;
                    }
                    case 2:
                    {
                        text2 = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                        break;
                    }
                    case 3:
                    {
                        text2 = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                        break;
                    }
                }
                this.MemRegister_Slot.GradeText.text = text2;
                if (this.MemBuyItem.grade < 1)
                {
                    this.MemRegister_Slot.GradeText.gameObject.SetActive(false);
                    this.MemRegister_Slot.Grade.gameObject.SetActive(false);
                }
                else
                {
                    this.MemRegister_Slot.GradeText.gameObject.SetActive(true);
                    this.MemRegister_Slot.Grade.gameObject.SetActive(true);
                    this.MemRegister_Slot.Grade.sellectIconNum = this.MemBuyItem.grade - 1;
                    ItemGradeFontColor itemGradeFontColor = new ItemGradeFontColor();
                    this.MemRegister_Slot.GradeText.color = itemGradeFontColor.GetItemGradeColor(this.MemBuyItem.grade);
                    this.MemRegister_Slot.GradeText.effectColor = itemGradeFontColor.GetItemGradeOutLineColor(this.MemBuyItem.grade);
                }
                this.MemRegister_Other.ItemName.text = "[" + text2 + "]" + itemData.MemItemName;
                // Limits and the listing price are shown comma-formatted; for example, 1234567
                // becomes "1,234,567".
                this.MemRegister_Other.MinGold.text = this.ChangeGoldText(low_);
                this.MemRegister_Other.MaxGold.text = this.ChangeGoldText(high_);
                this.MemRegister_Other.SaleGold.text = this.ChangeGoldText(this.MemBuyItem.saleprice_);
            }
        }
        /// <summary>
        /// Fills the item panel from the inventory item, then resets price entry: empty input,
        /// prompt shown, fee 0, money fields 0, and the price label hidden behind its cover.
        /// Returns early for non-equipment items, leaving the panel texts from before.
        /// </summary>
        private void SetRegisterData(uint low_, uint high_)
        {
            CBaseItem memBaseItem = this.MemItemInfo.MemBaseItem;
            CEquipItem equipItem = memBaseItem as CEquipItem;
            if (equipItem == null)
            {
                return;
            }
            int num = Convert.ToInt32(this.MemItemInfo.MemBaseItem.MemJobCode);
            this.MemRegister_Info.Job.text = this.MemDropNames.InvenType[num];
            // Durability is shown out of 5, which SetDurability and RegisterAndRepairClick treat
            // as full.
            this.MemRegister_Info.negu.text = this.MemItemInfo.MemDurability.ToString();
            this.MemRegister_Info.Defaultnegu.text = "/5";
            this.MemRegister_Info.Option1.text = this.GetOptionName(this.MemItemInfo.MemItemslot1, this.MemItemInfo.MemItemslotvlue1);
            this.MemRegister_Info.Option2.text = this.GetOptionName(this.MemItemInfo.MemItemslot2, this.MemItemInfo.MemItemslotvlue2);
            this.MemRegister_Info.Option3.text = this.GetOptionName(this.MemItemInfo.MemItemslot3, this.MemItemInfo.MemItemslotvlue3);
            if (equipItem.MemEquipType == CBaseItem.eEquipType.WEAPON)
            {
                this.MemRegister_Info.DefaultDefence.text = equipItem.MemEquipStats.MemAttack.ToString();
                // Same total as in SetBuyData, using the item's enchant level. The product is
                // widened to long before being cast back to int.
                int num2 = equipItem.MemEquipStats.MemAttack + (int)((long)(ulong)this.MemItemInfo.MemEnchantSlot * equipItem.MemEquipStats.MemEnchantAttack) + (int)equipItem.MemEquipStats.MemPlusAttack;
                this.MemRegister_Info.Defence.text = num2.ToString();
                this.MemRegister_Info.NameDefaultDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1429);
                this.MemRegister_Info.NameDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1696);
            }
            else
            {
                this.MemRegister_Info.DefaultDefence.text = ((int)equipItem.MemEquipStats.MemDefence).ToString();
                int num3 = (int)equipItem.MemEquipStats.MemDefence + (int)((long)(ulong)this.MemItemInfo.MemEnchantSlot * equipItem.MemEquipStats.MemEnchanDefence) + (int)equipItem.MemEquipStats.MemPlusDefence;
                this.MemRegister_Info.Defence.text = num3.ToString();
                this.MemRegister_Info.NameDefaultDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1428);
                this.MemRegister_Info.NameDefence.text = COtherGameTextXml.GetInstance.GetGameTextData(1674);
            }
            string text = string.Empty;
            if (this.MemItemInfo.MemEnchantSlot > 0u)
            {
                text = "+" + this.MemItemInfo.MemEnchantSlot;
            }
            this.MemRegister_Slot.Enchant.text = text;
            this.MemRegister_Slot.Img.sellectTextureNum = this.MemItemInfo.MemBaseItem.MemUINumber;
            string text2 = string.Empty;
            switch (this.MemItemInfo.MemGrade)
            {
                case 0:
                {
                    text2 = COtherGameTextXml.GetInstance.GetGameTextData(1726);
                    break;
                }
                case 1:
                {
                    text2 = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                    break;
                }
                case 2:
                {
                    text2 = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                    break;
                }
                case 3:
                {
                    text2 = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                    break;
                }
            }
            this.MemRegister_Other.ItemName.text = "[" + text2 + "]" + this.MemItemInfo.MemBaseItem.MemItemName;
            this.MemRegister_Slot.GradeText.text = text2;
            // Grade 0 hides the badge. A grade g of 1 or more selects icon g - 1.
            if (this.MemItemInfo.MemGrade < 1)
            {
                this.MemRegister_Slot.GradeText.gameObject.SetActive(false);
                this.MemRegister_Slot.Grade.gameObject.SetActive(false);
            }
            else
            {
                this.MemRegister_Slot.GradeText.gameObject.SetActive(true);
                this.MemRegister_Slot.Grade.gameObject.SetActive(true);
                this.MemRegister_Slot.Grade.sellectIconNum = this.MemItemInfo.MemGrade - 1;
            }
            // The limits go into the labels as formatted text, which RegisterAndRepairClick and
            // MoneyCoverClick later parse back with ChangeGoldInteger.
            this.MemRegister_Other.MinGold.text = this.ChangeGoldText(low_);
            this.MemRegister_Other.MaxGold.text = this.ChangeGoldText(high_);
            this.MemRegister_Other.SaleGold.text = string.Empty;
            this.MemRegister_Other.SaleGoldChange.value = string.Empty;
            this.MemRegister_Other.InputMent.SetActive(true);
            this.MemRegister_Right.MoneyText.text = "0";
            // SetDurability sets the covers from durability first, and the line after the resets
            // shows the price cover again, so the price stays covered until MoneyCoverClick.
            this.SetDurability();
            // Cleared so the previous item's price and fee do not carry into this registration.
            this.MemRegisterMoney = 0u;
            this.MemChargeMoney = 0u;
            this.MemBeforeMoney = 0u;
            this.MemRegister_Other.SaleGoldCover.SetActive(true);
            this.MemRegister_Other.SaleGold.gameObject.SetActive(false);
        }
        /// <summary>
        /// Sets the repair cost text and the covers from durability. At 5 or more the cost reads 0,
        /// the repair button's cover is shown and the price cover is hidden. Below 5 the cost is
        /// grade × (5 - durability)² × 200; for example, grade 2 at durability 3 gives 2 × 4 × 200
        /// = 1600, and the repair cover is hidden. The register button's cover is shown in both
        /// cases.
        /// </summary>
        private void SetDurability()
        {
            CBaseItem memBaseItem = this.MemItemInfo.MemBaseItem;
            CEquipItem equipItem = memBaseItem as CEquipItem;
            if (equipItem == null)
            {
                return;
            }
            if (this.MemItemInfo.MemDurability >= 5)
            {
                this.MemRegister_Left.MoneyText.text = "0";
                this.MemRegister_Left.Cover.SetActive(true);
                this.MemRegister_Right.Cover.SetActive(true);
                this.MemRegister_Other.SaleGoldCover.SetActive(false);
                return;
            }
            // RegisterAndRepairClick recomputes this same amount when repairing, so the two
            // formulas must stay equal.
            this.MemRegister_Left.MoneyText.text = ComputeMoney.GetInstance.Getmoney(equipItem.MemEquipStats.MemGrade * ((5 - this.MemItemInfo.MemDurability) * (5 - this.MemItemInfo.MemDurability)) * 200);
            this.MemRegister_Left.Cover.SetActive(false);
            this.MemRegister_Right.Cover.SetActive(true);
            this.MemRegister_Other.SaleGoldCover.SetActive(true);
        }
        /// <summary>
        /// Parses a formatted amount by dropping commas; for example, "1,234,567" becomes 1234567.
        /// Convert.ToUInt32 throws on an empty string, on letters, or on a value above 4294967295.
        /// </summary>
        private uint ChangeGoldInteger(string text_)
        {
            string[] array = text_.Split(new char[]
            {
                ','
            });
            string empty = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                empty += array[i];
            }
            return Convert.ToUInt32(empty);
        }
        /// <summary>
        /// Formats an amount with a comma every three digits. Values up to 999 come back as plain
        /// digits.
        /// </summary>
        private string ChangeGoldText(uint gold_)
        {
            string text = string.Empty;
            char[] array = null;
            List<char> list = new List<char>();
            if (gold_ > 999u)
            {
                array = gold_.ToString().ToCharArray();
                int num = 0;
                // Walks the digits right to left and counts positions. When the count reaches a
                // multiple of 4 it inserts a comma and counts the comma too, so a comma lands
                // before every fourth digit. For 1234567 the reversed list is
                // 7,6,5,',',4,3,2,',',1, and reading it backwards gives "1,234,567".
                for (int i = array.Length - 1; i >= 0; i--)
                {
                    num++;
                    if (num % 4 == 0)
                    {
                        list.Add(',');
                        num++;
                    }
                    list.Add(array[i]);
                }
                for (int j = list.Count - 1; j >= 0; j--)
                {
                    text += list[j];
                }
            }
            else
            {
                text = gold_.ToString();
            }
            return text;
        }
        /// <summary>
        /// True only if every character is a digit 0 to 9, so a minus sign fails. An empty string
        /// passes.
        /// </summary>
        private bool ChangeGoldCheck(string text_)
        {
            char[] array = text_.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] < '0' || array[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Runs on every change of the price input and updates the price, the fee and their labels.
        /// Empty input means a price of 0. Input longer than nine characters is clamped to
        /// 999,999,999 and returns early, keeping the previous price and fee. Any non-digit shows a
        /// notice and restores the last valid price. Nine digits always fit in a uint, so the parse
        /// below cannot overflow.
        /// </summary>
        private void ChangeRegisterMoney()
        {
            uint num = 0u;
            if (this.MemRegister_Other.SaleGoldChange.value != string.Empty)
            {
                if (this.MemRegister_Other.SaleGoldChange.value.Length > 9)
                {
                    this.MemRegister_Other.SaleGoldChange.value = "999999999";
                    this.MemRegister_Other.SaleGold.text = this.ChangeGoldText(999999999u);
                    return;
                }
                if (this.ChangeGoldCheck(this.MemRegister_Other.SaleGoldChange.value))
                {
                    num = this.ChangeGoldInteger(this.MemRegister_Other.SaleGoldChange.value);
                    this.MemBeforeMoney = num;
                }
                else
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1224));
                    this.MemRegister_Other.SaleGoldChange.value = this.MemBeforeMoney.ToString();
                    this.MemRegister_Other.SaleGold.text = this.ChangeGoldText(this.MemBeforeMoney);
                    return;
                }
            }
            this.MemRegister_Other.SaleGold.text = this.ChangeGoldText(num);
            this.MemRegisterMoney = num;
            // The fee is 5 per whole 100 of the price, rounded down: 12,345 gives 123 × 5 = 615,
            // and any price under 100 gives 0.
            uint num2 = this.MemRegisterMoney / 100u;
            this.MemChargeMoney = num2 * 5u;
            this.MemRegister_Right.MoneyText.text = this.ChangeGoldText(this.MemChargeMoney);
        }
        /// <summary>
        /// Applies a completed repair: shows a notice, sets durability to full locally and
        /// refreshes the label. SetDurability then zeroes the repair cost and hides the price
        /// cover, and the last line shows that cover again, so the price still needs
        /// MoneyCoverClick.
        /// </summary>
        public void ItemRepair()
        {
            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1185));
            this.MemItemInfo.MemDurability = 5;
            this.MemRegister_Info.negu.text = this.MemItemInfo.MemDurability.ToString();
            this.SetDurability();
            this.MemRegister_Other.SaleGoldCover.SetActive(true);
        }
        /// <summary>
        /// Parameter 1 repairs and parameter 2 registers the item in MemItemInfo; with no item, the
        /// click does nothing. Each branch checks durability and gold locally before sending a
        /// request through FrmClient. If gold is short, it closes this popup and opens a small
        /// GOLDMOVE popup instead.
        /// </summary>
        private void RegisterAndRepairClick(GameObject obj_, object para_)
        {
            int num = (int)para_;
            if (this.MemItemInfo == null)
            {
                return;
            }
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            switch (num)
            {
                case 1:
                {
                    // Repair is allowed only below full durability. The cost is recomputed with
                    // SetDurability's formula and parsed from its text with the commas removed.
                    if (this.MemItemInfo.MemDurability >= 5)
                    {
                        return;
                    }
                    CBaseItem memBaseItem = this.MemItemInfo.MemBaseItem;
                    CEquipItem equipItem = memBaseItem as CEquipItem;
                    if (equipItem == null)
                    {
                        return;
                    }
                    string text = ComputeMoney.GetInstance.Getmoney(equipItem.MemEquipStats.MemGrade * ((5 - this.MemItemInfo.MemDurability) * (5 - this.MemItemInfo.MemDurability)) * 200);
                    uint num2 = this.ChangeGoldInteger(text);
                    if (CPlayerManager.GetInstance.MyPlayerData.GetMoney() < (long)((ulong)num2))
                    {
                        this.ClosePopup();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, null);
                        return;
                    }
                    FrmClient.GetInstance.OnRepairItem(this.MemItemInfo.MemItemIndex);
                    break;
                }
                case 2:
                {
                    // Registering needs full durability, a price of at least 1, enough gold for
                    // the fee and a price inside the range parsed back from the limit labels. The
                    // first check that fails stops the click.
                    if (this.MemItemInfo.MemDurability < 5)
                    {
                        return;
                    }
                    if (1u > this.MemRegisterMoney)
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1163));
                        return;
                    }
                    if (CPlayerManager.GetInstance.MyPlayerData.GetMoney() < (long)((ulong)this.MemChargeMoney))
                    {
                        this.ClosePopup();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, null);
                        return;
                    }
                    uint num3 = this.ChangeGoldInteger(this.MemRegister_Other.MinGold.text);
                    uint num4 = this.ChangeGoldInteger(this.MemRegister_Other.MaxGold.text);
                    // A price below the minimum and a price above the maximum show the same
                    // message.
                    if (this.MemRegisterMoney < num3)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(840), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
                        return;
                    }
                    if (this.MemRegisterMoney > num4)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(840), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
                        return;
                    }
                    // The loading indicator stays up until ReceiveRegister closes it.
                    CNGUIMngr.GetInstance.OpenSmallLoad();
                    FrmClient.GetInstance.MarketRegister(this.MemItemInfo.MemItemIndex, this.MemRegisterMoney, this.MemChargeMoney);
                    break;
                }
            }
        }
        /// <summary>
        /// Applies a completed registration: hides the loading indicator, asks the manager for its
        /// sale list again and closes the panel through RegisterClose, which also plays the close
        /// sound and clears the price texts.
        /// </summary>
        public void ReceiveRegister()
        {
            CNGUIMngr.GetInstance.CloseSmallLoad();
            this.MemManager.REQSaleDataList();
            this.RegisterClose(null, null);
        }
        /// <summary>
        /// Counts options up to the first zero code, so (5, 0, 3) gives 1 and (5, 2, 3) gives 3.
        /// </summary>
        private byte GetOptionCount(byte code1_, byte code2_, byte code3_)
        {
            if (code1_ == 0)
            {
                return 0;
            }
            if (code2_ == 0)
            {
                return 1;
            }
            if (code3_ == 0)
            {
                return 2;
            }
            return 3;
        }
        /// <summary>
        /// Builds an option line from its name followed directly by the value, with no separator.
        /// Code 0 gives "-" and no value. Codes 1 to 3 add the plain value, and codes 4 and up add
        /// a percent sign; for example, code 5 with value 7 ends in "7%". Codes above 8 have no
        /// name, so only the value and "%" appear.
        /// </summary>
        private string GetOptionName(byte code_, uint value_)
        {
            string empty = string.Empty;
            switch (code_)
            {
                case 0:
                {
                    empty = "-";
                    break;
                }
                case 1:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1643);
                    break;
                }
                case 2:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1615);
                    break;
                }
                case 3:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1593);
                    break;
                }
                case 4:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1521);
                    break;
                }
                case 5:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1596);
                    break;
                }
                case 6:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1531);
                    break;
                }
                case 7:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1326);
                    break;
                }
                case 8:
                {
                    empty = COtherGameTextXml.GetInstance.GetGameTextData(1358);
                    break;
                }
            }
            string text = string.Empty;
            if (code_ <= 0)
            {
                text = string.Empty;
            }
            else
            {
                text = value_.ToString();
                if (code_ >= 4)
                {
                    text += "%";
                }
            }
            return empty + text;
        }
        /// <summary>
        /// Shows the counter as "now / max", for example "2 / 5", only when there are at least two
        /// pages. Otherwise it hides the counter.
        /// </summary>
        public void RecievePageNumber(int now_, int max_)
        {
            if (max_ > 1)
            {
                this.Mempage.SetActive(true);
                this.MemPageText.text = now_.ToString() + " / " + max_.ToString();
            }
            else
            {
                this.Mempage.SetActive(false);
            }
        }
        /// <summary>
        /// Clicking the backdrop closes whichever panel MemOpenState names.
        /// </summary>
        private void BackGroundClick(GameObject obj_, object para_)
        {
            this.ClosePopup();
        }
        /// <summary>
        /// Clicking the header of the open drop-down closes it without sending a selection.
        /// </summary>
        private void CategoryClick(GameObject obj_, object para_)
        {
            this.ClosePopup();
        }
        /// <summary>
        /// Turns a drop-down row into the filter value sent to the manager, based on
        /// MemCategoryNumber. Job rows 0 to 3 give 1 to 4. Item type row 0 gives 7, and any other
        /// row gives 6. Rank row 0 gives 100, and row r gives r - 1. Categories 3 to 6 give 100 for
        /// row 0 and the row itself otherwise. An unknown category gives 0.
        /// </summary>
        private int GetChangeDropNumber(int drop_)
        {
            int result = 0;
            switch (this.MemCategoryNumber)
            {
                case 0:
                {
                    result = drop_ + 1;
                    break;
                }
                case 1:
                {
                    if (drop_ == 0)
                    {
                        result = 7;
                        break;
                    }
                    result = 6;
                    break;
                }
                case 2:
                {
                    if (drop_ == 0)
                    {
                        result = 100;
                        break;
                    }
                    result = drop_ - 1;
                    break;
                }
                case 3:
                case 4:
                case 5:
                case 6:
                {
                    if (drop_ == 0)
                    {
                        result = 100;
                        break;
                    }
                    result = drop_;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Closes the result panel and has the manager remove the bought listing by its exchange
        /// key.
        /// </summary>
        private void BuyPopupClick(GameObject obj_, object para_)
        {
            this.ClosePopup();
            this.MemManager.BuyDataDelete(this.MemBuyItem.exchangepk_);
        }
        /// <summary>
        /// Acts only in register mode. Below full durability it shows a notice and keeps the price
        /// covered. Otherwise it uncovers the price input and the register button and pre-fills the
        /// minimum price, formatted in the label and as raw digits in the input.
        /// </summary>
        private void MoneyCoverClick(GameObject obj_, object para_)
        {
            if (this.MemOpenState == 2)
            {
                if (this.MemItemInfo.MemDurability < 5)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1132));
                    return;
                }
                this.MemRegister_Other.InputMent.SetActive(false);
                this.MemRegister_Other.SaleGoldCover.SetActive(false);
                this.MemRegister_Right.Cover.SetActive(false);
                this.MemRegister_Other.SaleGold.gameObject.SetActive(true);
                this.MemRegister_Other.SaleGold.text = this.ChangeGoldText(this.ChangeGoldInteger(this.MemRegister_Other.MinGold.text));
                // The input gets unformatted digits because ChangeGoldCheck rejects commas.
                this.MemRegister_Other.SaleGoldChange.value = this.ChangeGoldInteger(this.MemRegister_Other.MinGold.text).ToString();
            }
        }
        /// <summary>
        /// Checks gold against the listing price, then the inventory count against Global's
        /// Inventory value. Only when both pass does it show the loading indicator and send the
        /// purchase. A full inventory hands over to the manager's inventory popup without sending
        /// anything.
        /// </summary>
        private void BuyClick(GameObject obj_, object para_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            if (CPlayerManager.GetInstance.MyPlayerData.GetMoney() < (long)((ulong)this.MemBuyItem.saleprice_))
            {
                this.ClosePopup();
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, null);
                return;
            }
            if (CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
            {
                this.MemManager.MoveInventoryPopUp();
                return;
            }
            CNGUIMngr.GetInstance.OpenSmallLoad();
            FrmClient.GetInstance.MarketItemBuy(this.MemBuyItem.exchangepk_, this.MemBuyItem.saleprice_);
        }
        /// <summary>
        /// Applies a completed purchase: hides the loading indicator, closes the buy-view panel and
        /// opens the result panel, which reads the still-stored MemBuyItem.
        /// </summary>
        public void ReceiveItemBuy()
        {
            CNGUIMngr.GetInstance.CloseSmallLoad();
            this.RegisterClose(null, null);
            this.OpenPopup(4);
        }
        /// <summary>
        /// Also the item panel's close button handler. It plays the close sound, closes the current
        /// panel and clears the price texts.
        /// </summary>
        public void RegisterClose(GameObject obj_, object para_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");
            this.ClosePopup();
            this.InitItemRegister();
        }
        /// <summary>
        /// Closes the drop-down, then sends the category, the row's filter value and its label to
        /// the manager. MemCategoryNumber still holds the category set by SetDropData.
        /// </summary>
        private void DropBoxClick(GameObject obj_, object para_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            this.ClosePopup();
            int num = (int)para_;
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(num), this.GetDropName(this.MemCategoryNumber, num));
        }
        /// <summary>
        /// Restores the first five filters from the player's saved exchange settings, sending each
        /// to the manager as if its row had been picked. MemCategoryNumber is set before each send
        /// because GetChangeDropNumber reads it, and it is left at 4 afterwards. Categories 5 and 6
        /// are not restored here.
        /// </summary>
        public void SetLoadDataDrop()
        {
            int category_ = 0;
            this.MemCategoryNumber = 0;
            // The job row is the saved job minus 1, which maps back to the saved job; for example,
            // 3 gives row 2 and value 3. The saved job must be 1 to 4 to index the job labels.
            category_ = (int)(CPlayerManager.GetInstance.ExchangeJob - 1);
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(category_), this.GetDropName(this.MemCategoryNumber, category_));
            this.MemCategoryNumber = 1;
            // A saved type of 7 selects row 0 (value 7); any other type selects row 1 (value 6).
            if (CPlayerManager.GetInstance.ExchangeType == 7)
            {
                category_ = 0;
            }
            else
            {
                category_ = 1;
            }
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(category_), this.GetDropName(this.MemCategoryNumber, category_));
            this.MemCategoryNumber = 2;
            // A saved rank of 100 or more selects row 0 (value 100). Otherwise the row is rank +
            // 1, which maps back to the rank; for example, 2 gives row 3 and value 2.
            if (CPlayerManager.GetInstance.ExchangeRank >= 100)
            {
                category_ = 0;
            }
            else
            {
                category_ = (int)(CPlayerManager.GetInstance.ExchangeRank + 1);
            }
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(category_), this.GetDropName(this.MemCategoryNumber, category_));
            this.MemCategoryNumber = 3;
            // A saved option of 100 or more selects row 0 (value 100). Otherwise the row is option
            // + 1 and is sent as value option + 1; for example, 2 gives row 3 and value 3.
            if (CPlayerManager.GetInstance.ExchangeOption >= 100)
            {
                category_ = 0;
            }
            else
            {
                category_ = (int)(CPlayerManager.GetInstance.ExchangeOption + 1);
            }
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(category_), this.GetDropName(this.MemCategoryNumber, category_));
            this.MemCategoryNumber = 4;
            // A saved enchant of 100 or more selects row 0. Otherwise the row is enchant - 4,
            // which is also the value sent; for example, 7 gives row 3, label "+7" and value 3.
            if (CPlayerManager.GetInstance.ExchangeEnchant >= 100)
            {
                category_ = 0;
            }
            else
            {
                category_ = (int)(CPlayerManager.GetInstance.ExchangeEnchant - 4);
            }
            this.MemManager.SendSelectDropData(this.MemCategoryNumber, this.GetChangeDropNumber(category_), this.GetDropName(this.MemCategoryNumber, category_));
        }
    }
}
