/*
 * Drives the inventory popup for material items: Init binds the label, texture and button children
 * once, and SetData fills and arranges the popup for one owned item before showing it. Every
 * button click goes through Count, which tells buttons apart by GameObject name and sends sell or
 * combine requests to the server, opens the shop, or hands off to the hidden-request flow. A
 * combine sets MemUpDate and MemEftUpDate. UpDate then keeps the mix effect visible until
 * SetUpDate(false). After that it waits for the shared timer to reach one second, closes, and
 * shows the result for the item given through SetMixItem. Close and FirstInit both hide the popup
 * and reset the counter and effect flags.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 인벤토리 재료아이템 팝업
    /// </summary>
    public class CGUIInventoryMaterialPopup
    {
        /// <summary>
        /// Root of the popup; its name is also the key under which Close is registered with
        /// CNGUIMngr.
        /// </summary>
        private GameObject MemObj;
        private UILabel MemName;
        private UILabel MemText;

        /// <summary>
        /// Item picture; SetData chooses which texture it shows by assigning the item's UI number
        /// to sellectTextureNum.
        /// </summary>
        private UITexture MemInfoTexture;
        private UILabel MemMoney;
        private UILabel MemItemCount;

        /// <summary>
        /// The sale, mix, move and OK buttons all route to Count, and the help button routes to
        /// OpenHelpPopup; SetData shows, hides and moves them per item.
        /// </summary>
        private UIButton MemSaleBtn;
        private UIButton MemMixBtn;
        private UIButton MemMoveBtn;
        private UIButton MemOkBtn;
        private UIButton MemHelpBtn;

        /// <summary>
        /// Caption of the move button, rewritten by SetData with the shop or hidden-request
        /// destination text.
        /// </summary>
        private UILabel MemMoveBtnText;

        /// <summary>
        /// Mix effect shown while a combine is pending, and the coin effect shown after a sale;
        /// both are found by scene path in Init, not under the popup.
        /// </summary>
        private GameObject MemEft;
        private GameObject MemGoldInEffect;

        /// <summary>
        /// Units of item 10701 used up per combine; the mix handler rounds the owned count down to
        /// a multiple of this.
        /// </summary>
        private const int MemMixIFlour_temCount = 10;
        /// <summary>
        /// Units of item 10702 used up per combine, used the same way as the constant above.
        /// </summary>
        private const int MemMixIBar_temCount = 5;

        /// <summary>
        /// 0 is the sell view (sale and OK only) and 1 is the detail view; pressing sale in view 1
        /// switches to view 0.
        /// </summary>
        private int MemType;
        /// <summary>
        /// Quantity chosen with the -, + and +5 steps in ChangeCount; it starts at 1 and goes back
        /// to 1 on Close and FirstInit.
        /// </summary>
        private byte MemCountNum = 1;
        /// <summary>
        /// Seconds summed by UpDate; it is reset only when UpDate closes the popup, so the
        /// one-second wait counts from the last reset and not from when MemUpDate turned false.
        /// </summary>
        private float MemShowTime = 0f;

        private COwnItem MemData = new COwnItem();

        /// <summary>
        /// While true, UpDate keeps the mix effect on; a combine sets it, and SetUpDate(false) lets
        /// UpDate finish the combine.
        /// </summary>
        private bool MemUpDate = true;
        private bool MemEftUpDate = false;
        /// <summary>
        /// Item shown in the combine result popup; it must be given through SetMixItem before
        /// UpDate reaches its one-second close.
        /// </summary>
        private COwnItem MemMixItem;

        #region Method

        // ----------------------------------------------------
        /// <summary>
        /// Init
        /// </summary>
        /// <param name="obj_">obj</param>
        // ----------------------------------------------------
        public void Init(Transform obj_)
        {
            // Must run before SetData or Close, since every field used there is assigned here; a
            // missing child path throws when GetComponent is called on the null result.
            MemObj = obj_.gameObject;

            MemName = obj_.FindChild("name").GetComponent<UILabel>();
            MemText = obj_.FindChild("explain").GetComponent<UILabel>();

            MemInfoTexture = obj_.FindChild("Info/tex_Item").GetComponent<UITexture>();
            MemMoney = obj_.FindChild("moneyBg/moneytext").GetComponent<UILabel>();
            MemItemCount = obj_.FindChild("Count").GetComponent<UILabel>();

            MemSaleBtn = obj_.FindChild("saleBtn").GetComponent<UIButton>();
            // Button captions come from the game text table by id; the move button's caption is
            // left for SetData because it depends on the item.
            MemSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1915);
            UIEventListener.Get(MemSaleBtn.gameObject).onClick = Count;

            MemMixBtn = obj_.FindChild("mixBtn").GetComponent<UIButton>();
            MemMixBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1925);
            UIEventListener.Get(MemMixBtn.gameObject).onClick = Count;

            MemOkBtn = obj_.FindChild("OkBtn").GetComponent<UIButton>();
            MemOkBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1901);
            UIEventListener.Get(MemOkBtn.gameObject).onClick = Count;

            MemMoveBtn = obj_.FindChild("MoveBtn").GetComponent<UIButton>();
            UIEventListener.Get(MemMoveBtn.gameObject).onClick = Count;
            MemMoveBtnText = MemMoveBtn.transform.FindChild("text").GetComponent<UILabel>();

            MemHelpBtn = obj_.FindChild("HelpBtn").GetComponent<UIButton>();
            UIEventListener.Get(MemHelpBtn.gameObject).onClick = OpenHelpPopup;


            // GameObject.Find returns null when this scene path is missing, so these two lines
            // throw unless the effect container exists under the UI root.
            MemEft = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-mixbefore01").gameObject;
            MemGoldInEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinin01").gameObject;
        }


        // ----------------------------------------------------
        /// <summary>
        /// OpenHelpPopup
        /// </summary>
        /// <param name="obj_">obj_</param>
        /// <param name="data_">data_</param>
        // ----------------------------------------------------
        
        private void OpenHelpPopup(GameObject obj_, object data_)
        {
            // Shows help for whatever CGUIHelpMngr.InvenState was last set to by SetData.
            CGUIHelpMngr.GetInstance.OpenHelpPopup();
        }



        // ----------------------------------------------------
        /// <summary>
        /// SetData
        /// </summary>
        /// <param name="type_">type_</param>
        /// <param name="data_">data_</param>
        // ----------------------------------------------------
        public void SetData(int type_, COwnItem data_)
        {
            // Registers Close under the popup's name so the GUI manager can close it; Close
            // removes the same key.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name, Close);

            MemObj.SetActive(true);
            CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eItem_material_PopUp);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);

            // Hides a coin effect left on from an earlier sale, so it does not carry into this
            // item.
            if (null != MemGoldInEffect)
            {
                if (MemGoldInEffect.activeInHierarchy)
                {
                    MemGoldInEffect.SetActive(false);
                }
            }
            

            // 포지션값 나빠서 강제 변경
            MemEft.transform.localPosition = new Vector3(-195f, 65f, 0f);

            // Clears the new-item mark on the inventory entry with the same item index, then
            // re-selects the scroll view at its saved position.
            if (data_.MemNewItem)
            {
                foreach (KeyValuePair<uint, COwnItem> data in CInventoryManager.GetInstance.MemInven.MemInven)
                {
                    // Once the matching entry is cleared, this check skips the remaining entries
                    // if that entry is data_ itself.
                    if (!data_.MemNewItem)
                        continue;
                    if (data_.MemItemIndex == data.Value.MemItemIndex)
                    {
                        data.Value.MemNewItem = false;
                        CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetItmeCount());
                    }
                }
            }
            // The view type and item are stored before the fields are filled, because Count later
            // sells or combines MemData and branches on MemType.
            MemType = type_;
            MemData = data_;

            // The sell view shows the whole stack: the price is sale proceeds times the owned
            // count, and text 1077 is formatted with the count and the name.
            if (MemType == 0)
            {
                MemItemCount.text = data_.MemCount.ToString();
                MemMoney.text = ComputeMoney.GetInstance.Getmoney(data_.MemBaseItem.MemSaleProceeds * data_.MemCount);
                MemName.text = data_.MemBaseItem.MemItemName;
                MemText.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1077), data_.MemCount, data_.MemBaseItem.MemItemName);

                MemInfoTexture.sellectTextureNum = data_.MemBaseItem.MemUINumber;

                MemMixBtn.gameObject.SetActive(false);
                MemMoveBtn.gameObject.SetActive(false);

                // With only two buttons visible, OK and sale sit at ±80 on x; the three-button
                // layouts below use ±160.
                MemOkBtn.transform.localPosition = new Vector3(80f, -108f, 0f);
                MemSaleBtn.transform.localPosition = new Vector3(-80f, -108f, 0f);
            }
            else if (MemType == 1)
            {
                // The branches below adjust these two buttons in order, and later checks override
                // earlier ones. The move button ends up visible only in branches that also set its
                // click parameter in this same call.
                MemMixBtn.gameObject.SetActive(true);
                MemMoveBtn.gameObject.SetActive(true);

                MemItemCount.text = data_.MemCount.ToString();
                MemMoney.text = ComputeMoney.GetInstance.Getmoney(data_.MemBaseItem.MemSaleProceeds * data_.MemCount);
                MemName.text = data_.MemBaseItem.MemItemName;
                MemText.text = data_.MemBaseItem.MemExplan;

                MemInfoTexture.sellectTextureNum = data_.MemBaseItem.MemUINumber;

                // Used further down for the HIDDENREQUEST check; the etc type is read from this
                // cast result.
                CEtcItem item = data_.MemBaseItem as CEtcItem;

                // Item codes 10601–10603 offer a move to the shop instead of a mix; parameter 1
                // tells Count's move branch which destination to use.
                if (data_.MemBaseItem.MemItemCode >= 10601 && data_.MemBaseItem.MemItemCode <= 10603)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.SoulStone;
                    // PlayerPrefs.GetInt returns 0 for a missing key, so the help popup opens
                    // automatically only the first time this kind of item is viewed, and the flag
                    // is saved right away.
                    if (PlayerPrefs.GetInt("SoulStone") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("SoulStone", 1);
                        PlayerPrefs.Save();
                    }
                    MemMixBtn.gameObject.SetActive(false);
                    MemMoveBtn.gameObject.SetActive(true);
                    //eItemMoveType 1 = 상점
                    MemOkBtn.transform.localPosition = new Vector3(160f, -108f, 0f);
                    MemSaleBtn.transform.localPosition = new Vector3(-160f, -108f, 0f);
                    UIEventListener.Get(MemMoveBtn.gameObject).parameter = 1;
                    MemMoveBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1574);
                }
                else
                {
                    MemMixBtn.gameObject.SetActive(true);
                    MemMoveBtn.gameObject.SetActive(false);

                    MemOkBtn.transform.localPosition = new Vector3(160f, -108f, 0f);
                    MemSaleBtn.transform.localPosition = new Vector3(-160f, -108f, 0f);
                }

                // These four codes show neither mix nor move, which overrides the layout chosen
                // above. For example, 10703 first gets the mix button from the else branch and
                // then loses it here.
                if (data_.MemBaseItem.MemItemCode == 10704 || data_.MemBaseItem.MemItemCode == 10703
                    || data_.MemBaseItem.MemItemCode == 10710 || data_.MemBaseItem.MemItemCode == 10904)
                {
                    MemMixBtn.gameObject.SetActive(false);
                    MemMoveBtn.gameObject.SetActive(false);

                    MemOkBtn.transform.localPosition = new Vector3(80f, -108f, 0f);
                    MemSaleBtn.transform.localPosition = new Vector3(-80f, -108f, 0f);
                }

                // A hidden-request item switches to move with parameter 2, whatever the code
                // checks above set.
                if (item.MemEtcType == CBaseItem.eEtcType.HIDDENREQUEST)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.HiddenRequest;
                    if (PlayerPrefs.GetInt("HiddenRequest") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("HiddenRequest", 1);
                        PlayerPrefs.Save();
                    }
                    MemMixBtn.gameObject.SetActive(false);
                    MemMoveBtn.gameObject.SetActive(true);
                    //eItemMoveType 2 = 히든의뢰
                    MemOkBtn.transform.localPosition = new Vector3(160f, -108f, 0f);
                    MemSaleBtn.transform.localPosition = new Vector3(-160f, -108f, 0f);
                    UIEventListener.Get(MemMoveBtn.gameObject).parameter = 2;
                    MemMoveBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1571);
                }

                // The remaining checks only pick the help topic and the one-time automatic help
                // for the item; InvenState keeps its previous value for items that match none of
                // them.
                if (data_.MemBaseItem.MemItemCode >= 10701 && data_.MemBaseItem.MemItemCode <= 10703)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.Mithril;
                    if (PlayerPrefs.GetInt("Mithril") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("Mithril", 1);
                        PlayerPrefs.Save();
                    }
                }
                else if (data_.MemBaseItem.MemItemCode == 10704)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.LuckyStone;
                    if (PlayerPrefs.GetInt("LuckyStone") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("LuckyStone", 1);
                        PlayerPrefs.Save();
                    }
                }
                else if (data_.MemBaseItem.MemItemCode == 10710)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.SweepTicket;
                    if (PlayerPrefs.GetInt("SweepTicket") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("SweepTicket", 1);
                        PlayerPrefs.Save();
                    }
                }
                else if (data_.MemBaseItem.MemItemCode == 10904)
                {
                    CGUIHelpMngr.InvenState = eInventoryState.GoldKey;
                    if (PlayerPrefs.GetInt("GoldKey") == 0)
                    {
                        CGUIHelpMngr.GetInstance.OpenHelpPopup();
                        PlayerPrefs.SetInt("GoldKey", 1);
                        PlayerPrefs.Save();
                    }
                }
            }
        }


        /// <summary>
        /// Hides the popup and resets the counter and effect state like Close, but does not
        /// unregister the close delegate or hide the popup backdrop.
        /// </summary>
        public void FirstInit()
        {
            MemCountNum = 1;
            MemObj.SetActive(false);
            MemEft.SetActive(false);
            MemEftUpDate = false;
        }


        // ----------------------------------------------------
        /// <summary>
        /// Close
        /// </summary>
        // ----------------------------------------------------
        public void Close()
        {
            // Undoes what SetData registered and showed, then resets the quantity and effect flags
            // so the next SetData starts clean.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);

            MemCountNum = 1;
            MemObj.SetActive(false);
            MemEft.SetActive(false);
            MemEftUpDate = false;
        }

        /// <summary>
        /// Same as Close(), with the (GameObject, object) shape that UI click handlers use.
        /// </summary>
        public void Close(GameObject ptr_, object obj_)
        {
            Close();
        }

        /// <summary>
        /// Set from outside before UpDate closes a combine, since UpDate passes this item to the
        /// result popup.
        /// </summary>
        public void SetMixItem(COwnItem data_)
        {
            MemMixItem = data_;
        }

        public bool GetEftUpDate()
        {
            return MemEftUpDate;
        }

        public void SetEftUpDate(bool bool_)
        {
            MemEftUpDate = bool_;
        }

        public void SetUpDate(bool bool_)
        {
            MemUpDate = bool_;
        }


        // ----------------------------------------------------
        /// <summary>
        /// UpDate
        /// </summary>
        // ----------------------------------------------------
        public void UpDate()
        {
            // Adds frame time every call, so MemShowTime is measured in seconds across calls.
            MemShowTime += Time.deltaTime;

            if (MemUpDate)
            {
                MemEft.SetActive(true);
            }
            else if (!MemUpDate)
            {
                // After the one-second wait this closes the popup, shows result text 1557 with
                // MemMixItem, and removes the front box created when the combine was sent.
                if(MemShowTime >= 1.0f)
                {
                    MemShowTime = 0f;
                    Close();
                    CGUIInventoryMngr.GetInstance.OpenPopupResult(COtherGameTextXml.GetInstance.GetGameTextData(1557), MemMixItem, 0);
                    CNGUIMngr.GetInstance.FrontBoxDelete();
                    GameObject obj = GameObject.Find("SoundManager");
                    if (obj != null)
                    {
                        obj.GetComponent<Soundmanager>().OneShotPlay("ETC_1109");
                    }
                }
            }
        }
        


         // ----------------------------------------------------
        /// <summary>
        /// Count
        /// </summary>
        // ----------------------------------------------------
        
        public void Count (GameObject ptr_, object obj_)
        {        
            // All button clicks arrive here and are told apart by object name, so renaming a
            // button in the prefab breaks its branch.
            if ("BtnOne" == ptr_.name)
            {
                ChangeCount(0);
            }

            if ("BtnTwo" == ptr_.name)
            {
                ChangeCount(1);
            }

            if ("BtnThree" == ptr_.name)
            {
                ChangeCount(2);
            }

            // 팝업 판매 버튼 선택
            if ("saleBtn" == ptr_.name)
            {
                // First press in the detail view only switches to the sell view; a second press
                // sends the sale.
                if (MemType == 1)
                {
                    MemType = 0;
                    SetData(MemType, MemData);
                }
                else
                {
                    // Sells the whole stack (MemCount), not MemCountNum, as one request entry with
                    // categorize 1, then shows the coin effect before closing.
                    _stSellItemReq[] data = new _stSellItemReq[1];
                    data[0].itemindex = MemData.MemItemIndex;
                    data[0].categorize = 1;
                    data[0].count = MemData.MemCount;
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnSellItem(data);
                    MemGoldInEffect.SetActive(true);

                    CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
                    this.Close();
                }
            }

            // 팝업 조합 버튼 선택
            if ("mixBtn" == ptr_.name)
            {
                // The item count is refreshed first, so a full inventory is caught before any
                // combine is sent.
                CInventoryManager.GetInstance.MyInvenItemCountCheck();
                if (CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1713), COtherGameTextXml.GetInstance.GetGameTextData(1095),
                        COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, 0);
                }
                else
                {
                    // Only 10701 and 10702 can be combined here; any other item gets notice 981.
                    if (MemData.MemBaseItem.MemItemCode == 10701 ||
                        MemData.MemBaseItem.MemItemCode == 10702)
                    {
                        int mixItemCount = 0;

                        if (MemData.MemBaseItem.MemItemCode == 10701)
                        {
                            mixItemCount = MemMixIFlour_temCount;
                        }
                        if (MemData.MemBaseItem.MemItemCode == 10702)
                        {
                            mixItemCount = MemMixIBar_temCount;
                        }

                        if (MemData.MemCount >= mixItemCount)
                        {
                            int mixCount = 0;

                            // The count sent is the owned count rounded down to a multiple of the
                            // per-combine amount. For example, 23 of item 10701 gives 23 - 23 % 10
                            // = 20, and 12 of item 10702 gives 12 - 2 = 10. An exact multiple is
                            // sent unchanged.
                            if (MemData.MemCount % mixItemCount == 0)
                            {
                                mixCount = MemData.MemCount;
                            }

                            else if (MemData.MemCount % mixItemCount != 0)
                            {
                                mixCount = MemData.MemCount - MemData.MemCount % mixItemCount;
                            }

                            // A loading indicator and front box are shown while the combine
                            // request is pending; UpDate removes the front box when it finishes.
                            CNGUIMngr.GetInstance.OpenSmallLoad();
                            CNGUIMngr.GetInstance.FrontBoxCreate();
                            AsyncSocketSampleApp.FrmClient.GetInstance.SendItemCombine(MemData.MemItemIndex, (byte)mixCount);

                            // Starts the effect phase that UpDate runs until SetUpDate(false).
                            MemUpDate = true;
                            MemEftUpDate = true;

                            GameObject obj = GameObject.Find("SoundManager");
                            if (obj != null)
                            {
                                obj.GetComponent<Soundmanager>().OneShotPlay("ETC_1107");
                            }
                        }
                        else
                        {
                            // Notice 1015 is shown when there are fewer items than one combine
                            // needs, for example 7 of item 10701.
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1015));
                        }
                    }
                    else
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(981));
                    }
                }
                
            }

            // 팝업 이동 버튼 선택
            if ("MoveBtn" == ptr_.name)
            {
                int eItemMoveType = 0;
                // The parameter is null until SetData sets it, so a move press without a
                // destination does nothing.
                if (obj_ == null)
                    return;
                eItemMoveType = (int)obj_;

                if (eItemMoveType == 1)
                {
                    // Goes to the shop only for 10601–10603, and only if the shop GUI is
                    // registered. The shop tab is set first, and nothing else happens if the shop
                    // window is already open.
                    if (MemData.MemBaseItem.MemItemCode >= 10601 && MemData.MemBaseItem.MemItemCode <= 10603)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.MERCENARY_EQUIPMENT;

                            if (null != CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeSelf)
                                return;
                            this.Close();
                            CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
                        }
                    }
                }
                else if(eItemMoveType == 2)
                {
                    // Players below level 3 get popup 903 instead of the hidden-request flow; the
                    // material popup is closed first either way.
                    if (CPlayerManager.GetInstance.MyPlayerData.MemLevel < 3)
                    {
                        this.Close();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(903),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
                        return;
                    }

                    // Closes the inventory window, requests an info update, and sets the request
                    // manager's open flag.
                    this.Close();
                    CNGUIMngr.GetInstance.CloseGUI("InventoryWin");
                    AsyncSocketSampleApp.FrmClient.GetInstance.RequestInfoUpdate();
                    CRequestManager.GetInstance.MemUiOpenFlag = true;                 
                }
            }

            // Hides the backdrop before Close, which also hides it.
            if ("OkBtn" == ptr_.name)
            {
                CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
                this.Close();
            }
        }

        // ----------------------------------------------------
        /// <summary>
        /// ChangeCount
        /// </summary>
        /// <param name="type_">type_</param>
        // ----------------------------------------------------
        public void ChangeCount(int type_)
        {
            // - 버튼
            if (0 == type_)
            {
                // The minus step stops at 1. All three steps write the raw product to the label,
                // without the ComputeMoney formatting that SetData uses.
                if (MemCountNum != 1)
                    MemCountNum--;
                MemMoney.text = ((MemData.MemBaseItem.MemSaleProceeds * MemCountNum)).ToString();
            }

            // + 버튼
            if (1 == type_)
            {
                // The plus step stops at the owned count.
                if (MemCountNum != MemData.MemCount)
                    MemCountNum++;
                MemMoney.text = ((MemData.MemBaseItem.MemSaleProceeds * MemCountNum)).ToString();
            }

            // +5 버튼
            if (2 == type_ )
            {
                // The +5 step clamps at the owned count. For example, with 7 owned and 4 chosen, 4
                // + 5 = 9 exceeds 7, so the choice becomes 7.
                if (MemData.MemCount < MemCountNum + 5)
                {
                    MemCountNum = MemData.MemCount;
                }
                else
                {
                    MemCountNum += 5;
                }
                MemMoney.text = ((MemData.MemBaseItem.MemSaleProceeds * MemCountNum)).ToString();
            }
        }
        #endregion


        
    }
}
