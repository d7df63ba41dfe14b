/*
 * Runs a popup that feeds ore items into one soldier to raise its experience, then plays the
 * result animation. Init must run first: it binds widgets and the four count buttons. Open and
 * ChangeSlot copy the soldier and fill the slot, the ore stock and two exp bars (index 0 current,
 * index 1 preview). The count buttons change MemSoulOreCount and redraw the preview and cost, and
 * InjectionClick sends the request. ACKSoulInjection starts the effects and sets MemProgress,
 * after which Progress must be called every frame to step the Effect_State machine until
 * EffectReset reloads the soldier. While MemEffectRun is true, every input handler returns early.
 */
using System.Collections.Generic;
using AsyncSocketSampleApp;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// The holder calls Init once, then Open, Close and Progress, and forwards the server replies
    /// to the ACK methods. All state sits in instance fields shared by the handlers and the
    /// per-frame state machine.
    /// </summary>
    public class CGUISoulInjection
    {

        /// <summary>
        /// The widgets of the soldier slot on the left, filled by LeftSlotData and cleared by
        /// InitSlotData.
        /// </summary>
        struct Slot
        {
            public UIButton SlotBtn;
            public UILabel Enchant;
            public UILabel Level;
            public UITexture Img;
        }

        /// <summary>
        /// One exp bar with its level and percent labels. Init loads the NowExp widgets into
        /// element 0 and the FutureExp widgets into element 1.
        /// </summary>
        struct Exp
        {
            public UILabel Level;
            public UISprite ExpBar;
            public UILabel Percent;
        }

        /// <summary>
        /// Progress visits these states in a different order from their declaration: RightFlashEnd,
        /// ImgMoveEnd, MercenaryInfo, MercenaryInfoUpdateExp, BicSuccess, then BicSuccessEnd only
        /// when the per-ore exp is MemSoulExp2, then MercenaryInfoUpdateText, LeftFlashEnd and
        /// TheEnd.
        /// </summary>
        private enum Effect_State
        {
            None = 0,
            RightFlashEnd,
            ImgMoveEnd,
            MercenaryInfo,
            MercenaryInfoUpdateExp,
            MercenaryInfoUpdateText,
            LeftFlashEnd,
            TheEnd,
            BicSuccess,
            BicSuccessEnd,
        }

        /// <summary>
        /// Top-level mode read by Progress. None makes Progress return at once. UpdateEffect runs
        /// the Effect_State machine, and UpdateExp only ticks ExpUpdate.
        /// </summary>
        private enum Progress_State
        {
            None = 0,
            UpdateExp,
            UpdateEffect,
        }

        /// <summary>
        /// Multiplies Time.deltaTime in RightFlashEnd, so MemTimer reaches 1.0 after about 0.5
        /// seconds.
        /// </summary>
        private const float MemRightFlashEndSpeed = 2.0f;
        private UILabel MemOreCount;
        private UITexture MemOreImg;
        private GameObject MemWin;
        private Slot MemSlot;
        private Exp[] MemExp;
        private GameObject[] MemArrow;
        private GameObject[] MemBackground;
        private UIButton MemRunBtn;
        private UILabel MemRunMoneyBtnText;
        private UILabel MemRunBtnCostText;
        private UIButton MemCloseBtn;
        private GameObject MemTitle;
        /// <summary>
        /// A private copy made by CopySoldierData. The popup works on this copy and on
        /// MemSoldierAfter, not on the object passed in.
        /// </summary>
        private CSoldierDataBase MemSoldierData;
        private UIButton[] MemCountBtn;
        private UILabel MemOreMyCount;
        private UITexture MemMoveImg;
        private UILabel MemInfoText;
        /// <summary>
        /// Inventory key of the single largest matching ore stack found by SetOreData. It is sent
        /// to the server with the request.
        /// </summary>
        private uint MemSoulOreIndex;
        /// <summary>
        /// Upper bound for MemSoulOreCount: the number of matching ores owned, capped at 20.
        /// </summary>
        private int MemSoulOreTotal;
        /// <summary>
        /// Number of ores currently chosen with the count buttons, kept between 0 and
        /// MemSoulOreTotal.
        /// </summary>
        private int MemSoulOreCount;
        private Progress_State MemProgress;
        private Effect_State MemEffectState;
        /// <summary>
        /// Exp granted per ore in every preview and target calculation. Each count click resets it
        /// to MemSoulExp1, and ACKSoulInjection raises it to MemSoulExp2 when success_ is 2.
        /// </summary>
        private float MemSourOreExp;
        private bool MemEffectRun;
        private bool MemMaxLevelOn;
        /// <summary>
        /// Exp value the bar animation runs toward. It is set by the preview in
        /// SoulOreOperatorClick or by BicSuccess.
        /// </summary>
        private ulong MemSoldierMaxExp;
        /// <summary>
        /// Exp value currently drawn. ExpUpdate moves it step by step toward MemSoldierMaxExp.
        /// </summary>
        private ulong MemSoldierChangeExp;
        private float MemSoulExp1 = 600f;
        private float MemSoulExp2 = 900f;
        /// <summary>
        /// Scales the tick accumulator in Progress. At 60 fps a frame adds about 0.5 at 30, or
        /// about 0.17 at 10, so both pass the 0.1 threshold every frame.
        /// </summary>
        private float MemExpUpdateSpeed = 30.0f;
        /// <summary>
        /// Direction of the ExpUpdate animation: true counts up after a plus click or an injection,
        /// false counts down after a minus click.
        /// </summary>
        private bool MemPlusClick;
        /// <summary>
        /// True while bar 0 animates the injection result. ExpUpdate then draws into bar 0 and
        /// counts level-ups.
        /// </summary>
        private bool MemAfterUpdate;
        /// <summary>
        /// Level offset the animated bar has reached, counted from the original level. It starts at
        /// 1 in MercenaryInfo.
        /// </summary>
        private int  MemAfterPlusLevel;
        /// <summary>
        /// Number of level-ups already announced. A "LEVEL UP" text spawns each time this falls
        /// behind MemAfterPlusLevel.
        /// </summary>
        private int  MemAfterLevelupCount;
        /// <summary>
        /// Tick accumulator. Progress adds deltaTime times MemExpUpdateSpeed and compares the sum
        /// with 0.1 for exp ticks and with 2.5 for the stat texts.
        /// </summary>
        private float MemTimeInit;
        /// <summary>
        /// Ore count saved by SetOreData before it zeroes MemSoulOreCount. BicSuccess uses it to
        /// recompute the target exp.
        /// </summary>
        private int   MemBicOreCount;
        /// <summary>
        /// Stage of the stat texts in MercenaryInfoUpdateText: 0 attack next, 1 defence next, 2 HP
        /// next, 3 done.
        /// </summary>
        private int MemOutPutText = 0;
        private TweenPosition MoveImgtwPosition;
        private float MemTimer;
        /// <summary>
        /// Floating texts whose end TheEnd waits for. Entries start comparing equal to null once
        /// Unity has destroyed the objects.
        /// </summary>
        private List<GameObject> MemTextEffectList = new List<GameObject>();

        private GameObject MemEffect;
        private GameObject MemSubEffect;
        private GameObject MemSubEffect2;
        private GameObject MemSubEffect3;
        private GameObject MemSubEffect4;
        private TweenPosition MemMoneyTwPosition;
        /// <summary>
        /// Makes the cost text hide only once per injection after its upward tween passes y 38.
        /// </summary>
        private bool MemCoinVec = true;
        private TweenAlpha MemMoneyTwAlpha;
        /// <summary>
        /// Soldier state returned by the server. It is set in ACKSoulInjection and read by the
        /// effect states and ReSet.
        /// </summary>
        private CSoldierDataBase MemSoldierAfter;
        /// <summary>
        /// Cost of the current selection, computed by ACKSoulInjectionMoney and compared with the
        /// player's money in InjectionClick.
        /// </summary>
        int MemRequestMoney;


        /// <summary>
        /// The holder can poll this to know whether the injection animation still blocks input.
        /// </summary>
        public bool GetEffectRun()
        {
            return MemEffectRun;
        }
        #region 초기화
        /// <summary>
        /// Must run before any other member: every later method reads the widget fields set here.
        /// Paths are relative to obj_ and fixed. The four count buttons carry parameters 1 to 4,
        /// which SoulOreOperatorClick maps to -5, -1, +1 and +5.
        /// </summary>
        public void Init(Transform obj_)
        {
            MemWin = obj_.gameObject;
            MemSlot = new Slot();
            MemArrow = new GameObject[2];
            MemBackground = new GameObject[2];
            MemCountBtn = new UIButton[4];
            MemExp = new Exp[2];

            obj_.transform.FindChild("SoulInjection_PopUp/Titile/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1868);
            obj_.transform.FindChild("SoulInjection_PopUp/SuccessText").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1892);
            MemArrow[0] = obj_.transform.FindChild("SoulInjection_PopUp/Arrow").gameObject;
            MemArrow[1] = obj_.transform.FindChild("SoulInjection_PopUp/Arrow2").gameObject;
            MemCountBtn[0] = obj_.transform.FindChild("SoulInjection_PopUp/BtnOne").GetComponent<UIButton>();
            MemCountBtn[1] = obj_.transform.FindChild("SoulInjection_PopUp/BtnTwo").GetComponent<UIButton>();
            MemCountBtn[2] = obj_.transform.FindChild("SoulInjection_PopUp/BtnThree").GetComponent<UIButton>();
            MemCountBtn[3] = obj_.transform.FindChild("SoulInjection_PopUp/BtnFor").GetComponent<UIButton>();
            MemBackground[0] = obj_.transform.FindChild("SoulInjection_PopUp/TopBg").gameObject;
            MemBackground[1] = obj_.transform.FindChild("SoulInjection_PopUp/BottomBg").gameObject;
            MemCloseBtn = obj_.transform.FindChild("SoulInjection_PopUp/CloseBtn").GetComponent<UIButton>();
            MemOreMyCount = obj_.transform.FindChild("SoulInjection_PopUp/count").GetComponent<UILabel>();
            MemExp[0].Level = obj_.transform.FindChild("SoulInjection_PopUp/NowExp/level").GetComponent<UILabel>();
            MemExp[0].ExpBar = obj_.transform.FindChild("SoulInjection_PopUp/NowExp").GetComponent<UISprite>();
            MemExp[0].Percent = obj_.transform.FindChild("SoulInjection_PopUp/NowExp/Percent").GetComponent<UILabel>();
            obj_.transform.FindChild("SoulInjection_PopUp/NowExp/Text2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1893);
            MemExp[1].Level = obj_.transform.FindChild("SoulInjection_PopUp/FutureExp/level").GetComponent<UILabel>();
            MemExp[1].ExpBar = obj_.transform.FindChild("SoulInjection_PopUp/FutureExp").GetComponent<UISprite>();
            MemExp[1].Percent = obj_.transform.FindChild("SoulInjection_PopUp/FutureExp/Percent").GetComponent<UILabel>();
            obj_.transform.FindChild("SoulInjection_PopUp/FutureExp/Text2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1894);
            obj_.transform.FindChild("SoulInjection_PopUp/Manual").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1895);
            MemRunBtn = obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn").GetComponent<UIButton>();
            obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1896);
            MemRunMoneyBtnText = obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn/moneytext").GetComponent<UILabel>();
            MemRunBtnCostText = obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn/cost_text").GetComponent<UILabel>();
            MemMoneyTwPosition = obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn/cost_text").GetComponent<TweenPosition>();
            MemMoneyTwAlpha = obj_.transform.FindChild("SoulInjection_PopUp/SaleBtn/cost_text").GetComponent<TweenAlpha>();
            MemSlot.SlotBtn = obj_.transform.FindChild("SoulInjection_PopUp/Slot1").GetComponent<UIButton>();
            MemSlot.Enchant = obj_.transform.FindChild("SoulInjection_PopUp/Slot1/enchant").GetComponent<UILabel>();
            MemSlot.Level = obj_.transform.FindChild("SoulInjection_PopUp/Slot1/level").GetComponent<UILabel>();
            MemSlot.Img = obj_.transform.FindChild("SoulInjection_PopUp/Slot1/tex_Char").GetComponent<UITexture>();
            MemOreCount = obj_.transform.FindChild("SoulInjection_PopUp/Slot2/Count").GetComponent<UILabel>();
            MemOreImg = obj_.transform.FindChild("SoulInjection_PopUp/Slot2/tex_Char").GetComponent<UITexture>();
            MemMoveImg = obj_.transform.FindChild("SoulInjection_PopUp/MoveImg").GetComponent<UITexture>();
            MemInfoText = obj_.transform.FindChild("SoulInjection_PopUp/InfoText").GetComponent<UILabel>();
            // The info label is only a hidden template. CreateTextTween clones it, and this
            // position matches the start point of the clone's tween.
            MemInfoText.transform.localPosition = new Vector3(304, 56f, 0);
            MemInfoText.gameObject.SetActive(false);

            UIEventListener.Get(MemRunBtn.gameObject).onClick = InjectionClick;
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseClick;
            // The parameter values set below are unboxed as int in SoulOreOperatorClick, so they
            // must stay ints.
            UIEventListener.Get(MemCountBtn[0].gameObject).onClick = SoulOreOperatorClick;
            UIEventListener.Get(MemCountBtn[0].gameObject).parameter = 1;
            UIEventListener.Get(MemCountBtn[1].gameObject).onClick = SoulOreOperatorClick;
            UIEventListener.Get(MemCountBtn[1].gameObject).parameter = 2;
            UIEventListener.Get(MemCountBtn[2].gameObject).onClick = SoulOreOperatorClick;
            UIEventListener.Get(MemCountBtn[2].gameObject).parameter = 3;
            UIEventListener.Get(MemCountBtn[3].gameObject).onClick = SoulOreOperatorClick;
            UIEventListener.Get(MemCountBtn[3].gameObject).parameter = 4;
        }
        #endregion
        
        #region 기본 액션
        /// <summary>
        /// A value of 0 shows the popup and 1 hides it. Any other value changes nothing.
        /// </summary>
        public void ObjOnOff(int value_)
        {
            if (value_ == 0)
            {
                CGUIHelpMngr.InvenState = eInventoryState.Injection;

                // Unity's PlayerPrefs.GetInt returns 0 for a missing key, so the help popup opens
                // on the first open only. After that the stored 1 suppresses it.
                if (PlayerPrefs.GetInt("Injection") == 0)
                {
                    CGUIHelpMngr.GetInstance.OpenHelpPopup();
                    PlayerPrefs.SetInt("Injection", 1);
                    PlayerPrefs.Save();
                }
                MemWin.SetActive(true);
                MemWin.transform.FindChild("SoulInjection_PopUp").gameObject.SetActive(true);
            }
                
            if (value_ == 1)
            {
                CGUIHelpMngr.InvenState = eInventoryState.Default;
                MemWin.SetActive(false);
                MemWin.transform.FindChild("SoulInjection_PopUp").gameObject.SetActive(false);
            }    
        }
        /// <summary>
        /// Ignored while the effect runs, so the soldier cannot change under the animation. ReSet
        /// relies on EffectReset clearing MemEffectRun first.
        /// </summary>
        public void ChangeSlot(CSoldierDataBase SoldierData_)
        {
            if (MemEffectRun)
                return;
            
            CopySoldierData(SoldierData_);
            ChangeSlotData();
        }

        /// <summary>
        /// Copies only the listed fields into a new object. Any other field keeps the default of a
        /// new CSoldierDataBase, and mercenaryBase_ is the same reference as the source's.
        /// </summary>
        private void CopySoldierData(CSoldierDataBase SoldierData_)
        {
            CSoldierDataBase temp_ = new CSoldierDataBase();

            temp_.mercenaryBase_ = SoldierData_.mercenaryBase_;
            temp_.pk_ = SoldierData_.pk_;
            temp_.code_ = SoldierData_.code_;
            temp_.slot_ = SoldierData_.slot_;
            temp_.enchant_ = SoldierData_.enchant_;
            temp_.revivaltime = SoldierData_.revivaltime;
            temp_.exp = SoldierData_.exp;
            temp_.level = SoldierData_.level;
            temp_.overbreak = SoldierData_.overbreak;
            temp_.enchantpoint = SoldierData_.enchantpoint;
            temp_.itemcode1 = SoldierData_.itemcode1;
            temp_.enchant1 = SoldierData_.enchant1;
            temp_.itemcode2 = SoldierData_.itemcode2;
            temp_.enchant2 = SoldierData_.enchant2;

            MemSoldierData = temp_;
        }

        /// <summary>
        /// Shows the window before filling it. ChangeSlot does nothing while an effect runs, so the
        /// popup can open showing the previous data.
        /// </summary>
        public void Open(CSoldierDataBase SoldierData_)
        {
            ObjOnOff((int)ON_OFF.ON);
            ChangeSlot(SoldierData_);
        }

        /// <summary>
        /// Clears the slot widgets and the center text. The inventory model and center buttons are
        /// reloaded only when no soldier is held.
        /// </summary>
        public void Close()
        {
            InitSlotData();
            CUI_SoldierInventory InvenGui_ = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            InvenGui_.SetCenterText(string.Empty);

            if (MemSoldierData == null)
            {
                CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(null);
                CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
                InvenGui_.MemCenter.ItemEquipUpdate();
                CGUIInventoryRender.GetInstance.ModelInfo();
                InvenGui_.OnOffCenterBtn((int)InvenState.OFF);
            }
        }

        /// <summary>
        /// Closing goes through the inventory manager instead of calling Close here. It is blocked
        /// while the effect runs.
        /// </summary>
        private void CloseClick(GameObject ptr_, object obj_)
        {
            if (MemEffectRun)
                return;
            
            CGUIInventoryMngr.GetInstance.SoulInjectionClose();
        }
        #endregion

        #region 액션처리
        /// <summary>
        /// Shows or hides both exp bars and the second arrow together.
        /// </summary>
        private void ActiveOn(bool data_)
        {
            MemExp[0].ExpBar.gameObject.SetActive(data_);
            MemExp[1].ExpBar.gameObject.SetActive(data_);
            MemArrow[1].gameObject.SetActive(data_);
        }
        /// <summary>
        /// Blanks every slot and ore label and sets the slot texture number to 0, then hides the
        /// bars.
        /// </summary>
        void InitSlotData()
        {
            MemSlot.Enchant.text = string.Empty;
            MemSlot.Level.text = string.Empty;
            MemSlot.Img.sellectTextureNum = 0;
            MemRunMoneyBtnText.text = string.Empty;
            MemOreCount.text = string.Empty;
            MemOreMyCount.text = string.Empty;
            ActiveOn(false);
        }

        /// <summary>
        /// Whether the "+" enchant text appears is decided by MemSoldierData's enchant, while the
        /// shown enchant, level and texture come from data_.
        /// </summary>
        void LeftSlotData(CSoldierDataBase data_)
        {
            string enchant = string.Empty;

            if (MemSoldierData.enchant_ != 0)
            {
               enchant =  "+" + data_.enchant_.ToString();
            }
            MemSlot.Enchant.text = enchant;
            MemSlot.Level.text = "Lv. " + data_.level.ToString();
            MemSlot.Img.sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;
     
        }

        /// <summary>
        /// Picks a fixed ore item code from the soldier's attribute group. It sums every inventory
        /// stack with that code and records the key of the largest stack. An attribute outside the
        /// three groups leaves item_ null and SelectItemCode 0, so the image stays 0. Example:
        /// stacks of 12 and 15 give a shown count of 27 and the index of the 15 stack. The total is
        /// then capped to 20, so the label reads "0/20".
        /// </summary>
        void SetOreData()
        {
            MemOreCount.text = string.Empty;
            MemOreImg.sellectTextureNum = 0;
            int UINumber = 0;
            int SelectItemCode = 0;
            CBaseItem item_ = null;
            // Kept before the reset below, because SetOreData also runs in MercenaryInfo after the
            // injection and BicSuccess still needs the count that was sent.
            MemBicOreCount = MemSoulOreCount;// 연출작업
            MemSoulOreCount = 0;
            MemSoulOreIndex = 0;
            MemSoulOreTotal = 0;

            switch (MemSoldierData.mercenaryBase_.MemAttribute)
            {
                case eCharAttribute.GROUP_A:
                    {
                        item_ = COtherXMLParser.GetInstance.GetItemData(10601);
                        UINumber = item_.MemUINumber;
                        SelectItemCode = 10601;
                    }
                    break;

                case eCharAttribute.GROUP_B:
                    {
                        item_ = COtherXMLParser.GetInstance.GetItemData(10602);
                        UINumber = item_.MemUINumber;
                        SelectItemCode = 10602;
                    }
                    break;

                case eCharAttribute.GROUP_C:
                    {
                        item_ = COtherXMLParser.GetInstance.GetItemData(10603);
                        UINumber = item_.MemUINumber;
                        SelectItemCode = 10603;
                    }
                    break;
            }

            if (item_ != null)
            {
                MemOreImg.sellectTextureNum = UINumber;
            }

            CInventoryData inven_ = CInventoryManager.GetInstance.MemInven;
            int Count_ = 0;
            // 영혼석 찾기
            foreach (KeyValuePair<uint, COwnItem> temp in inven_.MemInven)
            {
                if (SelectItemCode == temp.Value.MemBaseItem.MemItemCode)
                {
                    Count_ += temp.Value.MemCount;

                    // During this loop MemSoulOreTotal holds the largest single stack seen. It is
                    // overwritten with the capped sum right after.
                    if (temp.Value.MemCount > MemSoulOreTotal)
                    {
                        MemSoulOreIndex = temp.Key;
                        MemSoulOreTotal = temp.Value.MemCount;
                    }
                }
            }

            MemOreCount.text = Count_.ToString();
            if (Count_ >= 20)
            {
                MemSoulOreTotal = 20;
                MemOreMyCount.text = MemSoulOreCount + "/20";
            }
            else
            {
                MemSoulOreTotal = Count_;
                MemOreMyCount.text = MemSoulOreCount + "/" + Count_;
            }
        }
        /// <summary>
        /// Rebuilds the whole popup for MemSoldierData: it hides the inventory center buttons,
        /// zeroes the selection, shows cost 0, refills the slot and ore stock, and sets both bars
        /// to the current progress. The bar fraction is (exp - table(level)) / (table(level+1) -
        /// table(level)). Example: table values 1000 and 2000 with exp 1500 give 0.5, drawn as
        /// "50%".
        /// </summary>
        private void ChangeSlotData()
        {
            if (MemEffectRun)
                return;

            if (MemSoldierData == null)
                return;
            CGUIInventoryMngr.GetInstance.SetLeftScrollSort(CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());
            CUI_SoldierInventory InvenGui_ = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            InvenGui_.SetCenterText(string.Empty);
            InvenGui_.OnOffCenterBtn((int)InvenState.HIDE);
            CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)CUI_SoldierInventory.CenterBtnMode.INJECTION, (byte)CenterWin_Effect.PLUS);
            InvenGui_.MemCenter.CenterBtnState();
            ActiveOn(true);
            MemMoveImg.gameObject.SetActive(false);
            MemRunBtnCostText.gameObject.SetActive(false);
            MemSoulOreCount = 0;
            // Runs after MemSoulOreCount is zeroed, so the cost text shows 0.
            ACKSoulInjectionMoney();
            LeftSlotData(MemSoldierData);  

            SetOreData();
            CExpData data_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level);
            CExpData data2_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + 1);

            float ExpProgress = 0.0f;
            ExpProgress = Mathf.Min((((MemSoldierData.exp) - (float)data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / (data2_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) - (float)data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))));

            // A fraction above 1 keeps only its part past the whole number. For example, 2.4 % 2
            // gives 0.4.
            if (ExpProgress > 1.0f)
            {
                int integerValue_ = (int)ExpProgress;
                ExpProgress %= integerValue_;
            }


            // A fraction of exactly 1.0 is drawn as the next level at 0% instead of a full bar.
            if (ExpProgress == 1.0f)
            {

                
                MemExp[0].Level.text = "Lv." + (MemSoldierData.level + 1);
                MemExp[0].ExpBar.fillAmount = 0f;
                MemExp[0].Percent.text = "0%";
                MemExp[1].Level.text = "Lv." + (MemSoldierData.level + 1);
                MemExp[1].ExpBar.fillAmount = 0f;
                MemExp[1].Percent.text = "0%";
            }
            else
            {
                MemExp[0].Level.text = "Lv." + (MemSoldierData.level);
                MemExp[0].ExpBar.fillAmount = ExpProgress;
                MemExp[0].Percent.text = ((int)(ExpProgress * 100)).ToString() + "%";
                MemExp[1].Level.text = "Lv." + (MemSoldierData.level);
                MemExp[1].ExpBar.fillAmount = ExpProgress;
                MemExp[1].Percent.text = ((int)(ExpProgress * 100)).ToString() + "%";
            }

            // Start value for the bar animation: ExpUpdate counts from here toward
            // MemSoldierMaxExp.
            MemSoldierChangeExp = (ulong)MemSoldierData.exp;
           
        }

        /// <summary>
        /// Adjusts the chosen ore count and redraws the preview bar and cost. Plus clicks are
        /// trimmed against the exp at level 30 + overbreak. Example: exp 1500, 600 per ore, limit
        /// 4000. A +5 press gives 5 ores and 4500 exp, and 500 / 600 removes none, so the preview
        /// shows Max and MemMaxLevelOn is set. A +1 press then reaches 5100, finds MemMaxLevelOn
        /// still set, opens the popup and restores the count to 5.
        /// </summary>
        private void SoulOreOperatorClick(GameObject obj,object data_) 
        {
            if (MemEffectRun)
                return;

            if (MemSoldierData == null)
            {
                return;
            }

            // A soldier already at level 30 + overbreak cannot take ores, so no count change is
            // allowed.
            if (MemSoldierData.level == (30 + MemSoldierData.overbreak))
            {
                CPopupManager.GetInstance.
                    PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(990),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                    COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE);
                return;
            }

            int btnIndex_ = (int)data_;
            // The per-ore exp goes back to the normal value on every click, so any raised value
            // from a previous reply no longer affects previews.
            MemSourOreExp = MemSoulExp1;
            int nowOre_ = MemSoulOreCount;
            // Exp the current selection would give before this click. MemMaxLevelOn is kept only
            // when the selection already reached the limit.
            ulong PlusExp = (ulong)(MemSoldierData.exp + MemSoulOreCount * MemSourOreExp);
            CExpData MaxExp_ = COtherXMLParser.GetInstance.GetExpData(30 + MemSoldierData.overbreak);

            if (PlusExp < MaxExp_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))
            {
                MemMaxLevelOn = false;
            }
            switch (btnIndex_)
            {
                // +1: limited to 20 and to the stock. When no ore is left to add, a popup opens
                // and nothing changes.
                case 3:
                    if (MemSoulOreCount >= 20)
                        return;

                    if (MemSoulOreTotal >= (MemSoulOreCount + 1))
                    {
                        MemSoulOreCount += 1;
                        MemPlusClick = true;
                    }
                    else
                    {
                        CPopupManager.GetInstance.
                            PopUpOpen(ePopupType.ONLYOK,
                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(836),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            string.Empty, ePopUpWhere.NONE);
                        return;
                    }
                    break;
                // +5: adds five, or fills up to MemSoulOreTotal when fewer than five remain. For
                // example, 17 chosen out of 20 becomes 20.
                case 4:
                    if (MemSoulOreCount >= 20)
                        return;

                    if (MemSoulOreTotal <= MemSoulOreCount)
                    {
                        CPopupManager.GetInstance.
                            PopUpOpen(ePopupType.ONLYOK,
                            COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(836),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            string.Empty, ePopUpWhere.NONE);
                        return;
                    }

                    if (MemSoulOreTotal >= (MemSoulOreCount + 5))
                    {
                        MemSoulOreCount += 5;
                        MemPlusClick = true;
                    }
                    else
                    {
                        MemSoulOreCount = MemSoulOreTotal;
                        MemPlusClick = true;
                    }
                    break;

                // -1: does nothing at 0. The animation direction is set to count down.
                case 2:
                    if (MemSoulOreCount <= 0)
                        return;

                    if (0 <= (MemSoulOreCount - 1))
                    {
                        MemSoulOreCount -= 1;

                        MemPlusClick = false;
                    }
                    break;

                // -5: floored at 0, so 3 chosen becomes 0.
                case 1:
                    if (MemSoulOreCount <= 0)
                        return;

                    if (0 <= (MemSoulOreCount - 5))
                    {
                        MemSoulOreCount -= 5;

                        MemPlusClick = false;
                    }
                    else
                    {
                        MemSoulOreCount = 0;
                        MemPlusClick = false;
                    }
                    break;
            }

            bool isMaxLevelCheck_ = false;

            // Only the plus buttons check the level limit. The minus buttons clear MemMaxLevelOn
            // in the else branch, so a later plus click can reach Max again without a popup.
            if (btnIndex_ >= 3 && btnIndex_ <= 4)
            {
                CExpData Next_ = COtherXMLParser.GetInstance.GetExpData(30 + MemSoldierData.overbreak);
                ulong ExpNext_ = (ulong)(MemSoldierData.exp + MemSoulOreCount * MemSourOreExp);

                if (btnIndex_ == 4)
                {
                    if (ExpNext_ > Next_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))
                    {
                        // Integer division removes only whole ores beyond the limit. A leftover
                        // overshoot smaller than one ore stays, and the check below then turns it
                        // into the Max state.
                        int Result_ = (int)(ExpNext_ - Next_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank));
                        int ReMove = Result_ / (int)MemSourOreExp;
                        MemSoulOreCount = MemSoulOreCount - ReMove;
                    }
                }

                ExpNext_ = (ulong)(MemSoldierData.exp + MemSoulOreCount * MemSourOreExp);

                if (ExpNext_ > Next_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))
                {
                    if (MemMaxLevelOn)
                    {
                        CPopupManager.GetInstance.
                            PopUpOpen(ePopupType.ONLYOK,
                            COtherGameTextXml.GetInstance.GetGameTextData(1583),
                            COtherGameTextXml.GetInstance.GetGameTextData(990),
                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                            string.Empty, ePopUpWhere.NONE);
                        // A click that would go past the limit while Max is already shown is
                        // undone in full, and the redraw is skipped.
                        MemSoulOreCount = nowOre_;
                        return;
                    }
                    else
                    {
                        isMaxLevelCheck_ = true;
                        MemMaxLevelOn = true;
                    }
                }
            }
            else
            {
                MemMaxLevelOn = false;
            }

            // Total exp the chosen ores would add, not a percentage: 5 ores at 600 give 3000.
            float Percent_ = MemSoulOreCount * MemSourOreExp;

            MemOreMyCount.text = MemSoulOreCount + "/" + MemSoulOreTotal;

            // At the limit the preview target is the limit exp itself. Otherwise it is the current
            // exp plus the added amount.
            if (isMaxLevelCheck_)
            {
                CExpData Exp_ = COtherXMLParser.GetInstance.GetExpData(30 + MemSoldierData.overbreak);
                MemSoldierMaxExp = Exp_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);
            }
            else 
            {
                MemSoldierMaxExp = (ulong)(MemSoldierData.exp + Percent_);
            }

            int LevelCount_=0;
            ulong AfterExp_=0;

            // Finds the first level above the current one whose table exp is not below the target.
            // The loop always runs at least once. Example: level 5, target 4500, table 3000 at
            // level 6 and 5000 at level 7 give LevelCount_ 2, so the preview shows "Lv.6" at 75%.
            do
            {
                LevelCount_ += 1;
                CExpData expData_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                AfterExp_ = expData_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);

            } while (MemSoldierMaxExp > AfterExp_);

            CExpData data2_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_-1);
            CExpData data3_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);

            float ExpProgress1_ = 0.0f;

            ExpProgress1_ = Mathf.Min((float)(MemSoldierMaxExp - data2_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / (float)(data3_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) - data2_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)));

            if (ExpProgress1_ > 1.0f)
            {
                int integerValue_ = (int)ExpProgress1_;
                ExpProgress1_ %= integerValue_;
            }
            if (ExpProgress1_ == 1.0f)
            {
                MemExp[1].Level.text = "Lv." + (data2_.MemLevel + 1);
                MemExp[1].ExpBar.fillAmount = 0f;
                MemExp[1].Percent.text = "0%";
            }
            else 
            {
                MemExp[1].Level.text = "Lv." + data2_.MemLevel;
                MemExp[1].ExpBar.fillAmount = ExpProgress1_;
                MemExp[1].Percent.text = ((int)(ExpProgress1_ * 100)).ToString() + "%";
            }

            // The Max state overrides the computed bar with a full bar and the limit level.
            if (isMaxLevelCheck_)
            {
                CExpData Exp_ = COtherXMLParser.GetInstance.GetExpData(30 + MemSoldierData.overbreak);
                MemExp[1].Level.text = "Lv." + (Exp_.MemLevel);
                MemExp[1].ExpBar.fillAmount = 1f;
                MemExp[1].Percent.text = "Max";
            }

            // Recomputes the cost for the new MemSoulOreCount.
            ACKSoulInjectionMoney();
        }
        #endregion

        #region Effect 관련

        /// <summary>
        /// Performs one animation tick and returns true once the drawn exp has reached the target.
        /// Counting up, each step is one percent of the current level's exp span times AddExp_, and
        /// the value is clamped to MemSoldierMaxExp. Counting down, each step is five percent of
        /// the span. Every call looks up the level bracket again, so a single step can cross a
        /// level boundary and the bar follows.
        /// </summary>
        bool ExpUpdate()
        {
            bool End_ = false;
            if (MemPlusClick)
            {
                int LevelCount_ = 0;
                ulong AfterExp_ = 0;
                do
                {
                    LevelCount_ += 1;
                    CExpData data_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                    AfterExp_ = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);

                } while (MemSoldierChangeExp > (ulong)AfterExp_);

                CExpData data2_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + (LevelCount_ - 1));
                // One percent of the span of the level the drawn value is in. For example, a span
                // from 3000 to 5000 gives 20.
                ulong ChangeRand_ = ((ulong)AfterExp_ - (ulong)data2_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / 100;

                ulong AddExp_ = 5;

                // After an injection the step grows with the levels still to go. For example, a
                // result level 8 with the bar at level 6 gives 5 + 2 × 2 = 9 percent per tick.
                if (MemSoldierAfter != null)
                {
                    ulong LevelResult_ = MemSoldierAfter.level - (ulong)data2_.MemLevel;
                    LevelResult_ *= 2;
                    AddExp_ += LevelResult_;
                }

                MemSoldierChangeExp = MemSoldierChangeExp + (ChangeRand_ * AddExp_);

                if (MemSoldierChangeExp >= MemSoldierMaxExp)
                {
                    End_ = true;
                    MemSoldierChangeExp = MemSoldierMaxExp;
                }

                LevelCount_ = 0;
                ulong AfterExp2_ = 0;

                do
                {
                    LevelCount_ += 1;
                    CExpData data_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                    AfterExp2_ = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);

                } while (MemSoldierChangeExp > AfterExp2_);

                CExpData data3_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_ - 1);
                CExpData data4_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                float ExpProgress_ = 0.0f;
                ExpProgress_ = Mathf.Min((float)(MemSoldierChangeExp - data3_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / (float)(data4_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) - data3_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)));

                if (ExpProgress_ > 1.0f)
                {
                    int intigerValue_ = (int)ExpProgress_;
                    ExpProgress_ %= intigerValue_;
                }
                // Preview ticks draw into bar 1. During the post-injection animation, ticks draw
                // into bar 0 and count level-ups.
                int index_ = 1;

                if (MemAfterUpdate)
                {
                    index_ = 0;

                    // MemAfterPlusLevel moves forward when the drawn value enters a higher level
                    // offset, or sits exactly at the end of the current one. Each such move spawns
                    // one "LEVEL UP" text. Example: offset 2 against 1 raises it to 2, and since
                    // the count 1 is below 2, one text spawns and the count becomes 2.
                    if (LevelCount_ == MemAfterPlusLevel)
                    {
                        if (ExpProgress_ == 1.0f)
                        {
                            MemAfterPlusLevel += 1;
                        }
                    }
                    else if (LevelCount_ > MemAfterPlusLevel)
                    {
                        MemAfterPlusLevel += 1;
                    }

                    if (MemAfterLevelupCount < MemAfterPlusLevel)
                    {
                        CreateTextTween("LEVEL UP");
                        MemAfterLevelupCount += 1;
                    }
                }


                if (ExpProgress_ == 1.0f)
                {
                    MemExp[index_].Level.text = "Lv." + (data3_.MemLevel + 1);
                    MemExp[index_].ExpBar.fillAmount = 0f;
                    MemExp[index_].Percent.text = "0%";
                }
                else
                {
                    MemExp[index_].Level.text = "Lv." + (data3_.MemLevel);

                    MemExp[index_].ExpBar.fillAmount = ExpProgress_;
                    MemExp[index_].Percent.text = ((int)(ExpProgress_ * 100)).ToString() + "%";
                }
            }
            else // 돌아오는 카운트 연출
            {
                int LevelCount_ = 0;
                ulong AfterExp_ = 0;
                do
                {
                    LevelCount_ += 1;
                    CExpData data_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                    AfterExp_ = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);

                } while (MemSoldierChangeExp > (ulong)AfterExp_);

                CExpData data2_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + (LevelCount_ - 1));
                ulong ChangeRand_ = ((ulong)AfterExp_ - (ulong)data2_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / 100;

                // If a full step would go below zero, the value is reset to the soldier's own exp
                // instead of subtracting.
                if (MemSoldierChangeExp < (ChangeRand_ * (ulong)5))
                {
                    MemSoldierChangeExp = (ulong)MemSoldierData.exp;
                }
                else
                {
                    MemSoldierChangeExp = MemSoldierChangeExp - (ChangeRand_ * (ulong)5);
                }

                // Counting down ends once the value is at or below the target, and the value is
                // clamped to it.
                if (MemSoldierChangeExp <= MemSoldierMaxExp)
                {
                    End_ = true;
                    MemSoldierChangeExp = MemSoldierMaxExp;
                }

                LevelCount_ = 0;
                ulong AfterExp2_ = 0;
                do
                {
                    LevelCount_ += 1;
                    CExpData data_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                    AfterExp2_ = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);

                } while (MemSoldierChangeExp > AfterExp2_);

                CExpData data3_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_ - 1);
                CExpData data4_ = COtherXMLParser.GetInstance.GetExpData(MemSoldierData.level + LevelCount_);
                float ExpProgress_ = 0.0f;
                ExpProgress_ = Mathf.Min((float)(MemSoldierChangeExp - data3_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)) / (float)(data4_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank) - data3_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank)));

                if (ExpProgress_ == 1.0f)
                {
                    MemExp[1].Level.text = "Lv." + (data3_.MemLevel + 1);
                    MemExp[1].ExpBar.fillAmount = 0f;
                    MemExp[1].Percent.text = "0%";
                }
                else
                {
                    MemExp[1].Level.text = "Lv." + (data3_.MemLevel);

                    MemExp[1].ExpBar.fillAmount = ExpProgress_;
                    MemExp[1].Percent.text = ((int)(ExpProgress_ * 100)).ToString() + "%";
                }
            }

            return End_;
            
        }
        

        /// <summary>
        /// Must be called every frame by the holder while the popup is alive. It does nothing when
        /// MemProgress is None.
        /// </summary>
        public void Progress()
        {
            if (MemProgress == Progress_State.None)
                return;

            switch (MemProgress)
            {
                case Progress_State.UpdateExp:
                    // Uses the same accumulator pattern as the effect states: one ExpUpdate tick
                    // per 0.1 accumulated. When the tick reports completion, the update request is
                    // withdrawn.
                    MemTimeInit += (Time.deltaTime * MemExpUpdateSpeed);
                    if (MemTimeInit > 0.1f)
                    {
                        MemTimeInit = 0.0f;
                        if (ExpUpdate())
                        {
                            CGUIInventoryMngr.GetInstance.SetInjectionUpdateRequest(false);
                            MemProgress = Progress_State.None;
                        }
                    }
                    break;

                case Progress_State.UpdateEffect:
                    {
                        // Effect ticks use speed 10. No later step sets it back to 30, so later
                        // UpdateExp ticks also run at 10.
                        MemExpUpdateSpeed = 10.0f;
                        switch (MemEffectState)
                        {
                            // Waits about 0.5 seconds, then sends a copy of the ore image from the
                            // right slot (x 512) to the left slot (x 305) over 0.5 seconds.
                            case Effect_State.RightFlashEnd:
                                MemTimer += Time.deltaTime * MemRightFlashEndSpeed;

                                if (MemTimer >= 1.0f)
                                {
                                    MemMoveImg.sellectTextureNum = MemOreImg.sellectTextureNum;
                                    MemMoveImg.gameObject.SetActive(true);
                                    MoveImgtwPosition = MemMoveImg.GetComponent<TweenPosition>();
                                    MoveImgtwPosition.from = new Vector3(512.0f, 97.0f, 0);
                                    MoveImgtwPosition.to = new Vector3(305.0f, 97.0f, 0);
                                    MoveImgtwPosition.duration = 0.5f;
                                    MoveImgtwPosition.PlayForward();
                                    MemEffectState = Effect_State.ImgMoveEnd;
                                }
                                break;

                            case Effect_State.ImgMoveEnd:
                                // The test uses 306 rather than 305, so the step fires as the
                                // tween lands even if the float position never equals 305 exactly.
                                if (MoveImgtwPosition.value.x <= 306.0f)
                                {
                                    MoveImgtwPosition.ResetToBeginning();
                                    MemMoveImg.gameObject.SetActive(false);
                                    MemEffectState = Effect_State.MercenaryInfo;
                                }
                                break;

                            // Switches the left slot to the server result and restarts the
                            // animation from the original exp into bar 0, with both level counters
                            // at 1. SetOreData refreshes the stock after the ores were used.
                            // MemSoldierMaxExp still holds the target set when the reply arrived.
                            case Effect_State.MercenaryInfo:
                                if (MemSoldierAfter != null)
                                {
                                    LeftSlotData(MemSoldierAfter);
                                    MemEffectState = Effect_State.MercenaryInfoUpdateExp;
                                    MemPlusClick = true;
                                    MemSoldierChangeExp = (ulong)MemSoldierData.exp;
                                    MemAfterUpdate = true;
                                    MemAfterPlusLevel = 1;
                                    MemAfterLevelupCount = 1;
                                    SetOreData();

                                    MemTimeInit = 0.0f;
                                    CGUIInventoryMngr.GetInstance.ChangeCenter(MemSoldierAfter);
                                }

                                // The cost text tweens up to y 40. Once it passes 38 it is hidden
                                // and its tween is rewound, and MemCoinVec makes this happen only
                                // once. The same check repeats in the later states so the hide
                                // happens whichever state is active.
                                if (MemMoneyTwPosition.value.y >= 38.0f && MemCoinVec)
                                {
                                    MemMoneyTwPosition.ResetToBeginning();
                                    
                                    MemRunBtnCostText.gameObject.SetActive(false);
                                    MemCoinVec = false;
                                }
                                break;

                            // Ticks bar 0 toward the target. On completion it leaves after-update
                            // mode and moves to BicSuccess.
                            case Effect_State.MercenaryInfoUpdateExp:
                                MemTimeInit += (Time.deltaTime * MemExpUpdateSpeed);
                                if (MemTimeInit > 0.1f)
                                {
                                    MemTimeInit = 0.0f;
                                    if (ExpUpdate())
                                    {
                                        MemAfterUpdate = false;
                                        MemEffectState = Effect_State.BicSuccess;
                                        MemOutPutText = 0;
                                        MemTimeInit = 0.0f;
                                    }
                                }
                                if (MemMoneyTwPosition.value.y >= 38.0f && MemCoinVec)
                                {
                                    MemMoneyTwPosition.ResetToBeginning();
                                    MemRunBtnCostText.gameObject.SetActive(false);
                                    MemCoinVec = false;
                                }
                                break;

                            // Shows up to three stat texts, about 0.25 seconds apart at speed 10
                            // (2.5 / 10). Each text is the result level minus the old level, times
                            // a per-level stat. Result levels of 31 and above use the Limit stat
                            // fields instead of the Level ones. With no level gained, the texts
                            // are skipped and the state moves straight on with the sound.
                            case Effect_State.MercenaryInfoUpdateText:
                                MemTimeInit += (Time.deltaTime * MemExpUpdateSpeed);
                                if (MemTimeInit > 2.5f && MemOutPutText == 0)
                                {
                                    int HoneyOre_ = MemSoldierAfter.level - MemSoldierData.level;
                                    if (HoneyOre_ != 0)
                                    {
                                        if (MemSoldierAfter.level >= 31)
                                        {
                                            MemTextEffectList.Add(CreateTextTween(COtherGameTextXml.GetInstance.GetGameTextData(1445) + MemSoldierAfter.mercenaryBase_.MemLimitAttack * HoneyOre_));
                                        }
                                        else
                                        {
                                            MemTextEffectList.Add(CreateTextTween(COtherGameTextXml.GetInstance.GetGameTextData(1445) + MemSoldierAfter.mercenaryBase_.MemLevelAttack * HoneyOre_));
                                        }
                                        MemTimeInit = 0.0f;
                                        MemOutPutText = 1;
                                    }
                                    else
                                    {
                                        MemOutPutText = 3;
                                        MemTimeInit = 0.0f;
                                        MemEffectState = Effect_State.LeftFlashEnd;

                                        //소리
                                        GameObject SoundManager_Obj = GameObject.Find("SoundManager");
                                        if (SoundManager_Obj != null)
                                        {
                                            SoundManager_Obj.GetComponent<Soundmanager>().NonStopOneShotPlay("Ef_0007");
                                        }
                                    }
                                }

                                if (MemTimeInit > 2.5f && MemOutPutText == 1)
                                {
                                    int HoneyOre_ = MemSoldierAfter.level - MemSoldierData.level;
                                    if (MemSoldierAfter.level >= 31)
                                    {
                                        MemTextEffectList.Add(CreateTextTween(COtherGameTextXml.GetInstance.GetGameTextData(1444) + MemSoldierAfter.mercenaryBase_.MemLimitDefence * HoneyOre_));
                                    }
                                    else
                                    {
                                        MemTextEffectList.Add(CreateTextTween(COtherGameTextXml.GetInstance.GetGameTextData(1444) + MemSoldierAfter.mercenaryBase_.MemLevelDefense * HoneyOre_));
                                    }
                                    MemOutPutText = 2;
                                    MemTimeInit = 0.0f;
                                }

                                if (MemTimeInit > 2.5f && MemOutPutText == 2)
                                {
                                    int HoneyOre_ = MemSoldierAfter.level - MemSoldierData.level;
                                    if (MemSoldierAfter.level >= 31)
                                    {
                                        MemTextEffectList.Add(CreateTextTween("+ HP " + MemSoldierAfter.mercenaryBase_.MemLimitHp * HoneyOre_));
                                    }
                                    else
                                    {
                                        MemTextEffectList.Add(CreateTextTween("+ HP " + MemSoldierAfter.mercenaryBase_.MemLevelHP * HoneyOre_));
                                    }
                                    MemOutPutText = 3;
                                    MemTimeInit = 0.0f;
                                    MemEffectState = Effect_State.LeftFlashEnd;

                                    //소리
                                    GameObject SoundManager_Obj = GameObject.Find("SoundManager");
                                    if (SoundManager_Obj != null)
                                    {
                                        SoundManager_Obj.GetComponent<Soundmanager>().NonStopOneShotPlay("Ef_0007");
                                    }
                                }
                                if (MemMoneyTwPosition.value.y >= 38.0f && MemCoinVec)
                                {
                                    MemMoneyTwPosition.ResetToBeginning();
                                    MemRunBtnCostText.gameObject.SetActive(false);
                                    MemCoinVec = false;
                                }
                                break;

                            // Waits until the animation on the main effect's child has stopped
                            // playing.
                            case Effect_State.LeftFlashEnd:
                                if (MemEffect == null)
                                    break;

                                if (MemMoneyTwPosition.value.y >= 38.0f && MemCoinVec)
                                {
                                    MemMoneyTwPosition.ResetToBeginning();
                                    MemRunBtnCostText.gameObject.SetActive(false);
                                    MemCoinVec = false;
                                }

                                if (MemEffect.transform.FindChild("soul_inject_01").animation.isPlaying == false)
                                {
                                    MemEffectState = Effect_State.TheEnd;
                                }
                                break;

                            // Removes at most one destroyed text per frame. EffectReset runs only
                            // once the list is empty.
                            case Effect_State.TheEnd:
                                if (MemTextEffectList != null)
                                {
                                    if (MemTextEffectList.Count > 0)
                                    {
                                        for (int i = 0; i < MemTextEffectList.Count; i++)
                                        {
                                            if (MemTextEffectList[i] == null)
                                            {
                                                MemTextEffectList.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        EffectReset();
                                    }
                                }

                                break;

                            // Runs only when the reply raised the per-ore exp. It recomputes the
                            // target from the ore count that was sent, capped at the limit exp,
                            // and jumps the drawn value to it. One ExpUpdate then redraws bar 1,
                            // because MemAfterUpdate is false here, and that bar is copied to bar
                            // 0.
                            case Effect_State.BicSuccess:
                                if (MemSourOreExp == MemSoulExp2) 
                                {
                                    MemSubEffect3.SetActive(true);
                                    MemSubEffect4.SetActive(true);
                                    CExpData data_ = COtherXMLParser.GetInstance.GetExpData(30 + MemSoldierData.overbreak);
                                    ulong ExpNext_ = (ulong)(MemSoldierData.exp + MemBicOreCount * MemSourOreExp);

                                    if (ExpNext_ > data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank))
                                    {
                                        MemSoldierMaxExp = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);
                                        MemSoldierChangeExp = data_.GetMercenaryExp(MemSoldierData.mercenaryBase_.MemRank);
                                    }
                                    else
                                    {
                                        MemSoldierMaxExp = ExpNext_;
                                        MemSoldierChangeExp = ExpNext_;
                                    }

                                    ExpUpdate();
                                    MemExp[0].Level.text = MemExp[1].Level.text;
                                    MemExp[0].ExpBar.fillAmount = MemExp[1].ExpBar.fillAmount;
                                    MemExp[0].Percent.text = MemExp[1].Percent.text;
                                    MemEffectState = Effect_State.BicSuccessEnd;
                                }
                                else
                                {
                                    MemEffectState = Effect_State.MercenaryInfoUpdateText;
                                }
                                break;

                            // Waits for the success text animation, then hides that effect,
                            // destroys the loaded label and continues with the stat texts.
                            // ACKSoulInjection loads a new label on the next reply.
                            case Effect_State.BicSuccessEnd:
                                if (MemSourOreExp == MemSoulExp2) 
                                {
                                    if (!MemSubEffect3.transform.FindChild("sucess_text_02").animation.isPlaying) 
                                    {
                                        MemSubEffect3.SetActive(false);
                                        MemSubEffect3 = null;
                                        MemEffectState = Effect_State.MercenaryInfoUpdateText;
                                        Object.Destroy(MemSubEffect4);
                                        MemSubEffect4 = null;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }


        }

        /// <summary>
        /// Ends the animation and hands control back. MemEffectRun is cleared before ReSet, because
        /// ReSet reloads through ChangeSlot, which returns early while the run flag is set. The
        /// front box and the NotCoercively flag set during the request are released here.
        /// </summary>
        private void EffectReset()
        {
            MemEffect.SetActive(false);
            MemEffect = null;
            MemSubEffect.SetActive(false);
            MemSubEffect = null;
            MemSubEffect2.SetActive(false);
            MemSubEffect2 = null;
            MemEffectRun = false;
            ReSet();
            CGUIInventoryMngr.GetInstance.SetInjectionUpdateRequest(false);
            CNGUIMngr.GetInstance.FrontBoxDelete();
            MemProgress = Progress_State.None;
            MemEffectState = Effect_State.None;
            CNGUIMngr.GetInstance.NotCoercively = false;
            CGUIInventoryRender.GetInstance.ModelInfo();
        }

        #endregion

        #region 패킷처리

        /// <summary>
        /// Validates before sending: a soldier must be held, no effect may be running, the level
        /// must be under the limit, at least one ore must be chosen, and the cost must not exceed
        /// the player's money. Each failure opens its own popup and returns. MemSoldierAfter is
        /// cleared so no old result is used before the reply sets it.
        /// </summary>
        private void InjectionClick(GameObject ptr_, object obj_)
        {
            if (MemSoldierData == null)
            {
                return;
            }

            if (MemEffectRun)
                return;

            if (MemSoldierData.level == (30 + MemSoldierData.overbreak))
            {
                CPopupManager.GetInstance.
                    PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(990),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                    string.Empty, ePopUpWhere.NONE);
                return;
            }


            if (MemSoulOreCount < 1)
            {
                CPopupManager.GetInstance.
                    PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(1221),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                    string.Empty, ePopUpWhere.NONE);
                return;
            }

            if (MemRequestMoney > CPlayerManager.GetInstance.MyPlayerData.GetMoney())
            {
                CPopupManager.GetInstance.
                    PopUpOpen(ePopupType.SMALL,
                    COtherGameTextXml.GetInstance.GetGameTextData(1662),
                    COtherGameTextXml.GetInstance.GetGameTextData(690),
                    COtherGameTextXml.GetInstance.GetGameTextData(1571),
                    COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE);
                return;
            }
            MemSoldierAfter = null;
            COwnItem temp_ = CInventoryManager.GetInstance.MemInven.MemInven[MemSoulOreIndex];

            // The count fits in a byte because the buttons keep it at 20 or below.
            SendServerData(MemSoldierData.pk_, (byte)MemSoulOreCount, MemSoulOreIndex);
            
        }
        /// <summary>
        /// Shows the loading indicator and a front box before sending. The reply handlers remove
        /// them.
        /// </summary>
        private void SendServerData(uint pk_, byte count_, uint Index_)
        {
            CNGUIMngr.GetInstance.OpenSmallLoad();
            CNGUIMngr.GetInstance.FrontBoxCreate();
            FrmClient.GetInstance.SoulOreLevelUp(pk_, count_, Index_);
        }

        /// <summary>
        /// Removes the loading indicator and front box without starting any effect.
        /// </summary>
        public void ACKSoulInjectionRelese()
        {
            CNGUIMngr.GetInstance.CloseSmallLoad();
            CNGUIMngr.GetInstance.FrontBoxDelete();
        }

        /// <summary>
        /// Builds the result soldier from the reply and attaches its mercenary data by code. A
        /// success_ of 2 switches to the raised per-ore exp that BicSuccess checks. It then
        /// positions and enables the effect objects and starts the cost text tween. It also jumps
        /// the preview bar to its target and starts the effect state machine with input blocked.
        /// The front box stays until EffectReset.
        /// </summary>
        public void ACKSoulInjection(_stMercenaryData data_, byte success_)
        {
            CNGUIMngr.GetInstance.CloseSmallLoad();
            
            CSoldierDataBase temp = SoldierBaseData.GetInstance.DataParsing(data_);

            temp.mercenaryBase_ = COtherXMLParser.GetInstance.GetMercenaryData(data_.code_);
            
            MemSoldierAfter = temp;

            if (success_ == 2) 
            {
                MemSourOreExp = MemSoulExp2;
            }
            

            GameObject EffectUI = GameObject.Find("Effect");

            // The effect object is placed over the soldier slot using ParentVector, which adds up
            // local positions up to the window.
            MemEffect = EffectUI.transform.FindChild("hfx-ui-soul-inject01").gameObject;
            MemEffect.transform.localScale = new Vector3(375.0f, 375.0f, 375.0f);
            Vector3 Parent_ = ParentVector(MemSlot.SlotBtn.gameObject);
            MemEffect.transform.localPosition = new Vector3(Parent_.x, Parent_.y, 0);
            MemEffect.SetActive(true);

            MemSubEffect = EffectUI.transform.FindChild("hfx-ui-soul-inject02").gameObject;
            MemSubEffect.transform.localScale = new Vector3(390.0f, 410.0f, 400.0f);
            CUI_SoldierInventory InvenGui_ = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
            GameObject Temp_ = InvenGui_.MemCenter.GetExpObject();

            // Without an exp object in the inventory center, the second effect keeps its previous
            // position.
            if (Temp_ != null)
            {
                Vector3 Parent2_ = ParentVector(Temp_);
                MemSubEffect.transform.localPosition = new Vector3(Parent2_.x, Parent2_.y, 0);
            }

            MemSubEffect.SetActive(true);

            MemSubEffect2 = EffectUI.transform.FindChild("hfx-ui-coinout01").gameObject;
            MemSubEffect2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            MemSubEffect2.transform.localPosition = new Vector3(MemRunBtn.transform.localPosition.x - 68f, MemRunBtn.transform.localPosition.y - 7f, 0);
            MemSubEffect2.SetActive(true);

            MemSubEffect3 = EffectUI.transform.FindChild("hfx-ui-sucesstext02").gameObject;
            MemSubEffect3.transform.localScale = new Vector3(400.0f, 400.0f, 400.0f);
            MemSubEffect3.transform.localPosition = new Vector3(400.0f, -140.0f, 0);

            // The loaded success label is created once and reused. BicSuccessEnd destroys it and
            // nulls the field, so the next reply loads it again.
            if (MemSubEffect4 == null)
            {
                Object Effect_ = Resources.Load("Effect/01. Effect Data/05_UI/sucess_text02/BigSucess");
                MemSubEffect4 = Object.Instantiate(Effect_) as GameObject;
                MemSubEffect4.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2065);
                MemSubEffect4.transform.parent = CNGUIMngr.GetInstance.GetUICamera(0).transform;
            }

            MemSubEffect4.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            MemSubEffect4.transform.localPosition = new Vector3(400.0f, -140.0f, 0);
            
            MemSubEffect4.SetActive(false);

            // The cost text shows the button's formatted cost with a minus sign. It fades in to
            // 0.8 and rises 40 units over 1.5 seconds.
            MemRunBtnCostText.text = "-" + MemRunMoneyBtnText.text;
            MemRunBtnCostText.gameObject.SetActive(true);
            MemMoneyTwAlpha.from = 0f;
            MemMoneyTwAlpha.to = 0.8f;
            MemMoneyTwAlpha.duration = 0.7f;
            MemMoneyTwAlpha.PlayForward();
            MemMoneyTwPosition.from = new Vector3(-87f, 0, 0);
            MemMoneyTwPosition.to = new Vector3(-87f, 40f, 0);
            MemMoneyTwPosition.duration = 1.5f;
            MemMoneyTwPosition.PlayForward();
            MemCoinVec = true;


            MemEffectRun = true;
            MemTimer = 0.0f;
            // Jumping the drawn value to the preview target makes this ExpUpdate call draw the
            // final preview at once.
            MemSoldierChangeExp = MemSoldierMaxExp;
            ExpUpdate();
            CGUIInventoryMngr.GetInstance.SetInjectionUpdateRequest(true);
            MemProgress = Progress_State.UpdateEffect;
            MemEffectState = Effect_State.RightFlashEnd;
            CNGUIMngr.GetInstance.NotCoercively = true;

            GameObject SoundManager_Obj = GameObject.Find("SoundManager");

            if (SoundManager_Obj != null)
            {
                 SoundManager_Obj.GetComponent<Soundmanager>().OneShotPlay("ETC_1121");
            }
            

            
        }

        /// <summary>
        /// Publishes the result to the shared soldier stores: the registered copy is updated only
        /// when the soldier has a slot and that slot already holds data. It then reloads the
        /// soldier by pk_ and refills the popup through ChangeSlot.
        /// </summary>
        void ReSet()
        {   
            MemSoldierData = null;

            if (MemSoldierAfter.slot_ != 0)
            {
                CSoldierDataBase check_ = cRegistSoldier.GetInstance.GetData(MemSoldierAfter.slot_);
                if (check_ != null)
                {
                    cRegistSoldier.GetInstance.SetData(MemSoldierAfter);
                           
                }
            }

            SoldierBaseData.GetInstance.Renewal(MemSoldierAfter);

            CSoldierDataBase data_ = SoldierBaseData.GetInstance.LoadCardData(MemSoldierAfter.pk_);

            CGUIInventoryMngr.GetInstance.SetLeftScrollSort(CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());
            CGUIInventoryMngr.GetInstance.SetRightScrollSort(CGUIInventoryMngr.GetInstance.GetLastRightScrollSort());
            ChangeSlot(data_);
        }

        #endregion

        #region 기타

        /// <summary>
        /// Cost is the soldier's rank times 100 per ore. Values of 1000 and more get separators by
        /// walking the digits backwards and adding a comma before every fourth digit. Example: rank
        /// 3 with 5 ores gives 1500. Reversed, the digits are 0, 0, 5, then a comma before 1, and
        /// reversing back gives "1,500". Values up to 999 are shown as they are.
        /// </summary>
        public void ACKSoulInjectionMoney()
        {
            int Temp_ = (int)MemSoldierData.mercenaryBase_.MemRank * 100;
            int NeedMoney = Temp_ * MemSoulOreCount;
            MemRequestMoney = NeedMoney;
            string text_ = string.Empty;
            char[] TempChar_ = null;
            List<char> Result_ = new List<char>();

            if (NeedMoney > 999)
            {
                TempChar_ = NeedMoney.ToString().ToCharArray();
                int Count_ = 0;
                for (int i = TempChar_.Length - 1; i >= 0; i--)
                {

                    Count_ += 1;
                    if (Count_ % 4 == 0)
                    {  
                        Result_.Add(',');
                    }
                    Result_.Add(TempChar_[i]);
                }

                for (int DataCount = Result_.Count - 1; DataCount >= 0; DataCount--)
                {
                    text_ += Result_[DataCount];
                }
            }
            else
            {
                text_ = NeedMoney.ToString();
            }
            MemRunMoneyBtnText.text = text_;
        }

        // 플로팅 텍스트 연출
        private GameObject CreateTextTween(string text_)
        {
            // Clones the hidden info label under the same parent, adds InjectionAlphaStartTime and
            // tweens it from y 56 to y 150. Callers that need to wait for the text add the
            // returned object to MemTextEffectList. The "LEVEL UP" call drops it.
            GameObject obj_ = Object.Instantiate(MemInfoText.gameObject) as GameObject;
            obj_.transform.parent = MemInfoText.transform.parent;
            obj_.transform.localScale = MemInfoText.transform.localScale;
            obj_.transform.localPosition = MemInfoText.transform.localPosition;
            obj_.name = "LevelUPText";
            obj_.SetActive(true);
            obj_.GetComponent<UILabel>().text = text_;
            obj_.AddComponent<InjectionAlphaStartTime>();
            TweenPosition temp_ = obj_.GetComponent<TweenPosition>();
            temp_.from = new Vector3(304.0f, 56.0f, 0f);
            temp_.to = new Vector3(304.0f, 150.0f, 0f);
            temp_.PlayForward();

            return obj_;
        }
        /// <summary>
        /// Adds up local x and y from target_ through each ancestor, including the first one whose
        /// name contains "Win". Such an ancestor must exist: past the root, the parent is null and
        /// reading its name throws.
        /// </summary>
        public Vector3 ParentVector(GameObject target_)
        {
            float ResultX = target_.transform.localPosition.x;
            float ResultY = target_.transform.localPosition.y;

            Transform prents_ = target_.transform.parent;

            while (prents_.name.Contains("Win") == false)
            {

                ResultX += prents_.localPosition.x;
                ResultY += prents_.localPosition.y;

                prents_ = prents_.transform.parent;

            }

            // The window ancestor's own offset is added too, because the loop stops before adding
            // it.
            ResultX += prents_.localPosition.x;
            ResultY += prents_.localPosition.y;
            return new Vector3(ResultX, ResultY, 0);
        }

        #endregion
    }
}
