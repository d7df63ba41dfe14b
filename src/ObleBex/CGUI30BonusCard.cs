/*
 * Runs a window for a 30-day bonus card. Init walks the window's direct children once, binding
 * labels, the buy button and two reward groups by child name and filling the fixed texts from the
 * game-text table. Open and UpdateRender read the shared bonus-card fields on CPlayerManager,
 * refresh both reward groups and switch the button between a price view and a countdown view,
 * depending on whether Mem30BonusCardState equals 2. Each frame Update lets the button recompute
 * its countdown; when the time runs out, the window writes the check count back to 1 and the state
 * to 2, then re-renders into the price view. Init must run before Open, since Open uses every
 * bound member.
 */
using System;
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{
    /// <summary>
    /// Window controller built on INGUIWin; its own fields are only bound widgets, and all
    /// bonus-card state lives on CPlayerManager.
    /// </summary>
    public class CGUI30BonusCard : INGUIWin
    {
        /// <summary>
        /// Wrapper for the OKBtn child; it stays null until Init finds that child, which is why
        /// Update checks it before use.
        /// </summary>
        private CGUI30BonusCard.COkButton MemOkButton;
        /// <summary>
        /// Shows the check count formatted with text 211, and only while the state is not 2.
        /// </summary>
        private UILabel MemReceiveDay;
        /// <summary>
        /// Both groups are refreshed together on every Open and UpdateRender.
        /// </summary>
        private CGUI30BonusCard.CNormalGroup MemNormalGroup;
        private CGUI30BonusCard.CBonusGroup MemBonusGroup;

        public CGUI30BonusCard()
        {
        }

        /// <summary>
        /// Always reports ready, so nothing has to load before the window.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Matches only direct children by exact name and skips any other names. An expected child
        /// that is absent leaves its field null, and Open or UpdateRender would then fail on it.
        /// The fixed texts are set once here, not on every Open.
        /// </summary>
        public override void Init()
        {
            base.Init();
            for (int index = 0; index < this.MemWin.transform.childCount; ++index)
            {
                Transform child = this.MemWin.transform.GetChild(index);
                switch (child.name)
                {
                    case "Titlie":
                        child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(207);
                        continue;
                    case "ReceiveDay":
                        this.MemReceiveDay = child.GetComponent<UILabel>();
                        child.FindChild("Edge").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2053);
                        continue;
                    case "OKBtn":
                        this.MemOkButton = new CGUI30BonusCard.COkButton(child);
                        continue;
                    case "CloseBtn":
                        // The close button goes through CNGUIMngr.CloseGUI with the window key
                        // rather than calling Close directly.
                        UIEventListener.Get(child.gameObject).onClick = new UIEventListener.VoidDelegate(this.CloseBtn);
                        child.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1717);
                        continue;
                    case "BottomText":
                        child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(206);
                        continue;
                    case "NormalGroup":
                        this.MemNormalGroup = new CGUI30BonusCard.CNormalGroup(child);
                        continue;
                    case "BonusGroup":
                        this.MemBonusGroup = new CGUI30BonusCard.CBonusGroup(child);
                        continue;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// Removes the delegate that Open registered under the same window name, and does so before
        /// the base close runs; the add and the removal must stay paired by that name.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);
            base.Close();
        }

        /// <summary>
        /// Registers Close with the GUI manager under the window name, then renders the same
        /// content as UpdateRender. Example: with a state other than 2 and a check count of 5, the
        /// button shows the countdown and the day label shows text 211 formatted with 5.
        /// </summary>
        public override void Open()
        {
            base.Open();
            CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, new INGUICloseType.SubWindowInit(this.Close));
            this.MemNormalGroup.SetData();
            this.MemBonusGroup.SetData();
            // State 2 selects the price view, with price, buy text and icon shown and countdown,
            // block and day label hidden; any other value selects the countdown view.
            if (CPlayerManager.GetInstance.Mem30BonusCardState == 2)
            {
                this.MemOkButton.SetData(true);
                this.MemReceiveDay.gameObject.SetActive(false);
            }
            else
            {
                this.MemOkButton.SetData(false);
                this.MemReceiveDay.gameObject.SetActive(true);
                this.MemReceiveDay.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(211), CPlayerManager.GetInstance.Mem30BonusCardCheckCount);
            }
        }

        /// <summary>
        /// Runs every frame. The button's Update returns true while there is nothing to do (no day
        /// label, label inactive, or time still left), so the early return covers the usual case. A
        /// false result means the countdown text came back empty, because the remaining time
        /// reached zero or below.
        /// </summary>
        public override void Update()
        {
            if (this.MemOkButton == null || this.MemOkButton.Update())
            {
                return;
            }
            // Resets the shared state to check count 1 and state 2. Rendering afterwards hides the
            // countdown label, so the next frame's button Update returns true and the reset does
            // not repeat.
            CPlayerManager.GetInstance.Mem30BonusCardCheckCount = 1;
            CPlayerManager.GetInstance.Mem30BonusCardState = 2;
            this.UpdateRender();
        }

        private void CloseBtn(GameObject obj_, object para_)
        {
            CNGUIMngr.GetInstance.CloseGUI("30BonusCardWin");
        }

        /// <summary>
        /// Does the same refresh as Open without registering the close delegate, so the two must be
        /// changed together if the view rules change.
        /// </summary>
        public void UpdateRender()
        {
            this.MemNormalGroup.SetData();
            this.MemBonusGroup.SetData();
            if (CPlayerManager.GetInstance.Mem30BonusCardState == 2)
            {
                this.MemOkButton.SetData(true);
                this.MemReceiveDay.gameObject.SetActive(false);
            }
            else
            {
                this.MemOkButton.SetData(false);
                this.MemReceiveDay.gameObject.SetActive(true);
                this.MemReceiveDay.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(211), CPlayerManager.GetInstance.Mem30BonusCardCheckCount);
            }
        }

        /// <summary>
        /// Wraps the purchase button: its children hold either the price view or the remaining-time
        /// view, and a click opens a confirmation popup.
        /// </summary>
        private class COkButton
        {
            public GameObject MemCashIcon;
            public UILabel MemCashText;
            public UILabel MemCashBuyText;
            public UILabel MemDayText;
            /// <summary>
            /// Shown only in the countdown view.
            /// </summary>
            public GameObject MemBlock;

            public COkButton(Transform root_)
            {
                // The click handler is bound on the button root itself, whichever view SetData
                // later shows.
                UIEventListener.Get(root_.gameObject).onClick = new UIEventListener.VoidDelegate(this.BuyBtn);
                for (int index = 0; index < root_.childCount; ++index)
                {
                    Transform child = root_.GetChild(index);
                    switch (child.name)
                    {
                        case "Text00":
                            this.MemCashText = child.GetComponent<UILabel>();
                            // The price text comes from text 217, and BuyBtn parses this same text
                            // as the price, so it must hold an integer.
                            this.MemCashText.text = COtherGameTextXml.GetInstance.GetGameTextData(217);
                            continue;
                        case "Text01":
                            this.MemCashBuyText = child.GetComponent<UILabel>();
                            this.MemCashBuyText.text = COtherGameTextXml.GetInstance.GetGameTextData(208);
                            continue;
                        case "Img":
                            this.MemCashIcon = child.gameObject;
                            continue;
                        case "Text02":
                            this.MemDayText = child.GetComponent<UILabel>();
                            continue;
                        case "Block":
                            this.MemBlock = child.gameObject;
                            continue;
                        default:
                            continue;
                    }
                }
            }

            /// <summary>
            /// Compares the player's cash with the price parsed from text 217. Example: a price of
            /// 300 with cash of 250 opens a popup whose confirm action goes to the shop, while cash
            /// of 300 or more opens one whose confirm action sends the purchase request. Both
            /// popups share the title and button texts and differ only in the message and the
            /// confirm delegate; neither gets a cancel delegate.
            /// </summary>
            private void BuyBtn(GameObject obj_, object para_)
            {
                int int32 = Convert.ToInt32(COtherGameTextXml.GetInstance.GetGameTextData(217));
                if (CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() < int32)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(689), COtherGameTextXml.GetInstance.GetGameTextData(1900), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, (object) null, new UIEventListener.VoidDelegate(this.OkMoveToShopForCash), (UIEventListener.VoidDelegate) null);
                }
                else
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(212), COtherGameTextXml.GetInstance.GetGameTextData(1900), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, (object) null, new UIEventListener.VoidDelegate(this.SendRequestBuy30BonusCardBtn), (UIEventListener.VoidDelegate) null);
                }
            }

            /// <summary>
            /// Closes the popup and this window first, then opens the shop only if it is registered
            /// in MemGUIList; otherwise nothing more happens after closing.
            /// </summary>
            private void OkMoveToShopForCash(GameObject obj_, object para_)
            {
                CPopupManager.GetInstance.PopupClose();
                CNGUIMngr.GetInstance.CloseGUI("30BonusCardWin");
                if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                {
                    return;
                }
                ((object) CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.CASHCHARGE;
                CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
            }

            private void SendRequestBuy30BonusCardBtn(GameObject obj_, object para_)
            {
                // Sends the buy request with a fixed byte argument and a count of 1. No local
                // state changes here, so the view stays as it is until UpdateRender runs or the
                // countdown ends.
                FrmClient.GetInstance.SendBuyItem((byte) 58, 1);
            }

            /// <summary>
            /// Returns the remaining time as text in a single unit, or empty once the time is used
            /// up. Remaining ticks are the expire time minus the current local ticks plus the ticks
            /// of MemCompTick. Example: 2 days 6 hours gives TotalDays 2.25, cast to 2, so text 209
            /// with "2"; 5.5 hours gives 0 days and 5 hours, so text 210; 45 minutes gives text 220
            /// with 45.
            /// </summary>
            private string Time()
            {
                TimeSpan timeSpan = new TimeSpan(CPlayerManager.GetInstance.Mem30BonusCardExpireTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks);
                // Zero or negative time returns empty, which Update treats as the end of the
                // countdown.
                if (timeSpan.Ticks <= 0L)
                {
                    return string.Empty;
                }
                // The cast drops the fraction, so each unit is used only when at least one whole
                // unit remains.
                byte num1 = (byte) timeSpan.TotalDays;
                if (0 < (int) num1)
                {
                    return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(209), num1.ToString());
                }
                byte num2 = (byte) timeSpan.TotalHours;
                if (0 < (int) num2)
                {
                    return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(210), num2.ToString());
                }
                byte num3 = (byte) timeSpan.TotalMinutes;
                if (0 < (int) num3)
                {
                    // Below one hour the Minutes component equals the whole minutes left, so it
                    // agrees with the TotalMinutes test above.
                    return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(220), timeSpan.Minutes.ToString());
                }
                // Time that is still positive but under a full minute shows as 1 rather than 0.
                return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(220), (object) "1");
            }

            /// <summary>
            /// True shows the price view and hides the countdown and block. False does the opposite
            /// and fills the countdown text at once, so it is right before the first Update.
            /// </summary>
            public void SetData(bool isCanBuy_)
            {
                if (isCanBuy_)
                {
                    this.MemCashText.gameObject.SetActive(true);
                    this.MemCashBuyText.gameObject.SetActive(true);
                    this.MemCashIcon.gameObject.SetActive(true);
                    this.MemDayText.gameObject.SetActive(false);
                    this.MemBlock.SetActive(false);
                }
                else
                {
                    this.MemCashText.gameObject.SetActive(false);
                    this.MemCashBuyText.gameObject.SetActive(false);
                    this.MemCashIcon.gameObject.SetActive(false);
                    this.MemDayText.gameObject.SetActive(true);
                    this.MemDayText.text = this.Time();
                    this.MemBlock.SetActive(true);
                }
            }

            /// <summary>
            /// Returns true when the countdown is not shown (label missing or inactive in the
            /// hierarchy) or still has time left. It returns false only when a visible countdown
            /// was just recomputed to empty. activeInHierarchy is also false while the whole window
            /// is hidden, so no check happens then.
            /// </summary>
            public bool Update()
            {
                if ((UnityEngine.Object) null == (UnityEngine.Object) this.MemDayText || !this.MemDayText.gameObject.activeInHierarchy)
                {
                    return true;
                }
                this.MemDayText.text = this.Time();
                return !string.IsNullOrEmpty(this.MemDayText.text);
            }
        }

        /// <summary>
        /// One normal reward slot, with its root to show or hide, its icon texture and its count
        /// label, all found by child name.
        /// </summary>
        private class CNormalRewardData
        {
            public GameObject MemRoot;
            public UITexture MemIcon;
            public UILabel MemCount;

            public CNormalRewardData(Transform root_)
            {
                this.MemRoot = root_.gameObject;
                for (int index = 0; index < root_.childCount; ++index)
                {
                    Transform child = root_.GetChild(index);
                    switch (child.name)
                    {
                        case "Img":
                            this.MemIcon = child.GetComponent<UITexture>();
                            continue;
                        case "Count":
                            this.MemCount = child.GetComponent<UILabel>();
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Four fixed slots, Rwd00 to Rwd03, filled from the reward entry for the current check
        /// count.
        /// </summary>
        private class CNormalGroup
        {
            private CGUI30BonusCard.CNormalRewardData[] MemNormalRewardDataList;

            public CNormalGroup(Transform root_)
            {
                // The array size caps the rewards shown at four. Every slot must be found among
                // the children, or SetData dereferences a null entry.
                this.MemNormalRewardDataList = new CGUI30BonusCard.CNormalRewardData[4];
                for (int index = 0; index < root_.childCount; ++index)
                {
                    Transform child = root_.GetChild(index);
                    switch (child.name)
                    {
                        case "Text00":
                            child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(216);
                            continue;
                        case "Text01":
                            child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(199);
                            continue;
                        case "Rwd00":
                            this.MemNormalRewardDataList[0] = new CGUI30BonusCard.CNormalRewardData(child);
                            continue;
                        case "Rwd01":
                            this.MemNormalRewardDataList[1] = new CGUI30BonusCard.CNormalRewardData(child);
                            continue;
                        case "Rwd02":
                            this.MemNormalRewardDataList[2] = new CGUI30BonusCard.CNormalRewardData(child);
                            continue;
                        case "Rwd03":
                            this.MemNormalRewardDataList[3] = new CGUI30BonusCard.CNormalRewardData(child);
                            continue;
                        default:
                            continue;
                    }
                }
            }

            public void SetData()
            {
                // Reads the entry at the check count minus one, so a count of 1 reads entry 0. If
                // no entry comes back, the method returns and the slots keep what they showed
                // before.
                C30EventCardData card30EventCardData = COtherXMLParser.GetInstance.Get30EventCardDataList(CPlayerManager.GetInstance.Mem30BonusCardCheckCount - 1);
                if (card30EventCardData == null)
                {
                    return;
                }
                for (int index = 0; index < this.MemNormalRewardDataList.Length; ++index)
                {
                    CGUI30BonusCard.CNormalRewardData normalRewardData = this.MemNormalRewardDataList[index];
                    // Slots past the entry's reward count are hidden, and rewards past the fourth
                    // are not shown. Example: three rewards fill slots 0 to 2 and hide slot 3.
                    if (index < card30EventCardData.MemRewardDataList.Count)
                    {
                        normalRewardData.MemRoot.SetActive(true);
                        normalRewardData.MemIcon.sellectTextureNum = card30EventCardData.MemRewardDataList[index].MemImageNum;
                        // A count of exactly "0" hides the count label. The test compares strings,
                        // so "00" would still be shown.
                        if (card30EventCardData.MemRewardDataList[index].MemCount.Equals("0"))
                        {
                            normalRewardData.MemCount.text = string.Empty;
                            normalRewardData.MemCount.gameObject.SetActive(false);
                        }
                        else
                        {
                            normalRewardData.MemCount.text = card30EventCardData.MemRewardDataList[index].MemCount;
                            normalRewardData.MemCount.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        normalRewardData.MemRoot.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the normal slot, plus a Day label.
        /// </summary>
        private class CBonusRewardData
        {
            public GameObject MemRoot;
            public UITexture MemIcon;
            public UILabel MemCount;
            public UILabel MemDay;

            public CBonusRewardData(Transform root_)
            {
                this.MemRoot = root_.gameObject;
                for (int index = 0; index < root_.childCount; ++index)
                {
                    Transform child = root_.GetChild(index);
                    switch (child.name)
                    {
                        case "Img":
                            this.MemIcon = child.GetComponent<UITexture>();
                            continue;
                        case "Count":
                            this.MemCount = child.GetComponent<UILabel>();
                            continue;
                        case "Day":
                            this.MemDay = child.GetComponent<UILabel>();
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Seven fixed slots, Rwd00 to Rwd06, filled from the bonus list, which does not depend on
        /// the check count.
        /// </summary>
        private class CBonusGroup
        {
            private CGUI30BonusCard.CBonusRewardData[] MemBonusRewardDataList;

            public CBonusGroup(Transform root_)
            {
                this.MemBonusRewardDataList = new CGUI30BonusCard.CBonusRewardData[7];
                for (int index = 0; index < root_.childCount; ++index)
                {
                    Transform child = root_.GetChild(index);
                    switch (child.name)
                    {
                        case "Text00":
                            child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(200);
                            continue;
                        case "Text01":
                            child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(219);
                            continue;
                        case "Rwd00":
                            this.MemBonusRewardDataList[0] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd01":
                            this.MemBonusRewardDataList[1] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd02":
                            this.MemBonusRewardDataList[2] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd03":
                            this.MemBonusRewardDataList[3] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd04":
                            this.MemBonusRewardDataList[4] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd05":
                            this.MemBonusRewardDataList[5] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        case "Rwd06":
                            this.MemBonusRewardDataList[6] = new CGUI30BonusCard.CBonusRewardData(child);
                            continue;
                        default:
                            continue;
                    }
                }
            }

            /// <summary>
            /// Reads the bonus list's Count on each pass and hides slots past its length. Example:
            /// with five entries, slots 0 to 4 show and slots 5 and 6 are hidden.
            /// </summary>
            public void SetData()
            {
                for (int index = 0; index < this.MemBonusRewardDataList.Length; ++index)
                {
                    CGUI30BonusCard.CBonusRewardData bonusRewardData = this.MemBonusRewardDataList[index];
                    if (index < COtherXMLParser.GetInstance.Get30EventCardBonusDataList.Count)
                    {
                        C30EventCardBonusRewardData cardBonusRewardData = COtherXMLParser.GetInstance.Get30EventCardBonusDataList[index];
                        bonusRewardData.MemRoot.SetActive(true);
                        // A day of "1" uses the fixed text 201; any other day is formatted into
                        // text 211, the same format as the window's day label.
                        bonusRewardData.MemDay.text = !cardBonusRewardData.MemDay.Equals("1") ? string.Format(COtherGameTextXml.GetInstance.GetGameTextData(211), cardBonusRewardData.MemDay) : COtherGameTextXml.GetInstance.GetGameTextData(201);
                        bonusRewardData.MemIcon.sellectTextureNum = cardBonusRewardData.MemImageNum;
                        // As in the normal group, a count of exactly "0" clears and hides the
                        // count label.
                        if (cardBonusRewardData.MemCount.Equals("0"))
                        {
                            bonusRewardData.MemCount.text = string.Empty;
                            bonusRewardData.MemCount.gameObject.SetActive(false);
                        }
                        else
                        {
                            bonusRewardData.MemCount.text = cardBonusRewardData.MemCount;
                            bonusRewardData.MemCount.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        bonusRewardData.MemRoot.SetActive(false);
                    }
                }
            }
        }
    }
}
