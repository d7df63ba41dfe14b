/*
 * Shows an item-detail popup. Init walks the window hierarchy once, caching labels, sprites and
 * buttons by object name and wiring click handlers. Each Open fills those widgets from the item's
 * catalogue data and stores the item in CPopupManager, where the button handlers read it back, so
 * Open has to run before any button acts. MemState selects a mail mode that hides the action
 * buttons and raises panel depth. MemBtnClick blocks further button actions until the next Open or
 * PreSendItemEnchant.
 */
namespace ObleBex {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CUI_PopUp_Item : INGUIWin {
        /// <summary>
        /// One label per stat row, index 0 to 4. Each has child labels named value and up, cached
        /// at the same index in MemInfoValue and MemInfoUp.
        /// </summary>
        private UILabel[] MemInfos = new UILabel[5];
        private UILabel[] MemInfoUp = new UILabel[5];
        private UILabel[] MemInfoValue = new UILabel[5];
        private List<GameObject> MemEZGUI = new List<GameObject>();
        private UILabel MemEquipBtnText;
        private UIButton MemEquipBtn;
        private UIButton MemClaseBtn;
        private UILabel MemClaseBtnText;
        private UILabel MemItemName;
        private UITexture MemItemImg;
        private UILabel MemItemEnchantCount;
        private GameObject MemInfo;
        private UILabel MemEnchantName;
        private UISprite MemItemRank;
        private UILabel MemBackText;
        private UIButton MemEnchantBtn;
        private UILabel MemEnchantBtnText;
        private UISprite MemInfoBg;
        private UIButton MemSaleBtn;
        private UILabel MemSaleBtnText;
        private GameObject MemItemData;
        /// <summary>
        /// Set through SetState. Mail hides the action buttons in Open and changes close handling,
        /// and Close turns Mail back to None.
        /// </summary>
        private eItemPopupState MemState;
        private GameObject MemObj;
        /// <summary>
        /// Scratch vector reused for the rank sprite's position, set per grade in Open.
        /// </summary>
        private Vector3 MemPosition = Vector3.zero;
        /// <summary>
        /// Value-label position in smelt mode; the 212 below is used otherwise, so values sit 60
        /// units further left when smelt info is shown.
        /// </summary>
        private Vector3 MemSmeltValue = new Vector3(152f, 0f, 0f);
        private Vector3 MemNSmeltValue = new Vector3(212f, 0f, 0f);
        private bool MemIsSmelt_ = false;
        /// <summary>
        /// Set once a button has acted, so later clicks on enchant or sale are ignored and equip
        /// only closes. Cleared by Open and PreSendItemEnchant.
        /// </summary>
        private bool MemBtnClick;

        public CUI_PopUp_Item() {
        }

        /// <summary>
        /// Depth-first pre-order walk that skips the root. For children A (holding A1) and B, the
        /// list becomes A, A1, B.
        /// </summary>
        private void SetChildGameObject(Transform t_) {
            for (int i = 0; i < t_.childCount; i++) {
                Transform transform = t_.GetChild(i);
                this.MemEZGUI.Add(transform.gameObject);
                this.SetChildGameObject(transform);
            }
        }

        /// <summary>
        /// Matches each cached descendant by exact name, and a later duplicate overwrites an
        /// earlier one. The FindChild calls expect those children to exist; a missing one returns
        /// null and the following GetComponent call throws.
        /// </summary>
        public override void Init() {
            this.MemEZGUI.Clear();
            this.SetChildGameObject(this.MemWin.transform);
            foreach (GameObject obj2 in this.MemEZGUI) {
                switch (obj2.name) {
                    case "Botton_Enchant":
                        this.MemEnchantBtn = obj2.GetComponent<UIButton>();
                        UIEventListener.Get(this.MemEnchantBtn.transform.gameObject).onClick = new UIEventListener.VoidDelegate(this.ItemEnchantBtn);
                        this.MemEnchantBtnText = this.MemEnchantBtn.transform.FindChild("text").GetComponent<UILabel>();
                        break;

                    case "Botton_Equip":
                        this.MemEquipBtn = obj2.GetComponent<UIButton>();
                        this.MemEquipBtnText = this.MemEquipBtn.transform.FindChild("text").GetComponent<UILabel>();
                        UIEventListener.Get(this.MemEquipBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ItemEquipBtn);
                        break;

                    case "Botton_Sale":
                        this.MemSaleBtn = obj2.GetComponent<UIButton>();
                        this.MemSaleBtnText = this.MemSaleBtn.transform.FindChild("text").GetComponent<UILabel>();
                        UIEventListener.Get(this.MemSaleBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ToSaleBtn);
                        break;

                    case "Botton_X":
                        this.MemClaseBtn = obj2.GetComponent<UIButton>();
                        UIEventListener.Get(this.MemClaseBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ClaseBtn);
                        break;

                    case "Info":
                        if (null != obj2) {
                            this.MemInfos[0] = obj2.transform.FindChild("Info0").GetComponent<UILabel>();
                            this.MemInfos[1] = obj2.transform.FindChild("Info1").GetComponent<UILabel>();
                            this.MemInfos[2] = obj2.transform.FindChild("Info2").GetComponent<UILabel>();
                            this.MemInfos[3] = obj2.transform.FindChild("Info3").GetComponent<UILabel>();
                            this.MemInfos[4] = obj2.transform.FindChild("Info4").GetComponent<UILabel>();
                            // Rows are fixed at five by the array sizes, and each row needs both a
                            // value and an up child.
                            for (int i = 0; i < this.MemInfos.Length; i++) {
                                this.MemInfoValue[i] = this.MemInfos[i].transform.FindChild("value").GetComponent<UILabel>();
                                this.MemInfoUp[i] = this.MemInfos[i].transform.FindChild("up").GetComponent<UILabel>();
                            }
                        }
                        break;

                    case "Item":
                        this.MemItemData = obj2;
                        this.MemItemName = this.MemItemData.transform.FindChild("name").GetComponent<UILabel>();
                        this.MemItemRank = this.MemItemData.transform.FindChild("rank").GetComponent<UISprite>();
                        // A horizontal filled sprite lets Open show the grade as a fraction of its
                        // width.
                        this.MemItemRank.type = UIBasicSprite.Type.Filled;
                        this.MemItemRank.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                        this.MemItemImg = this.MemItemData.transform.FindChild("tex").GetComponent<UITexture>();
                        this.MemItemEnchantCount = this.MemItemImg.transform.FindChild("enchant").GetComponent<UILabel>();
                        this.MemBackText = this.MemItemData.transform.FindChild("gra_text").GetComponent<UILabel>();
                        // Keeps the texture's y but moves it to x -2000, z -200.
                        this.MemItemImg.transform.localPosition = new Vector3(-2000f, this.MemItemImg.transform.localPosition.y, -200f);
                        break;

                    case "text_Enchant":
                        this.MemEnchantName = obj2.GetComponent<UILabel>();
                        break;
                }
            }
        }

        public override void Open() {
            // Takes the item, smelt flag and equip flag from the popup data held in CPopupManager
            // and forwards them to the three-argument Open.
            CItemPopupData itemData = CPopupManager.GetInstance.GetItemData();
            this.Open(itemData.MemItem, itemData.MemIssmelt, itemData.MemEquip);
        }

        public void SetState(eItemPopupState state) {
            this.MemState = state;
        }

        public override void Update() {
        }

        public UILabel GetBackText() {
            return this.MemBackText;
        }

        public void SetEquipBtnText(string text_) {
            this.MemEquipBtnText.text = text_;
        }

        /// <summary>
        /// The argument goes straight to SetActive, so true shows the three buttons and their
        /// labels and false hides them, despite the parameter name.
        /// </summary>
        public void BtnHide(bool hide_) {
            this.MemEnchantBtn.gameObject.SetActive(hide_);
            this.MemEnchantBtnText.gameObject.SetActive(hide_);
            this.MemEquipBtn.gameObject.SetActive(hide_);
            this.MemEquipBtnText.gameObject.SetActive(hide_);
            this.MemSaleBtn.gameObject.SetActive(hide_);
            this.MemSaleBtnText.gameObject.SetActive(hide_);
        }

        /// <summary>
        /// base.Open runs first, so a null item still opens the window with whatever the widgets
        /// held from the previous item.
        /// </summary>
        public void Open(COwnItem item_, bool issmelt_, bool equip_) {
            base.Open();
            if (item_ == null) {
                return;
            }
            // Equipped items get a back-text entry and one equip-button caption; others get an
            // empty back text and a different caption. All text comes from numeric ids in
            // COtherGameTextXml.
            if (equip_) {
                this.MemBackText.text = COtherGameTextXml.GetInstance.GetGameTextData(0x5cb);
                this.MemEquipBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(0x600);
            } else if (!equip_) {
                this.MemBackText.text = string.Empty;
                this.MemEquipBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(0x61f);
            }
            // Later steps and every button handler read the item back through
            // CPopupManager.GetOwnItem.
            CPopupManager.GetInstance.SetOwnItem(item_);
            this.MemIsSmelt_ = issmelt_;
            // Re-arms the buttons for the new item.
            this.MemBtnClick = false;
            // Becomes true when the attack stat is 0; the item is then treated as defence gear for
            // the option rows and the smelt bonus.
            bool flag = false;
            float num = 0f;
            string name_ = string.Empty;
            // If the item code has no catalogue entry, Open returns here with the item already
            // stored and the old widget text left in place.
            CBaseItem itemData = COtherXMLParser.GetInstance.GetItemData(CPopupManager.GetInstance.GetOwnItem().MemBaseItem.MemItemCode);
            CEquipItem item2 = itemData as CEquipItem;
            if (itemData == null) {
                return;
            }
            // Non-equipment items skip every stat, grade and enchant-label step and go straight to
            // name, enchant count and image.
            if (item2 != null) {
                if (item2.MemEquipStats.MemAttack == 0) {
                    this.MemInfos[0].text = COtherGameTextXml.GetInstance.GetGameTextData(0x68a);
                    // int.Parse throws FormatException on a non-numeric job code. Row 0's value is
                    // written only when the player's object code equals the job code; otherwise it
                    // keeps its old text.
                    if (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode == int.Parse(item2.MemJobCode)) {
                        this.MemInfoValue[0].text = item2.MemEquipStats.MemDefence.ToString();
                        this.MemInfoUp[0].text = string.Empty;
                        this.MemInfoValue[0].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[1].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[2].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[3].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[4].transform.localPosition = this.MemNSmeltValue;
                    }
                    flag = true;
                } else {
                    this.MemInfos[0].text = COtherGameTextXml.GetInstance.GetGameTextData(0x6a0);
                    if (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode == int.Parse(item2.MemJobCode)) {
                        this.MemInfoValue[0].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[1].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[2].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[3].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[4].transform.localPosition = this.MemNSmeltValue;
                        this.MemInfoValue[0].text = item2.MemEquipStats.MemAttack.ToString();
                        this.MemInfoUp[0].text = string.Empty;
                    }
                }
                // Defence items look up options with type 1 and others with type 0. An option
                // equal to 0 leaves its row untouched, and row 4 is never filled here.
                if (flag) {
                    if (item2.MemEquipStats.MemOption1 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption1, 1, ref name_);
                        this.MemInfos[1].text = name_;
                        this.MemInfoValue[1].text = num.ToString();
                    }
                    if (item2.MemEquipStats.MemOption2 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption2, 1, ref name_);
                        this.MemInfos[2].text = name_;
                        this.MemInfoValue[2].text = num.ToString();
                    }
                    if (item2.MemEquipStats.MemOption3 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption3, 1, ref name_);
                        this.MemInfos[3].text = name_;
                        this.MemInfoValue[3].text = num.ToString();
                    }
                } else {
                    if (item2.MemEquipStats.MemOption1 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption1, 0, ref name_);
                        this.MemInfos[1].text = name_;
                        this.MemInfoValue[1].text = num.ToString();
                    }
                    if (item2.MemEquipStats.MemOption2 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption2, 0, ref name_);
                        this.MemInfos[2].text = name_;
                        this.MemInfoValue[2].text = num.ToString();
                    }
                    if (item2.MemEquipStats.MemOption3 != 0) {
                        num = this.FindAbility(item2, item2.MemEquipStats.MemOption3, 0, ref name_);
                        this.MemInfos[3].text = name_;
                        this.MemInfoValue[3].text = num.ToString();
                    }
                }
                // Fill rises in roughly sixths while the sprite shifts left about 14 units per
                // grade. For example, grade 3 gives fill 0.5 at x 43, and grade 6 gives fill 1 at
                // x 0. Grade 0 empties the fill without moving it, and any grade outside 0 to 6
                // leaves both fill and position as they were.
                switch (item2.MemEquipStats.MemGrade) {
                    case 0:
                        this.MemItemRank.fillAmount = 0f;
                        break;

                    case 1:
                        this.MemItemRank.fillAmount = 0.17f;
                        this.MemPosition.Set(70f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;

                    case 2:
                        this.MemItemRank.fillAmount = 0.34f;
                        this.MemPosition.Set(56f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;

                    case 3:
                        this.MemItemRank.fillAmount = 0.5f;
                        this.MemPosition.Set(43f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;

                    case 4:
                        this.MemItemRank.fillAmount = 0.67f;
                        this.MemPosition.Set(29f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;

                    case 5:
                        this.MemItemRank.fillAmount = 0.84f;
                        this.MemPosition.Set(15f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;

                    case 6:
                        this.MemItemRank.fillAmount = 1f;
                        this.MemPosition.Set(0f, -83f, -5f);
                        this.MemItemRank.transform.localPosition = this.MemPosition;
                        break;
                }
                // Smelt mode moves all value labels to x 152 and shows the stat bonus on row 0,
                // e.g. a MemPlusDefence of 12 displays "(+12)". It also clears the other up labels
                // and shows a green enchant label.
                if (this.MemIsSmelt_) {
                    this.MemInfoValue[0].transform.localPosition = this.MemSmeltValue;
                    this.MemInfoValue[1].transform.localPosition = this.MemSmeltValue;
                    this.MemInfoValue[2].transform.localPosition = this.MemSmeltValue;
                    this.MemInfoValue[3].transform.localPosition = this.MemSmeltValue;
                    this.MemInfoValue[4].transform.localPosition = this.MemSmeltValue;
                    if (flag) {
                        this.MemInfoUp[0].text = "(+" + item2.MemEquipStats.MemPlusDefence.ToString() + ")";
                    } else {
                        this.MemInfoUp[0].text = "(+" + item2.MemEquipStats.MemPlusAttack.ToString() + ")";
                    }
                    this.MemInfoUp[1].text = string.Empty;
                    this.MemInfoUp[2].text = string.Empty;
                    this.MemInfoUp[3].text = string.Empty;
                    this.MemInfoUp[4].text = string.Empty;
                    this.MemEnchantName.color = new Color(0.18f, 1f, 0.33f, 1f);
                    this.MemEnchantName.gameObject.SetActive(true);
                    this.MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(0x5f6);
                } else if (this.MemState == eItemPopupState.None) {
                    this.MemEnchantName.color = Color.red;
                    this.MemEnchantName.gameObject.SetActive(true);
                    this.MemEnchantName.text = COtherGameTextXml.GetInstance.GetGameTextData(0x5f5);
                } else {
                    this.MemEnchantName.gameObject.SetActive(false);
                }
            }
            this.MemItemName.text = itemData.MemItemName;
            // Slot 0 shows nothing and slot 3 shows "+3".
            if (CPopupManager.GetInstance.GetOwnItem().MemEnchantSlot == 0) {
                this.MemItemEnchantCount.text = string.Empty;
            } else {
                this.MemItemEnchantCount.text = "+" + CPopupManager.GetInstance.GetOwnItem().MemEnchantSlot.ToString();
            }
            // The image is chosen by the catalogue's UI number rather than loaded here.
            this.MemItemImg.sellectTextureNum = itemData.MemUINumber;
            // Mail mode hides the three action buttons and raises the panel depth above the 6 that
            // ClaseBtn restores.
            if (this.MemState == eItemPopupState.Mail) {
                this.MemSaleBtn.gameObject.SetActive(false);
                this.MemEquipBtn.gameObject.SetActive(false);
                this.MemEnchantBtn.gameObject.SetActive(false);
                UIPanel component = this.MemWin.GetComponent<UIPanel>();
                component.depth = 0x4b;
            }
        }

        /// <summary>
        /// Maps an option code of 1 to 4 to a stat and its label. Type 0 reads attack-side stats,
        /// type 1 reads defence-side stats. Any other code or type returns 0 and leaves name_
        /// unchanged, which may still hold the previous row's label because Open reuses one string.
        /// </summary>
        private float FindAbility(CEquipItem equipitem_, int count_, int type_, ref string name_) {
            float num = 0f;
            if (type_ == 0) {
                if (count_ == 1) {
                    num = equipitem_.MemEquipStats.MemPlusAttack;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x5bd);
                }
                if (count_ == 2) {
                    num = equipitem_.MemEquipStats.MemHit;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x690);
                }
                if (count_ == 3) {
                    num = equipitem_.MemEquipStats.MemCritical;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x5b9);
                }
                if (count_ == 4) {
                    num = equipitem_.MemEquipStats.MemCriticalMultiple;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x574);
                }
                return num;
            }
            if (type_ == 1) {
                if (count_ == 1) {
                    num = equipitem_.MemEquipStats.MemPlusDefence;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x5bc);
                }
                if (count_ == 2) {
                    num = equipitem_.MemEquipStats.MemHp;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x6b7);
                }
                if (count_ == 3) {
                    num = equipitem_.MemEquipStats.MemEva;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x65d);
                }
                if (count_ == 4) {
                    num = equipitem_.MemEquipStats.MemMov;
                    name_ = COtherGameTextXml.GetInstance.GetGameTextData(0x660);
                }
                return num;
            }
            return num;
        }

        /// <summary>
        /// Acts only for the object named Botton_X. In mail mode it first resets the panel depth to
        /// 6. Both paths block further button actions and ask CPopupManager to close the item
        /// popup.
        /// </summary>
        private void ClaseBtn(GameObject ptr_, object obj_) {
            string name = ptr_.name;
            if ((name != null) && (name == "Botton_X")) {
                if (this.MemState == eItemPopupState.Mail) {
                    UIPanel component = this.MemWin.GetComponent<UIPanel>();
                    component.depth = 6;
                    this.MemBtnClick = true;
                    CPopupManager.GetInstance.ItemPopUpUpClose();
                } else {
                    this.MemBtnClick = true;
                    CPopupManager.GetInstance.ItemPopUpUpClose();
                }
            }
        }

        /// <summary>
        /// Outside mail mode, clears the smelt flag and the item stored in CPopupManager, so later
        /// GetOwnItem calls return null.
        /// </summary>
        public void PopUpClose() {
            if (this.MemState != eItemPopupState.Mail) {
                this.MemIsSmelt_ = false;
                CPopupManager.GetInstance.SetOwnItem(null);
            }
        }

        /// <summary>
        /// Mail state reverts to None on close and keeps the smelt flag. Every other state clears
        /// the smelt flag and keeps its state.
        /// </summary>
        public override void Close() {
            if (this.MemState == eItemPopupState.Mail) {
                this.MemState = eItemPopupState.None;
            } else {
                this.MemIsSmelt_ = false;
            }
            base.Close();
        }

        /// <summary>
        /// Acts only once per Open, only for Botton_Enchant, and only when a stored item with a
        /// base item exists. Non-weapons get a notice instead of a request.
        /// </summary>
        private void ItemEnchantBtn(GameObject ptr_, object obj_) {
            string name = ptr_.name;
            if ((name != null) && (name == "Botton_Enchant")) {
                if (!this.MemBtnClick) {
                    COwnItem ownItem = CPopupManager.GetInstance.GetOwnItem();
                    if (ownItem != null) {
                        if (ownItem.MemBaseItem == null) {
                            return;
                        }
                        if (ownItem.MemBaseItem.MemItemType == CBaseItem.eItemType.Weapon) {
                            // Slots 0 to 4 may proceed; 5 or more only posts a notice and leaves
                            // the popup open.
                            if (ownItem.MemEnchantSlot > 4) {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(0x3df));
                            } else {
                                // Sends the enchant-cost request for this item index, then closes
                                // the popup and blocks further clicks.
                                AsyncSocketSampleApp.FrmClient.GetInstance.SendItemEnchantCost(ownItem.MemItemIndex);
                                CPopupManager.GetInstance.ItemPopUpUpClose();
                                this.MemBtnClick = true;
                            }
                        } else {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(0x457));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the item by index to fill the smelt popup, with a fixed "30 %" text. An unknown
        /// index still opens it, with an empty name, texture 0 and enchant 0. Afterwards it re-arms
        /// the buttons.
        /// </summary>
        public void PreSendItemEnchant(int cost_, uint index_) {
            COwnItem item = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(index_);
            string name_ = string.Empty;
            string percentage_ = "30 %";
            int textureNum = 0;
            uint enchant = 0;
            if (item != null) {
                name_ = item.MemBaseItem.MemItemName.ToString();
                textureNum = item.MemBaseItem.MemUINumber;
                enchant = item.MemEnchantSlot;
            }
            CPopupManager.GetInstance.SmeltPopupOpen(index_, name_, percentage_, cost_, textureNum, enchant);
            this.MemBtnClick = false;
        }

        /// <summary>
        /// After an earlier action it only closes the popup. Otherwise it closes only when a stored
        /// item with a base item exists, and returns silently if not.
        /// </summary>
        private void ItemEquipBtn(GameObject ptr_, object obj_) {
            string name = ptr_.name;
            if ((name != null) && (name == "Botton_Equip")) {
                if (this.MemBtnClick) {
                    CPopupManager.GetInstance.ItemPopUpUpClose();
                } else {
                    COwnItem item = CPopupManager.GetInstance.GetOwnItem();
                    if (item == null) {
                        return;
                    }
                    if (item.MemBaseItem == null) {
                        return;
                    }
                    CPopupManager.GetInstance.ItemPopUpUpClose();
                }
            }
        }

        public void Release() {
        }

        /// <summary>
        /// Ignored after an earlier action or when no item is stored.
        /// </summary>
        private void ToSaleBtn(GameObject ptr_, object obj_) {
            string name = ptr_.name;
            if ((name != null) && (name == "Botton_Sale")) {
                if (this.MemBtnClick) {
                    return;
                }
                COwnItem ownItem = CPopupManager.GetInstance.GetOwnItem();
                if (ownItem == null) {
                    return;
                }
                // Compares item indexes against every equipped slot; an equipped item only posts a
                // notice and the popup stays open.
                Dictionary<CBaseItem.eEquipType, COwnItem> equip = CInventoryManager.GetInstance.MemEquip.GetAllEquip();
                bool flag = false;
                foreach (COwnItem item2 in equip.Values) {
                    if (item2.MemItemIndex == ownItem.MemItemIndex) {
                        flag = true;
                        break;
                    }
                }
                if (flag) {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(0x3d7));
                } else {
                    if (ownItem.MemBaseItem == null) {
                        return;
                    }
                    // Only weapons open the sale popup and block further clicks; every other type
                    // with a base item just closes the item popup.
                    if (ownItem.MemBaseItem.MemItemType == CBaseItem.eItemType.Weapon) {
                        CPopupManager.GetInstance.MemSalePopupState = CPopupManager.SalePopupState.ItemPopUpOpenOne;
                        CPopupManager.GetInstance.SalePopUpOpen(ownItem);
                        this.MemBtnClick = true;
                    }
                    CPopupManager.GetInstance.ItemPopUpUpClose();
                }
            }
        }
    }
}
