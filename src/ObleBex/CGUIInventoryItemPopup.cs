/*
 * Drives an item detail popup built from NGUI widgets. Init caches each child widget by its path
 * and wires the button clicks. SetData fills every label from a COwnItem and its equipment table
 * entry, while UpDateData refreshes only the name, grade and option lines. The button handlers
 * forward to the inventory GUI manager singleton to sell, smelt, decompose, equip or unequip, and
 * Close tells that manager which popup closed. The root object's name decides the variant:
 * "ItemPopUp" also gets decompose and sell buttons, while "ItemPopUp_Left" routes to the
 * equipped-item calls. Init must run before any other method, because every handler and printer
 * reads the cached widgets.
 */
using UnityEngine;

namespace ObleBex
{
    public class CGUIInventoryItemPopup
    {
        #region MemberVariable
        /// <summary>
        /// Root popup object. Its name decides which buttons Init wires and which manager calls
        /// Close and Equip make.
        /// </summary>
        GameObject      MemObj;
        UIButton        MemCloseBtn;
        UIButton        MemDissolveBtn;
        UISprite        MemExp;
        UILabel         MemExpText;
        UIButton        MemUpGradeBtn;
        UIButton        MemEquipBtn;
        UILabel         MemEquipBtnText;
        UILabel         MemEnchant;
        UIImagesIcon    MemGradeImg;
        UITexture       MemTexture;
        UILabel         MemGradeText;

        UILabel         MemDefaultName;
        UILabel         MemDefaultValue;
        UILabel         MemLastName;
        UILabel         MemLastValue;
        UILabel         MemItemInfoJob;
        UILabel         MemMoney;

        UILabel         MemOptionMagicText;
        UILabel         MemOptionRareText;
        UILabel         MemOptionLegendText;
        UILabel         MemOptionMagicValue;
        UILabel         MemOptionRareValue;
        UILabel         MemOptionLegendValue;

        UIButton        MemOptionInfoBtn;
        UIButton        MemSaleBtn;
        UILabel         MemItemName;

        UISprite        MemStatArrow;

        /// <summary>
        /// Item that Enchant and Decomposition act on. SetData and UpDateData set it, and Close
        /// clears it to null.
        /// </summary>
        COwnItem        MemPopUpItem;

        /// <summary>
        /// Comparison values supplied from outside through SetLeftItemStat and SetRightItemStat.
        /// SetData shows the stat arrow only when both are non-zero. Close resets both to zero, so
        /// the arrow stays hidden until both are set again.
        /// </summary>
        uint            MemLeftItemStat;
        uint            MemRightItemStat;

        /// <summary>
        /// Inventory size captured when ObjOnOff(0) shows the popup. Close compares it with the
        /// current size to decide whether the right scroll list must be re-sorted.
        /// </summary>
        int             MemItemCount;
        #endregion
        #region SampleVariable
        /// <summary>
        /// Item currently shown, returned by GetItemData. SetItemData can replace it without
        /// redrawing anything.
        /// </summary>
        COwnItem        MemItemData;
        #endregion


        // Data
        private string  MemNomarlColor      = "[FFFFFF]";
        private string  MemMagicColor       = "[5E9EFF]";
        private string  MemRareColor        = "[FFA247]";
        private string  MemLegendColor      = "[A63CFF]";

        public CGUIInventoryItemPopup() { }
        /// <summary>
        /// Every child path looked up here must exist under obj_, because each lookup is
        /// dereferenced at once with GetComponent or a property access. Static titles are filled
        /// here once from the game text table; the other labels are only cached so SetData can fill
        /// them later.
        /// </summary>
        public void Init(Transform obj_)
        {
            MemObj                                      = obj_.gameObject;

            MemCloseBtn                                 = obj_.FindChild("CloseBtn").GetComponent<UIButton>();
            // Close is wired for every popup variant, whatever the root object's name.
            UIEventListener.Get(MemCloseBtn.gameObject).onClick     = Close;

            // Popup
            if (obj_.name == "ItemPopUp")
            {
                // Only the popup named "ItemPopUp" gets decompose and sell buttons. For any other
                // name MemDissolveBtn and MemSaleBtn stay null.
                MemDissolveBtn                          = obj_.FindChild("DissolveBtn").GetComponent<UIButton>();
                MemDissolveBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1914);
                UIEventListener.Get(MemDissolveBtn.gameObject).onClick  = Decomposition;

                MemSaleBtn                              = obj_.FindChild("SaleBtn").GetComponent<UIButton>();
                MemSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1915);
                UIEventListener.Get(MemSaleBtn.gameObject).onClick      = Sell;
            }

            obj_.FindChild("Durability/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1912);
            MemExp                                      = obj_.FindChild("Durability/exp").GetComponent<UISprite>();
            MemExpText                                  = obj_.FindChild("Durability/exp/exp_text").GetComponent<UILabel>();
            MemUpGradeBtn                               = obj_.FindChild("Durability/UpGradeBtn").GetComponent<UIButton>();
            MemUpGradeBtn.transform.FindChild("text").GetComponent<UILabel>().text            = COtherGameTextXml.GetInstance.GetGameTextData(1913);
            UIEventListener.Get(MemUpGradeBtn.gameObject).onClick   = Enchant;

            MemEquipBtn                                 = obj_.FindChild("EquipBtn").GetComponent<UIButton>();
            MemEquipBtnText                             = MemEquipBtn.transform.FindChild("text").GetComponent<UILabel>();
            // Starting caption for the equip button. SetEquipBtnText later replaces it, together
            // with the button's colour and position.
            MemEquipBtnText.text                        = COtherGameTextXml.GetInstance.GetGameTextData(1954);       
            UIEventListener.Get(MemEquipBtn.gameObject).onClick     = Equip;

            MemEnchant                                  = obj_.FindChild("Info1/enchant").GetComponent<UILabel>();
            MemGradeImg                                 = obj_.FindChild("Info1/Grade").GetComponent<UIImagesIcon>();
            MemTexture                                  = obj_.FindChild("Info1/tex_Item").GetComponent<UITexture>();
            MemGradeText                                = obj_.FindChild("Info1/Grade/Label").GetComponent<UILabel>();

            obj_.FindChild("Info2/Name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1909);
            MemDefaultName                              = obj_.FindChild("Info2/Default").GetComponent<UILabel>();
            MemDefaultValue                             = obj_.FindChild("Info2/Default/Value").GetComponent<UILabel>();
            MemLastName                                 = obj_.FindChild("Info2/Last").GetComponent<UILabel>();
            MemLastValue                                = obj_.FindChild("Info2/Last/Value").GetComponent<UILabel>();
            MemStatArrow                                = obj_.FindChild("Info2/Last/arrow").GetComponent<UISprite>();
            MemItemInfoJob                              = obj_.FindChild("Info2/Job").GetComponent<UILabel>();

            MemMoney                                    = obj_.FindChild("Money/text").GetComponent<UILabel>();
            obj_.FindChild("Option/Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1910);
            MemOptionMagicText                          = (obj_.FindChild("Option/Magic")).GetComponent<UILabel>();
            MemOptionRareText                           = (obj_.FindChild("Option/Rare")).GetComponent<UILabel>();
            MemOptionLegendText                         = (obj_.FindChild("Option/legend")).GetComponent<UILabel>();
            MemOptionMagicValue                         = obj_.FindChild("Option/MagicValue").GetComponent<UILabel>();
            MemOptionRareValue                          = obj_.FindChild("Option/RareValue").GetComponent<UILabel>();
            MemOptionLegendValue                        = obj_.FindChild("Option/legendValue").GetComponent<UILabel>();

            MemOptionInfoBtn                            = obj_.FindChild("Option/InfoBtn").GetComponent<UIButton>();
            MemOptionInfoBtn.transform.FindChild("text").GetComponent<UILabel>().text         = COtherGameTextXml.GetInstance.GetGameTextData(1911);
            // A click here passes the listener's parameter to Info. SetData and UpDateData set
            // that parameter to the item being shown.
            UIEventListener.Get(MemOptionInfoBtn.gameObject).onClick    = Info;
            
            MemItemName                                 = obj_.FindChild("Titile/text").GetComponent<UILabel>();
        }

        /// <summary>
        /// An argument of 0 shows the popup and records the inventory count for Close to compare
        /// against. An argument of 1 hides it. Any other value does nothing.
        /// </summary>
        public void ObjOnOff(int value_)
        {
            if (value_ == 0)
            {
                MemObj.SetActive(true);
                MemItemCount = CInventoryManager.GetInstance.MemInven.MemInven.Count;
            }

            if (value_ == 1)
            {
                MemObj.SetActive(false);
            }
        }

        /// <summary>
        /// Picks the manager's close call from the root object's name, and makes neither call for
        /// any other name. It then re-sorts the right list if the inventory size changed while the
        /// popup was open. It always resets the item sort and finally drops the item references and
        /// the comparison stats. It does not call SetActive on MemObj itself.
        /// </summary>
        public void Close(GameObject ptr_, object obj_)
        {
            if("ItemPopUp_Left" == this.MemObj.name)
            {
                CGUIInventoryMngr.GetInstance.EquipItemInfoClose();
            }

            if("ItemPopUp" == this.MemObj.name)
            {
                CGUIInventoryMngr.GetInstance.ItemInfoClose();
            }
   
            // For example, a popup opened with 30 items and closed with 29 re-sorts the right list
            // with RightDefaultAll and stores 29 as the new snapshot. If the count is still 30, no
            // re-sort happens.
            if(MemItemCount != CInventoryManager.GetInstance.MemInven.MemInven.Count)
            {
                CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightDefaultAll);
                MemItemCount = CInventoryManager.GetInstance.MemInven.MemInven.Count;
            }

            CGUIInventoryMngr.GetInstance.ResetSort_Item();


            // Clearing these means GetItemData returns null until the next SetData. Enchant and
            // Decomposition need SetData or UpDateData to run again before they have an item.
            MemPopUpItem    = null;
            MemItemData     = null;

            MemLeftItemStat = 0;
            MemRightItemStat = 0;



        }

        /// <summary>
        /// Type 0 makes the equip button green, shows the decompose and sell buttons and moves the
        /// equip button to x 286. Type 1 makes it red, hides those buttons and moves it to x 526.
        /// Other values change nothing. The same sprite is set for normal, hover and pressed
        /// states, and tweenTarget points at the button itself so its state tweens act on its own
        /// object.
        /// </summary>
        public void SetEquipBtnText(int type_)
        {
            if (type_ == 0)
            {
                MemEquipBtnText.text            = COtherGameTextXml.GetInstance.GetGameTextData(1567);
                MemDissolveBtn.gameObject.SetActive(true);
                MemSaleBtn.gameObject.SetActive(true);
                MemEquipBtn.normalSprite        = "Common_Btn1_Green";
                MemEquipBtn.hoverSprite         = "Common_Btn1_Green";
                MemEquipBtn.pressedSprite       = "Common_Btn1_Green";
                MemEquipBtn.tweenTarget         = MemEquipBtn.gameObject;
                MemEquipBtn.transform.localPosition = new Vector3(286, MemEquipBtn.transform.localPosition.y, MemEquipBtn.transform.localPosition.z);
            }

            if (type_ == 1)
            {
                MemEquipBtnText.text            = COtherGameTextXml.GetInstance.GetGameTextData(1542);
                MemDissolveBtn.gameObject.SetActive(false);
                MemSaleBtn.gameObject.SetActive(false);
                MemEquipBtn.normalSprite        = "Common_Btn1_Red";
                MemEquipBtn.hoverSprite         = "Common_Btn1_Red";
                MemEquipBtn.pressedSprite       = "Common_Btn1_Red";
                MemEquipBtn.tweenTarget         = MemEquipBtn.gameObject;
                MemEquipBtn.transform.localPosition = new Vector3(526, MemEquipBtn.transform.localPosition.y, MemEquipBtn.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Opens the manager's sale popup and passes nothing from this popup.
        /// </summary>
        public void Sell(GameObject ptr_, object obj_)
        {
            CGUIInventoryMngr.GetInstance.OpenPopupSale();
        }

        /// <summary>
        /// Stops at enchant level 20, the same level at which SetData dims the upgrade button.
        /// Below that, the item is handed to the manager before the smelt window opens, so the
        /// window has data when it shows.
        /// </summary>
        public void Enchant(GameObject ptr_, object obj_)
        {
            // 강화 이미 끝남.
            if (MemPopUpItem.MemEnchantSlot == 20)
                return;
                
            CGUIInventoryMngr.GetInstance.SetSmeltItemData(MemPopUpItem);
            CGUIInventoryMngr.GetInstance.OpenItemSmelt();
        }

        /// <summary>
        /// Refuses to decompose an item whose MemItemIndex matches the item in equip render slot 0
        /// or slot 1. In that case it posts a chat notice and returns. Each slot is checked only
        /// when something is rendered there.
        /// </summary>
        public void Decomposition(GameObject ptr_, object obj_)
        {
            CUI_SoldierInventory tmpWin     = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;

            // 장착 중이면 분해불가
            if (tmpWin.MemCenter.GetEquipItemRender(0) != null )
            {
                if(MemPopUpItem.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(0).MemItemIndex)
                {
                    CChatManager.GetInstance.AddNotice(
                        COtherGameTextXml.GetInstance.GetGameTextData(1017));
                    return;
                }
            }
            if (tmpWin.MemCenter.GetEquipItemRender(1) != null)
            {
                if (MemPopUpItem.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(1).MemItemIndex)
                {
                    CChatManager.GetInstance.AddNotice(
                        COtherGameTextXml.GetInstance.GetGameTextData(1017));
                    return;
                }
            }
           
            
            
            // The item is passed before the decomposition window opens, and the info popup is
            // closed only afterwards.
            CGUIInventoryMngr.GetInstance.SetDecompositionData(MemPopUpItem);
            CGUIInventoryMngr.GetInstance.OpenItemDecomposition();
            CGUIInventoryMngr.GetInstance.ItemInfoClose();
        }

        /// <summary>
        /// Always sets unequip type 1 on the manager first. Then, by the popup's name, it either
        /// unequips the left item and closes the equipped-item info, or equips through the popup
        /// button and closes the item info. If the "InventoryWin" entry is not a
        /// CUI_SoldierInventory, only the type is set.
        /// </summary>
        public void Equip(GameObject ptr_, object obj_)
        {
            CGUIInventoryMngr.GetInstance.SetUEquipType(1);

            CUI_SoldierInventory tmpWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            if (tmpWin != null)
            {
                // 우클릭 장비해제
                if ("ItemPopUp_Left" == this.MemObj.name)
                {
                    tmpWin.MemCenter.LeftItemUEquip();
					CGUIInventoryMngr.GetInstance.EquipItemInfoClose();
                }

                // 수정 장착
                if ("ItemPopUp" == this.MemObj.name)
                {
                    tmpWin.MemCenter.ItemEquipPopUpBtn();
                    CGUIInventoryMngr.GetInstance.ItemInfoClose();
                }
            }
        }

        /// <summary>
        /// Returns the last item given to SetData, UpDateData or SetItemData. After Close it
        /// returns null.
        /// </summary>
        public COwnItem GetItemData()
        {
            return MemItemData;

        }

        /// <summary>
        /// Stores the item only. No label, icon or listener parameter is updated.
        /// </summary>
        public void SetItemData(COwnItem data_)
        {
            MemItemData = data_;
        }

        /// <summary>
        /// obj_ is the listener parameter set by SetData or UpDateData. It is null before any item
        /// has been shown, and the click is then ignored. Any non-null parameter must be a
        /// COwnItem, because the cast throws otherwise.
        /// </summary>
        public void Info(GameObject ptr_, object obj_)
        {
            if (obj_ == null)
                return;

            COwnItem tmpData    = (COwnItem)obj_;
            CGUIInventoryMngr.GetInstance.SetOptionPopUp(tmpData);
        }

        /// <summary>
        /// 인벤토리아이템 팝업창에 데이터 출력
        /// </summary>
        /// <param name="data_">인벤에서 팝업하고싶은 아이템 데이터</param>
        /// <param name="type_">(우/좌)클릭 인벤 0/ 1(우클릭 장비해제) / 2(좌클릭 장지창 아이템)</param>
        public void SetData(COwnItem data_, byte type_)
        {
            // Showing comes first so that the inventory snapshot Close compares against is taken
            // when the popup opens.
            ObjOnOff(0);
            MemItemData         = data_;

            #region ItemName
            // The magic colour is the starting value, so a grade outside 0–3 is still tinted with
            // it.
            string StringColor  = MemMagicColor;
            if (data_.MemGrade == 0)
            {
                StringColor     = MemNomarlColor;
            }
            else if (data_.MemGrade == 1)
            {
                StringColor     = MemMagicColor;
            }
            else if (data_.MemGrade == 2)
            {
                StringColor     = MemRareColor;
            }
            else if (data_.MemGrade == 3)
            {
                StringColor     = MemLegendColor;
            }


            // The name is built as colour tag, grade name in brackets, item name, then " +N" when
            // enchanted. For example, grade 2 with enchant level 5 gives the rare tag, "[" + the
            // grade 2 name + "]", the item name, then " +5". At level 0 the suffix is left off.
            if (data_.MemEnchantSlot == 0)
            {
                MemItemName.text    = StringColor + "[" + GetGradeName(data_.MemGrade) + "]"
                    + data_.MemBaseItem.MemItemName;
            }
            else
            {
                MemItemName.text    = StringColor + "[" + GetGradeName(data_.MemGrade) + "]"
                    + data_.MemBaseItem.MemItemName + " +" + data_.MemEnchantSlot;
            }
            #endregion ItemName

            // If the item code's table entry is not a CEquipItem, this whole block is skipped. The
            // stat, job and grade widgets and the arrow then keep whatever the previous item left
            // there.
            CEquipItem tmpEData  = COtherXMLParser.GetInstance.GetItemData(data_.MemBaseItem.MemItemCode) as CEquipItem;
            if (tmpEData != null)
            {
                // The arrow is hidden first, so it shows only when the comparison below turns it
                // back on.
                MemStatArrow.gameObject.SetActive(false);

                #region ItemInfo
                // An item with zero attack is shown with its defence values and defence captions.
                // Any non-zero attack takes the attack branch instead.
                if (tmpEData.MemEquipStats.MemAttack == 0)
                {
                    MemLastName.text    = COtherGameTextXml.GetInstance.GetGameTextData(1674);
                    
                    // The arrow is considered only when both comparison stats are non-zero. Type 1
                    // shows it when right exceeds left, and type 2 when left exceeds right. Type 0
                    // never shows it. For example, with left 12 and right 15 the arrow shows for
                    // type 1 and stays hidden for type 2.
                    if(MemRightItemStat != 0 && MemLeftItemStat != 0)
                    {
                        if (type_ == 1)
                        {
                            if (MemRightItemStat > MemLeftItemStat)
                            {
                                MemStatArrow.gameObject.SetActive(true);
                            }
                            else
                            {
                                MemStatArrow.gameObject.SetActive(false);
                            }
                        }
                        else if (type_ == 2)
                        {
                            if (MemLeftItemStat > MemRightItemStat)
                            {
                                MemStatArrow.gameObject.SetActive(true);
                            }
                            else
                            {
                                MemStatArrow.gameObject.SetActive(false);
                            }
                        }
                    }

                    // The final value is base defence plus enchant level times the per-level
                    // bonus, and the default value is the bare base. For example, defence 20,
                    // bonus 3 and level 4 give 32 and 20. At durability 0 or below, both get a
                    // colour tag prefix.
                    if (data_.MemDurability <= 0)
                    {
                        MemLastValue.text   = "[FF0000]"
                            +
                            (tmpEData.MemEquipStats.MemDefence
                            + (data_.MemEnchantSlot * tmpEData.MemEquipStats.MemEnchanDefence));

                        MemDefaultValue.text= "[FF0000]"
                            +
                            tmpEData.MemEquipStats.MemDefence;
                    }
                    else
                    {
                        MemLastValue.text   = (tmpEData.MemEquipStats.MemDefence
                                            + (data_.MemEnchantSlot * tmpEData.MemEquipStats.MemEnchanDefence)).ToString();

                        MemDefaultValue.text= tmpEData.MemEquipStats.MemDefence.ToString();
                    }
                    MemDefaultName.text = COtherGameTextXml.GetInstance.GetGameTextData(1428);
                }
                else
                {
                    // The same arrow rule applies for attack items: both stats must be non-zero,
                    // type 1 compares right above left, and type 2 compares left above right.
                    if (MemRightItemStat != 0 && MemLeftItemStat != 0)
                    {
                        if (type_ == 1)
                        {
                            if (MemRightItemStat > MemLeftItemStat)
                            {
                                MemStatArrow.gameObject.SetActive(true);
                            }
                            else
                            {
                                MemStatArrow.gameObject.SetActive(false);
                            }
                        }
                        else if (type_ == 2)
                        {
                            if (MemLeftItemStat > MemRightItemStat)
                            {
                                MemStatArrow.gameObject.SetActive(true);
                            }
                            else
                            {
                                MemStatArrow.gameObject.SetActive(false);
                            }
                        }
                    }


                    MemLastName.text    = COtherGameTextXml.GetInstance.GetGameTextData(1696);
                    // Attack uses the same formula as defence. For example, attack 50, per-level
                    // bonus 5 and level 2 show 60 as the final value and 50 as the default, with
                    // both tagged when durability is 0 or below.
                    if (data_.MemDurability <= 0)
                    {                   
                        MemLastValue.text   = "[FF0000]"
                        +
                        (tmpEData.MemEquipStats.MemAttack
                        + (data_.MemEnchantSlot * tmpEData.MemEquipStats.MemEnchantAttack));

                        MemDefaultValue.text = "[FF0000]"
                        +
                        tmpEData.MemEquipStats.MemAttack;
                    }
                    else
                    {
                        MemLastValue.text   = (tmpEData.MemEquipStats.MemAttack
                                            + (data_.MemEnchantSlot * tmpEData.MemEquipStats.MemEnchantAttack)).ToString();
                        MemDefaultValue.text= tmpEData.MemEquipStats.MemAttack.ToString();
                    }
                    MemDefaultName.text = COtherGameTextXml.GetInstance.GetGameTextData(1429);
                }



                // int.Parse throws when the job code is not a whole number. The parsed code picks
                // the job text through GetJobName.
                MemItemInfoJob.text     = GetJobName(int.Parse(data_.MemBaseItem.MemJobCode));
                #endregion

                #region ItemGrade
                // Grade 0, or any grade outside 1–3, leaves the text empty. Grades below 1 then
                // hide the label anyway.
                string GradeText        = string.Empty;
                switch(MemItemData.MemGrade)
                {
                    case 1: GradeText   = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                        break;
                    case 2: GradeText   = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                        break;
                    case 3: GradeText   = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                        break;
                }


                // Below grade 1 the icon and text are hidden. Otherwise the icon index is the
                // grade minus one, so grade 1 uses icon 0 and grade 3 uses icon 2. The text colour
                // and outline come from ItemGradeFontColor for the same grade.
                if (MemItemData.MemGrade < 1)
                {
                    MemGradeImg.gameObject.SetActive(false);
                    MemGradeText.gameObject.SetActive(false);
                    
                }
                else
                {
                    MemGradeImg.gameObject.SetActive(true);
                    MemGradeText.gameObject.SetActive(true);
                    MemGradeImg.sellectIconNum   = data_.MemGrade -1;
                    MemGradeText.text   = GradeText;

                    ItemGradeFontColor tmpItemFontColor = new ItemGradeFontColor();
                    MemGradeText.color  = tmpItemFontColor.GetItemGradeColor(MemItemData.MemGrade);
                    MemGradeText.effectColor
                                        = tmpItemFontColor.GetItemGradeOutLineColor(MemItemData.MemGrade);

                }
                #endregion ItemGrade

                // 강화창 관련 popup
                MemPopUpItem        = data_;
            }

            // The icon texture, enchant label, money, upgrade tint, option lines and durability
            // run for every item, equipment or not.
            MemTexture.sellectTextureNum    = data_.MemBaseItem.MemUINumber;

            // The enchant label is blank at level 0; otherwise it shows "+N", for example "+7".
            if(data_.MemEnchantSlot == 0)
                MemEnchant.text = string.Empty;
            else
                MemEnchant.text = "+" + data_.MemEnchantSlot;




            // The sale value is formatted through ComputeMoney before it is shown.
            MemMoney.text                   = ComputeMoney.GetInstance.Getmoney(data_.MemBaseItem.MemSaleProceeds);


            // At enchant level 20 the upgrade button's default tint drops to 0.58 grey, matching
            // Enchant's early return at that level. Any other level restores white.
            if (data_.MemEnchantSlot == 20)
            {
                MemUpGradeBtn.defaultColor      = new Color(0.58f, 0.58f, 0.58f);
            }
            else
            {
                MemUpGradeBtn.defaultColor      = new Color(1f, 1f, 1f);
            }

           
            // Each printer fills one option slot with its own colour: slot 1 magic, slot 2 rare,
            // slot 3 legend.
            MagicPrinter(data_);
            RarePrinter(data_);
            LegendPrinter(data_);
            // Durability is shown against a maximum of 5 and the fill is durability times 0.2. For
            // example, durability 3 gives a fill of 0.6 and the text "3 / 5", while 5 gives a full
            // bar.
            MemExp.fillAmount                   = (float)(data_.MemDurability * 0.2f);
            MemExpText.text                     = data_.MemDurability + " / 5";

            // The item is stored again here, so Enchant and Decomposition get it even when the
            // equipment block above was skipped.
            MemPopUpItem        = data_;


            // 옵션 data
            UIEventListener.Get(MemOptionInfoBtn.gameObject).parameter = data_;

            // If the shown item is the one rendered in equip slot 0 or slot 1, the equipment view
            // is refreshed. An item matching both slots triggers two refreshes.
            CUI_SoldierInventory tmpWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            if (tmpWin.MemCenter.GetEquipItemRender(0) != null)
            {
                if (data_.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(0).MemItemIndex)
                {
                    tmpWin.MemCenter.ItemEquipUpdate();
                }
            }
            if (tmpWin.MemCenter.GetEquipItemRender(1) != null)
            {
                if (data_.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(1).MemItemIndex)
                {
                    tmpWin.MemCenter.ItemEquipUpdate();
                }
            }

        }

        /// <summary>
        /// Adds up the values of the option slots whose type is Agi, and returns 0 for a null item.
        /// For example, slot 1 Agi 5, slot 2 Str 3 and slot 3 Agi 2 give 7. Slot 1 assigns rather
        /// than adds, which gives the same result because the total starts at 0.
        /// </summary>
        public float OptionAttackData(COwnItem data_)
        {
            if (data_ == null)
                return 0;

            float Vlue  = 0;

            if (data_.MemItemslot1 == eInventoryItemOption.Agi)
                Vlue    = data_.MemItemslotvlue1;

            if (data_.MemItemslot2 == eInventoryItemOption.Agi)
                Vlue    += data_.MemItemslotvlue2;

            if (data_.MemItemslot3 == eInventoryItemOption.Agi)
                Vlue    += data_.MemItemslotvlue3;

            return Vlue;
        }

        /// <summary>
        /// Same summing rule as OptionAttackData, but it counts only the slots whose type is Int.
        /// For example, Int 4 in slot 2 alone gives 4, and a null item gives 0.
        /// </summary>
        public float OptionDefaultData(COwnItem data_)
        {
            if (data_ == null)
                return 0;

            float Vlue = 0;

            if (data_.MemItemslot1 == eInventoryItemOption.Int)
                Vlue = data_.MemItemslotvlue1;

            if (data_.MemItemslot2 == eInventoryItemOption.Int)
                Vlue += data_.MemItemslotvlue2;

            if (data_.MemItemslot3 == eInventoryItemOption.Int)
                Vlue += data_.MemItemslotvlue3;

            return Vlue;
        }

        /// <summary>
        /// Ignores a null item. It redraws the name, grade, option lines and listener parameter,
        /// stores the item, and runs the same equipped-slot refresh as SetData. Unlike SetData, it
        /// does not call ObjOnOff or look up the equipment table. It also leaves the stat values,
        /// arrow, job, icon texture, enchant label, money, upgrade tint and durability bar as they
        /// were.
        /// </summary>
        public void UpDateData(COwnItem data_)
        {
            if(data_ == null)
                return;

            MemItemData         = data_;


            #region ItemName
            string StringColor  = MemMagicColor;
            if (data_.MemGrade == 0)
            {
                StringColor     = MemNomarlColor;
            }
            else if (data_.MemGrade == 1)
            {
                StringColor     = MemMagicColor;
            }
            else if (data_.MemGrade == 2)
            {
                StringColor     = MemRareColor;
            }
            else if (data_.MemGrade == 3)
            {
                StringColor     = MemLegendColor;
            }

            // The same name format as SetData: colour tag, bracketed grade name, item name, and "
            // +N" only when the enchant level is not 0.
            if (data_.MemEnchantSlot == 0)
            {
                MemItemName.text    = StringColor + "[" + GetGradeName(data_.MemGrade) + "]"
                    + data_.MemBaseItem.MemItemName;
            }
            else
            {
                MemItemName.text    = StringColor + "[" + GetGradeName(data_.MemGrade) + "]"
                    + data_.MemBaseItem.MemItemName + " +" + data_.MemEnchantSlot;
            }
            #endregion ItemName

            #region ItemGrade
            string tmpGradeText     = string.Empty;
            switch (MemItemData.MemGrade)
            {
                case 1:
                    tmpGradeText    = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                    break;
                case 2:
                    tmpGradeText    = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                    break;
                case 3:
                    tmpGradeText    = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                    break;
            }


            // Unlike in SetData, the grade icon and text are updated even for items with no
            // equipment table entry. The same rule applies: hidden below grade 1, otherwise icon
            // index grade minus one.
            if (MemItemData.MemGrade < 1)
            {
                MemGradeImg.gameObject.SetActive(false);
                MemGradeText.gameObject.SetActive(false);
            }
            else
            {
                MemGradeImg.gameObject.SetActive(true);
                MemGradeText.gameObject.SetActive(true);
                MemGradeImg.sellectIconNum  = data_.MemGrade - 1;
                MemGradeText.text           = tmpGradeText;

                ItemGradeFontColor tmpItemFontColor = new ItemGradeFontColor();
                MemGradeText.color = tmpItemFontColor.GetItemGradeColor(MemItemData.MemGrade);
                MemGradeText.effectColor
                    = tmpItemFontColor.GetItemGradeOutLineColor(MemItemData.MemGrade);

            }
            #endregion ItemGrade

            MagicPrinter(data_);
            RarePrinter(data_);
            LegendPrinter(data_);

            MemPopUpItem        = data_;


            // 옵션 data
            UIEventListener.Get(MemOptionInfoBtn.gameObject).parameter = data_;

            // Refreshes the equipment view when the updated item is the one rendered in slot 0 or
            // slot 1, checking each slot only when something is rendered there.
            CUI_SoldierInventory tmpWin = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            if (tmpWin.MemCenter.GetEquipItemRender(0) != null)
            {
                if (data_.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(0).MemItemIndex)
                {
                    tmpWin.MemCenter.ItemEquipUpdate();
                }
            }

            if (tmpWin.MemCenter.GetEquipItemRender(1) != null)
            {
                if (data_.MemItemIndex == tmpWin.MemCenter.GetEquipItemRender(1).MemItemIndex)
                {
                    tmpWin.MemCenter.ItemEquipUpdate();
                }
            }
        }

        #region Other Function.
        /// <summary>
        /// Job codes 2, 3 and 4 each have their own text entry. Every other code, including 0 and
        /// 1, falls to the same default entry.
        /// </summary>
        private string GetJobName(int jobcode_)
        {
            string Value    = string.Empty;

            switch (jobcode_)
            {
                case 2:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1803);
                    break;

                case 3:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1804);
                    break;

                case 4:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1805);
                    break;

                 default:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1666);
                    break;
            }

            return Value;
        }

        /// <summary>
        /// Grades 0 to 3 each map to their own text entry. Any other grade falls to a default
        /// entry, so the name's bracket is never left empty because of an out-of-range grade.
        /// </summary>
        private string GetGradeName(int gradecode_)
        {
            string Value    = string.Empty;

            switch (gradecode_)
            {
                case 0:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1905);
                    break;
                case 1:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1906);
                    break;
                case 2:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1907);
                    break;
                case 3:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1908);
                    break;
                default:
                    Value = COtherGameTextXml.GetInstance.GetGameTextData(1582);
                    break;

            }

            return Value;
        }

        /// <summary>
        /// Writes option slot 1 in the magic colour. A null item or an option of Non writes just
        /// the colour tag to both labels, which shows as blank. Str, Agi and Int values print as
        /// plain numbers, while Hit, Miss, Cri, Luk and Min get a trailing "%". The caption is the
        /// same text for every option. An option type not listed in the switch leaves both labels
        /// as they were.
        /// </summary>
        public void MagicPrinter(COwnItem data_)
        {
            // magic
            string optionString = string.Empty;

            if (data_ == null || data_.MemItemslot1 == eInventoryItemOption.Non)
            {
                MemOptionMagicText.text     = MemMagicColor + string.Empty;
                MemOptionMagicValue.text    = MemMagicColor + string.Empty;
                return;
            }


            // For example, slot 1 set to Cri with value 4 gives a value label of magic tag + the
            // Cri option name + "4%". Str with value 4 gives the same layout without the "%".
            switch (data_.MemItemslot1)
            {
                // 힘
                case eInventoryItemOption.Str:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1553);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1;

                    break;
                // 민첩
                case eInventoryItemOption.Agi:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1522);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1;

                    break;
                // 지혜
                case eInventoryItemOption.Int:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1508);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1;

                    break;
                // 적중
                case eInventoryItemOption.Hit:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1431);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1 + "%";

                    break;

                // 회피
                case eInventoryItemOption.Miss:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1509);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1 + "%";

                    break;

                // 치명
                case eInventoryItemOption.Cri:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1453);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1 + "%";

                    break;

                // 행운
                case eInventoryItemOption.Luk:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1296);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1 + "%";

                    break;

                // 최저
                case eInventoryItemOption.Min:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1325);

                    MemOptionMagicText.text     = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1622);
                    MemOptionMagicValue.text    = MemMagicColor + optionString + data_.MemItemslotvlue1 + "%";
                    break;
            }


        }

        /// <summary>
        /// Same rules as MagicPrinter, applied to option slot 2 with the rare colour and its own
        /// caption text. A null item or Non blanks both labels to the bare colour tag, and
        /// percentage options get "%".
        /// </summary>
        public void RarePrinter(COwnItem data_)
        {
            string optionString = string.Empty;

            if (data_ == null || data_.MemItemslot2 == eInventoryItemOption.Non)
            {
                MemOptionRareText.text      = MemRareColor + string.Empty;
                MemOptionRareValue.text     = MemRareColor + string.Empty;
                return;
            }


            switch (data_.MemItemslot2)
            {
                // 힘
                case eInventoryItemOption.Str:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1553);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2;
                    break;
                // 민첩
                case eInventoryItemOption.Agi:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1522);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2;
                    break;
                // 지혜
                case eInventoryItemOption.Int:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1508);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2;
                    break;
                // 적중
                case eInventoryItemOption.Hit:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1431);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2 + "%";
                    break;
                // 회피
                case eInventoryItemOption.Miss:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1509);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2 + "%";
                    break;
                // 치명
                case eInventoryItemOption.Cri:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1453);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2 + "%";
                    break;

                // 행운
                case eInventoryItemOption.Luk:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1296);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2 + "%";
                    break;

                case eInventoryItemOption.Min:
                    // 최저
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1325);

                    MemOptionRareText.text      = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1625);
                    MemOptionRareValue.text     = MemRareColor + optionString + data_.MemItemslotvlue2 + "%";
                    break;
            }
        }

        /// <summary>
        /// Same rules as MagicPrinter, applied to option slot 3 with the legend colour and its own
        /// caption text. A null item or Non blanks both labels, and an unlisted option type leaves
        /// them unchanged.
        /// </summary>
        public void LegendPrinter(COwnItem data_)
        {
            string optionString = string.Empty;

            if (data_ == null || data_.MemItemslot3 == eInventoryItemOption.Non)
            {
                MemOptionLegendText.text    = MemLegendColor + string.Empty;
                MemOptionLegendValue.text   = MemLegendColor + string.Empty;
                return;
            }


            switch (data_.MemItemslot3)
            {
                // 힘
                case eInventoryItemOption.Str:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1553);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3;
                    break;
                // 민첩
                case eInventoryItemOption.Agi:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1522);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3;
                    break;
                // 지혜
                case eInventoryItemOption.Int:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1508);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3;
                    break;
                // 적중
                case eInventoryItemOption.Hit:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1431);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3 + "%";
                    break;
                // 회피
                case eInventoryItemOption.Miss:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1509);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3 + "%";
                    break;
                // 치명
                case eInventoryItemOption.Cri:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1453);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3 + "%";
                    break;

                // 행운
                case eInventoryItemOption.Luk:
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1296);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3 + "%";
                    break;

                case eInventoryItemOption.Min:
                    // 최저
                    optionString = COtherGameTextXml.GetInstance.GetGameTextData(1325);

                    MemOptionLegendText.text    = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1623);
                    MemOptionLegendValue.text   = MemLegendColor + optionString + data_.MemItemslotvlue3 + "%";
                    break;
            }
        }

        /// <summary>
        /// Must be set, along with the right stat, before SetData for the arrow to be considered.
        /// Passing zero turns the comparison off.
        /// </summary>
        public void SetLeftItemStat(uint vlue_)
        {
            MemLeftItemStat     = vlue_;
        }

        /// <summary>
        /// Pairs with SetLeftItemStat. SetData compares the two values only when both are non-zero,
        /// and Close resets both to zero.
        /// </summary>
        public void SetRightItemStat(uint vlue_)
        {
            MemRightItemStat    = vlue_;
        }

        /// <summary>
        /// Returns the stored left value, which is zero after Close or before anything has been
        /// set.
        /// </summary>
        public uint GetLeftItemStat()
        {
            return MemLeftItemStat;
        }

        /// <summary>
        /// Returns the stored right value, which is zero after Close or before anything has been
        /// set.
        /// </summary>
        public uint GetRightItemStat()
        {
            return MemRightItemStat;
        }

        /// <summary>
        /// Returns the equip button's GameObject. It is valid only after Init has cached the
        /// button.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return  MemEquipBtn.gameObject;
        }

        #endregion Other Function.
    }
}
