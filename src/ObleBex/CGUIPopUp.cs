/*
 * Drives one shared NGUI popup window that holds several layouts as children of its first child:
 * big, small, purchase complete, a second texture layout, two-reward and six-reward. Init finds
 * each layout by its child name and caches it. Open takes the pending request from CPopupManager,
 * shows one layout for the requested type, hides the rest, fills in the texts and binds the OK and
 * cancel handlers, then registers Close with the GUI manager. OkClick acts on the stored MemWhere
 * context: shop purchases with currency and ticket checks, jumps to shop tabs, the inventory, a
 * town move, or friend removal. Close restores button positions and font size and clears MemWhere
 * and MemData, so a click has to be handled before Close runs.
 */
namespace ObleBex
{
    using System;
    using AsyncSocketSampleApp;
    using UnityEngine;

    /// <summary>
    /// The popup window, built on the INGUIWin lifecycle. Every layout field is set by Init and
    /// then used by Open and Close, most of them with no null check, so Init must have run before
    /// the first Open.
    /// </summary>
    public class CGUIPopUp : INGUIWin
    {
        #region ����

        /// <summary>
        /// ū ����â.
        /// </summary>
        private UISprite MemBigPopup;

        /// <summary>
        /// ���� ���� â.
        /// </summary>
        private UISprite MemSmallPopup;

        /// <summary>
        /// OK button of the small layout. It is cached because SMALL, SMALL_3Btn and ONLYOK all
        /// rebind it and move it, Close moves it back, and GetTutorialBtn hands it out.
        /// </summary>
        private GameObject MemSmallPopupOkBtn;

        /// <summary>
        /// ������ ���� â.
        /// </summary>
        private UISprite MemBuyCompletePopup;

        /// <summary>
        /// Second purchase/texture layout. Only the TextureSolidor type shows it; every other type
        /// hides it.
        /// </summary>
        private UISprite MemBuyCompletePopupTwo;

        /// <summary>
        /// The reward layouts are kept as GameObjects because the code only switches them on or off
        /// and looks up their children by path.
        /// </summary>
        private GameObject MemTwoRewardPopUp;
        private GameObject MemSixRewardPopUp;

        /// <summary>
        /// Set to true once a shop purchase is found to be a gacha card or gacha item. While it is
        /// true, ShopBtnCheck leaves the shop window's MemBtnFlag alone. Open resets it, and so
        /// does every failed currency or ticket check before it calls Close. Example: a gold gacha
        /// purchase that succeeds sets it true, so the Close that follows does not raise the shop
        /// flag. A purchase that fails on gold clears it first, so that Close does raise the flag.
        /// </summary>
        private bool MemGachaCheck = false;

        /// <summary>
        /// ����â�� � ���ΰ�?
        /// </summary>
        private ePopUpWhere MemWhere;

        /// <summary>
        /// Home button on the small layout. SMALL_3Btn shows it and SMALL and ONLYOK hide it. Its
        /// click handler is bound once in Init.
        /// </summary>
        private GameObject MemHomeButton;
        #endregion ����

        #region ��� ����

        public bool MemIsContinued = false;
        #endregion ��� ����

        #region �Լ�

        /// <summary>
        /// ������.
        /// </summary>
        public CGUIPopUp()
        {
        }

        /// <summary>
        /// Does no work before loading and always returns true.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Caches the layout references. The window's first child is scanned and each direct child
        /// is matched by exact name, so a renamed child in the prefab leaves its field null, and
        /// Open then throws a NullReferenceException when it switches that layout.
        /// </summary>
        public override void Init()
        {
            // Sets the panel depth to 104. In NGUI, panels with a higher depth draw over panels
            // with a lower one, so the popup appears above lower-depth windows.
            MemWin.GetComponent<UIPanel>().depth = 104;

            // The layouts are the direct children of the window's first child, not of the window
            // itself.
            Transform _makeFrontIcon = this.MemWin.transform.GetChild(0);

            for (int i = 0; i < _makeFrontIcon.childCount; ++ i)
            {
                GameObject _getFrontIcon = _makeFrontIcon.GetChild(i).gameObject;

                if (_getFrontIcon.name == "Type_0")
                {
                 MemBigPopup = _getFrontIcon.GetComponent<UISprite>();
                }
                else if (_getFrontIcon.name == "Type_1")
                {
                 MemSmallPopup = _getFrontIcon.GetComponent<UISprite>();
                 // The small layout's btn_ok and btn_home are looked up only once, here. If either
                 // child is missing, FindChild returns null and the .gameObject access throws
                 // during Init.
                 MemSmallPopupOkBtn = MemSmallPopup.transform.FindChild("btn_ok").gameObject;
                 MemHomeButton = MemSmallPopup.transform.FindChild("btn_home").gameObject;
                    // The home button's handler is bound only here. Open never rebinds it; it only
                    // shows or hides the button.
                    UIEventListener.Get(MemHomeButton).onClick = ClickHomeBtn;
                }
                else if (_getFrontIcon.name == "Type_2")
                {
                 MemBuyCompletePopup = _getFrontIcon.GetComponent<UISprite>();
                }
                else if (_getFrontIcon.name == "Type_2_2")
                {
                    MemBuyCompletePopupTwo = _getFrontIcon.GetComponent<UISprite>();
                }
                else if (_getFrontIcon.name == "Type_3")
                {
                    MemTwoRewardPopUp = _getFrontIcon;                
                }
                else if (_getFrontIcon.name == "Type_4")
                {
                    MemSixRewardPopUp  = _getFrontIcon;
                }
                else if(_getFrontIcon.name =="Type_ToolTip")
                {
                    // Removes the tooltip child from the popup. Unity's Destroy takes effect at
                    // the end of the frame, so childCount and the child indexes do not change
                    // while this loop is still running.
                    GameObject.Destroy(_getFrontIcon);
                }
            }
            MemIsContinued = false;
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Order matters here. The coercion flag and MemGachaCheck are reset, the window is opened
        /// and placed, the pending request is read, the font size is applied, the layout is filled,
        /// and last the close delegate is registered under the window name.
        /// </summary>
        public override void Open()
        {
            // Cleared on every open. Certain successful purchases in OkClick set it to true, and
            // it stays true until the next popup opens.
            global::CNGUIMngr.GetInstance.NotCoercively = false;
            base.Open();
            MemGachaCheck = false;
            // While the battle GUI is open, the window is moved to its parent's local origin.
            // Otherwise it keeps whatever position it had.
            if(CNGUIMngr.GetInstance.MemOpenBattleGUI == true)
            {
            MemWin.transform.localPosition = Vector3.zero;
            }

            // The request queued with CPopupManager supplies every argument, including the two
            // delegates and the font size.
            CPopupData _getPU = CPopupManager.GetInstance.GetData();

            // A font size of 0 means the small layout's detail label keeps its current size. Close
            // always sets it back to 24 through Type2FontSet, so a custom size lasts for one
            // showing. Example: MemFontSize 30 gives a 30-point body until Close sets it to 24.
            if(_getPU.MemFontSize != 0 )
            {
            MemSmallPopup.transform.FindChild("detail").GetComponent<UILabel>().fontSize = _getPU.MemFontSize;
            }
            
            // Hands the request fields to the overload that does the per-type layout work.
            this.Open(_getPU.MemType, _getPU.MemName, _getPU.MemBody, _getPU.MemOktext, _getPU.MemCanceltext ,_getPU.MemWhere ,_getPU.MemData, _getPU.MemOkdelegate, _getPU.MemCancledelegate);

            // Registered under the window's name so the GUI manager can close this popup. Close
            // removes the same key before it closes the window.
            CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, this.Close);
        }

        //������ ���Ͼ� ��Ʈ�� ������ ���
        public void Type2FontSet(int size_)
        {
            // Sets the font size of the small layout's detail label. The null guard lets Close
            // call this even when Init never ran and MemSmallPopup is still null.
            if(null != MemSmallPopup)
            {
            MemSmallPopup.transform.FindChild("detail").GetComponent<UILabel>().fontSize = size_;
            }
        }

        /// <summary>
        /// Ignores both the clicked object and the data, and calls test on the GPGSMng singleton.
        /// </summary>
        private void ClickHomeBtn(GameObject go, object data_)
        {
            Singleton<GPGSMng>.INSTANCE.test();
        }

        /// <summary>
        /// ����â ���.
        /// </summary>
        /// <param name="type_"> ����â Ÿ��.</param>
        /// <param name="name_"> ����â�� �̸�.</param>
        /// <param name="body_"> �ؽ�Ʈ.</param>
        /// <param name="oktext_"> Ȯ��ư �̸�.</param>
        /// <param name="canceltext_"> ���ư �̸�.</param>
        /// <param name="where_"> ����â�� �־��� ��.</param>
        /// <param name="data_"> ����â�� �־��� Data.</param>
        public void Open(ePopupType type_, string name_, string body_, string oktext_, string canceltext_, ePopUpWhere where_, object data_, UIEventListener.VoidDelegate okdelegate_, UIEventListener.VoidDelegate candelegate_)
        {
            // MemWhere and MemData are stored before anything else. OkClick branches on MemWhere,
            // the purchase layouts read MemData as a texture source, and the delegate block at the
            // end passes MemData as the button parameter. Both values last until Close clears
            // them.
            this.MemWhere = where_;
            this.MemData = data_;
            
            // Each handled type switches on one layout and switches off the other five. A type
            // with no case here changes no layout, but the context is still stored and any
            // delegates are still bound below.
            switch (type_)
            {
                // BIG shows the name, body, OK and cancel on the big layout, and both buttons get
                // the default handlers OkClick and CancelClick.
                case ePopupType.BIG:
                    {    
                            this.MemBigPopup.gameObject.SetActive(true);
                            this.MemSmallPopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(false);        
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);                            
                                        
                            this.MemBigPopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            this.MemBigPopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;
                            
                            GameObject _makeBtn = this.MemBigPopup.transform.FindChild("btn_ok").gameObject;
                            UIEventListener.Get(_makeBtn).onClick = this.OkClick;
                            GameObject _makeCanBtn = this.MemBigPopup.transform.FindChild("btn_cancle").gameObject;
                            UIEventListener.Get(_makeCanBtn).onClick = this.CancelClick;
                            // The cancel button has to be switched back on because BIGONLYOK hides
                            // this same object.
                            _makeCanBtn.GetComponent<UIButton>().gameObject.SetActive(true);

                            this.MemBigPopup.transform.FindChild("btn_ok/text").GetComponent<UILabel>().text = oktext_;
                            this.MemBigPopup.transform.FindChild("btn_cancle/text").GetComponent<UILabel>().text = canceltext_;

                            break;
                    }
                // BIGONLYOK uses the big layout with the cancel button hidden. Its label text is
                // still set, but it is not visible.
                case ePopupType.BIGONLYOK:
                    {
                            this.MemBigPopup.gameObject.SetActive(true);
                            this.MemSmallPopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);                            

                            this.MemBigPopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            // The detail label is switched on explicitly before its text is set.
                            this.MemBigPopup.transform.FindChild("detail").gameObject.SetActive(true);
                            this.MemBigPopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;
                            
                            GameObject _makeBtn = this.MemBigPopup.transform.FindChild("btn_ok").gameObject;
                            UIEventListener.Get(_makeBtn).onClick = this.OkClick;
                            GameObject _makeCanBtn = this.MemBigPopup.transform.FindChild("btn_cancle").gameObject;
                            UIEventListener.Get(_makeCanBtn).onClick = this.CancelClick;
                            _makeCanBtn.GetComponent<UIButton>().gameObject.SetActive(false);
                            
                            this.MemBigPopup.transform.FindChild("btn_ok/text").GetComponent<UILabel>().text = oktext_;
                            this.MemBigPopup.transform.FindChild("btn_cancle/text").GetComponent<UILabel>().text = canceltext_;
                            
                            // Moves the OK button 80 units right of where it is now. Close puts it
                            // back at x = -80, so after a Close this shift leaves it at x = 0. BIG
                            // itself does not move the button.
                            _makeBtn.transform.localPosition += new Vector3(80, 0, 0);
                            break;
                    }
                // SMALL shows OK at x = -80 and cancel at x = +80 and hides the home button. The x
                // positions are set on every open because ONLYOK and SMALL_3Btn move the same
                // button objects.
                case ePopupType.SMALL:
                    {
                            this.MemSmallPopup.gameObject.SetActive(true);
                            this.MemBigPopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);
                                
                            this.MemSmallPopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            this.MemSmallPopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;
                            
                            // The small OK button is shared by the three small types, so its
                            // handler is rebound each time and never left over from the last
                            // showing.
                            UIEventListener.Get(MemSmallPopupOkBtn).onClick = this.OkClick;
                            GameObject _makeCanBtn = this.MemSmallPopup.transform.FindChild("btn_cancle").gameObject;
                            _makeCanBtn.SetActive(true);
                            UIEventListener.Get(_makeCanBtn).onClick = this.CancelClick;

                            this.MemSmallPopupOkBtn.transform.FindChild("text").GetComponent<UILabel>().text = oktext_;
                            this.MemSmallPopup.transform.FindChild("btn_cancle/text").GetComponent<UILabel>().text = canceltext_;

                            // Only x is changed; y and z keep whatever values the button has now.
                            Vector3 _leftPos = this.MemSmallPopupOkBtn.transform.localPosition;
                            _leftPos.x = -80;
                            this.MemSmallPopupOkBtn.transform.localPosition = _leftPos;
                            this.MemHomeButton.SetActive(false);
                            _leftPos = _makeCanBtn.transform.localPosition;
                            _leftPos.x = 80;
                            _makeCanBtn.transform.localPosition = _leftPos;
                            break;
                    }
                // SMALL_3Btn spreads the two buttons further apart, OK at x = -190 and cancel at x
                // = +190, and shows the home button at its prefab position.
                case ePopupType.SMALL_3Btn:
                    {
                            this.MemSmallPopup.gameObject.SetActive(true);
                            this.MemBigPopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);
                            
                            this.MemSmallPopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            this.MemSmallPopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;
                            Vector3 _leftPos = this.MemSmallPopupOkBtn.transform.localPosition;
                            _leftPos.x = -190;
                            this.MemSmallPopupOkBtn.transform.localPosition = _leftPos;
                            UIEventListener.Get(MemSmallPopupOkBtn).onClick = this.OkClick;
                            this.MemHomeButton.SetActive(true);
                            GameObject _makeCanBtn = this.MemSmallPopup.transform.FindChild("btn_cancle").gameObject;
                            _leftPos = _makeCanBtn.transform.localPosition;
                            _leftPos.x = 190;
                            _makeCanBtn.transform.localPosition = _leftPos;
                            _makeCanBtn.SetActive(true);
                            UIEventListener.Get(_makeCanBtn).onClick = this.CancelClick;

                            this.MemSmallPopupOkBtn.transform.FindChild("text").GetComponent<UILabel>().text = oktext_;
                            this.MemSmallPopup.transform.FindChild("btn_cancle/text").GetComponent<UILabel>().text = canceltext_;
                            break;
                    }
                // ONLYOK puts the OK button at (0, -108, 0) and hides cancel. Close returns the
                // button to (-80, -108, 0), so the next small popup starts from the two-button
                // layout.
                case ePopupType.ONLYOK:
                    {
                            this.MemSmallPopup.gameObject.SetActive(true);
                            this.MemBigPopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(false);
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);

                            this.MemSmallPopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            this.MemSmallPopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;

                            UIEventListener.Get(MemSmallPopupOkBtn).onClick = this.OkClick;
                            this.MemSmallPopupOkBtn.GetComponent<UIButton>().transform.localPosition = new Vector3(0f, -108f, 0f);
                            GameObject _makeCanBtn = this.MemSmallPopup.transform.FindChild("btn_cancle").gameObject;
                            // Only this type hides the small cancel button. SMALL and SMALL_3Btn
                            // switch it back on.
                            _makeCanBtn.GetComponent<UIButton>().gameObject.SetActive(false);

                            this.MemSmallPopupOkBtn.transform.FindChild("text").GetComponent<UILabel>().text = oktext_;
                            MemHomeButton.gameObject.SetActive(false);
                            break;
                    }
                // BUYCOMPLETE shows the purchase-complete layout with an OK button only. MemData
                // can be null, a boxed int that is used directly as the item texture number, or a
                // CBaseItem whose MemUINumber is used. Any other non-int value has to be a
                // CBaseItem, because the as-cast result is used straight away.
                case ePopupType.BUYCOMPLETE:
                    {
                            this.MemSmallPopup.gameObject.SetActive(false);
                            this.MemBigPopup.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);
                             this.MemBuyCompletePopupTwo.gameObject.SetActive(false);
                            this.MemBuyCompletePopup.gameObject.SetActive(true);

                            this.MemBuyCompletePopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            GameObject _makeBtn = this.MemBuyCompletePopup.transform.FindChild("btn_ok").gameObject;
                            UIEventListener.Get(_makeBtn).onClick = this.OkClick;
                            this.MemBuyCompletePopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;

                            this.MemBuyCompletePopup.transform.FindChild("btn_ok/text").GetComponent<UILabel>().text = oktext_;
                            // If MemData is null, the Item texture keeps whatever number it showed
                            // last time.
                            if(this.MemData != null)
                            {
                                if (MemData is int)
                                    this.MemBuyCompletePopup.transform.FindChild("Item").GetComponent<UITexture>().sellectTextureNum = (int)MemData;
                                else
                                {
                                    CBaseItem temp = MemData as CBaseItem;
                                    this.MemBuyCompletePopup.transform.FindChild("Item").GetComponent<UITexture>().sellectTextureNum = temp.MemUINumber;
                                }
                                
                            }
                            
                            // BUYCOMPLETE, Texture and TextureSolidor each call CloseSmallLoad
                            // once the layout is filled. MOVE_TOWN in OkClick calls the matching
                            // OpenSmallLoad.
                            CNGUIMngr.GetInstance.CloseSmallLoad();
                            

                            break;
                    }
                // Texture uses the same layout as BUYCOMPLETE, but a supplied OK delegate is bound
                // here directly, because the block after the switch only rebinds the big and small
                // OK buttons.
                case ePopupType.Texture:
                    {
                            this.MemSmallPopup.gameObject.SetActive(false);
                            this.MemBigPopup.gameObject.SetActive(false);
                            MemTwoRewardPopUp.SetActive(false);
                            MemSixRewardPopUp.SetActive(false);

                            this.MemBuyCompletePopup.gameObject.SetActive(true);
                            this.MemBuyCompletePopupTwo.gameObject.SetActive(false);

                            this.MemBuyCompletePopup.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                            GameObject _makeBtn = this.MemBuyCompletePopup.transform.FindChild("btn_ok").gameObject;

                            // Without an OK delegate the button falls back to OkClick, which acts
                            // on MemWhere.
                            if (okdelegate_ != null)
                            {
                                UIEventListener.Get(_makeBtn).onClick = okdelegate_;

                            }
                            else
                            {
                            UIEventListener.Get(_makeBtn).onClick = this.OkClick;
                            }
                            this.MemBuyCompletePopup.transform.FindChild("detail").GetComponent<UILabel>().text = body_;

                            this.MemBuyCompletePopup.transform.FindChild("btn_ok/text").GetComponent<UILabel>().text = oktext_;

                            // The (int) cast unboxes, so MemData has to be a boxed int exactly. A
                            // boxed long or uint would throw InvalidCastException.
                            if(this.MemData != null)
                            this.MemBuyCompletePopup.transform.FindChild("Item").GetComponent<UITexture>().sellectTextureNum = (int)this.MemData;
                            
                            CNGUIMngr.GetInstance.CloseSmallLoad();
                            break;
                    }
                // TextureSolidor fills the second purchase layout the same way Texture fills the
                // first, but it always binds OkClick, and MemData again has to be a boxed int or
                // null.
                case ePopupType.TextureSolidor:
                    {
                        this.MemSmallPopup.gameObject.SetActive(false);
                        this.MemBigPopup.gameObject.SetActive(false);
                        MemTwoRewardPopUp.SetActive(false);
                        MemSixRewardPopUp.SetActive(false);                        

                        this.MemBuyCompletePopup.gameObject.SetActive(false);
                        this.MemBuyCompletePopupTwo.gameObject.SetActive(true);

                        this.MemBuyCompletePopupTwo.transform.FindChild("name").GetComponent<UILabel>().text = name_;
                        GameObject _makeBtn = this.MemBuyCompletePopupTwo.transform.FindChild("btn_ok").gameObject;
                        UIEventListener.Get(_makeBtn).onClick = this.OkClick;
                        this.MemBuyCompletePopupTwo.transform.FindChild("detail").GetComponent<UILabel>().text = body_;

                        this.MemBuyCompletePopupTwo.transform.FindChild("btn_ok/text").GetComponent<UILabel>().text = oktext_;

                        if (this.MemData != null)
                            this.MemBuyCompletePopupTwo.transform.FindChild("Item").GetComponent<UITexture>().sellectTextureNum = (int)this.MemData;

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        break;
                    }
                // TWOREWARD shows two fixed slot icons whose counts come from the pending
                // request's MemOneValue and MemTwoValue. The Rank and Count children are hidden
                // and the Count2 labels are used instead.
                case ePopupType.TWOREWARD:
                    {
                        this.MemSmallPopup.gameObject.SetActive(false);
                        this.MemBigPopup.gameObject.SetActive(false);
                        this.MemBuyCompletePopup.gameObject.SetActive(false);
                        this.MemBuyCompletePopupTwo.gameObject.SetActive(false);

                        MemTwoRewardPopUp.SetActive(true);
                        MemSixRewardPopUp.SetActive(false);
        
                        MemTwoRewardPopUp.transform.FindChild("OK_Btn/Label").GetComponent<UILabel>().text = oktext_;
                        GameObject _pBtn = MemTwoRewardPopUp.transform.FindChild("OK_Btn").gameObject;
                        UIEventListener.Get(_pBtn).onClick = this.OkClick;
                        MemTwoRewardPopUp.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = name_;
                        MemTwoRewardPopUp.transform.FindChild("text").GetComponent<UILabel>().text = body_;

                        // These icon texture numbers are written into the code and do not come
                        // from the request.
                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot1/Icon_Tex").GetComponent<UITexture>().sellectTextureNum = 386;

                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot2/Icon_Tex").GetComponent<UITexture>().sellectTextureNum = 309;

                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot1/Rank").gameObject.SetActive(false);
                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot2/Rank").gameObject.SetActive(false);

                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot1/Count").gameObject.SetActive(false);
                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot2/Count").gameObject.SetActive(false);

                        CPopupManager.GetInstance.GetData();
                        // Each label calls GetData again, so both counts come from the same
                        // pending request that Open read.
                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot1/Count2").GetComponent<UILabel>().text = CPopupManager.GetInstance.GetData().MemOneValue.ToString();
                        MemTwoRewardPopUp.transform.FindChild("Slot/Slot2/Count2").GetComponent<UILabel>().text = CPopupManager.GetInstance.GetData().MemTwoValue.ToString();

                        break;
                    }
                // SIXREWARD writes only the title and OK text. body_ is not shown; the slots are
                // filled from the glittering box list.
                case ePopupType.SIXREWARD:
                    {
                        this.MemSmallPopup.gameObject.SetActive(false);
                        this.MemBigPopup.gameObject.SetActive(false);
                        this.MemBuyCompletePopup.gameObject.SetActive(false);
                        this.MemBuyCompletePopupTwo.gameObject.SetActive(false);

                        MemTwoRewardPopUp.SetActive(false);
                        MemSixRewardPopUp.SetActive(true);

                        MemSixRewardPopUp.transform.FindChild("OK_Btn/Label").GetComponent<UILabel>().text = oktext_;
                        GameObject _pBtn = MemSixRewardPopUp.transform.FindChild("OK_Btn").gameObject;
                        UIEventListener.Get(_pBtn).onClick = this.OkClick;
                        MemSixRewardPopUp.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = name_;

                        // Both arrays are indexed by the number in each child's name, so child
                        // order in the hierarchy does not matter. All six children Slot0 to Slot5
                        // must exist, because the next loop uses every entry.
                        UITexture[] _slotTexture = new UITexture[6];
                        UILabel[] _slotLabel = new UILabel[6];
                        for (int i = 0; i < MemSixRewardPopUp.transform.childCount; ++ i)
                        {
                            Transform _makeTexture = MemSixRewardPopUp.transform.GetChild(i);

                            switch (_makeTexture.name)
                            {
                                case "Slot0":
                                    {
                                        _slotTexture[0] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[0] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                                case "Slot1":
                                    {
                                        _slotTexture[1] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[1] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                                case "Slot2":
                                    {
                                        _slotTexture[2] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[2] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                                case "Slot3":
                                    {
                                        _slotTexture[3] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[3] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                                case "Slot4":
                                    {
                                        _slotTexture[4] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[4] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                                case "Slot5":
                                    {
                                        _slotTexture[5] = _makeTexture.GetComponent<UITexture>();
                                        _slotLabel[5] = _makeTexture.FindChild("Label").GetComponent<UILabel>();
                                        break;
                                    }
                            }
                        }

                        // Slots past the end of the list are hidden. Example: a list of 4 entries
                        // shows Slot0 to Slot3 with their image and text and hides Slot4 and
                        // Slot5.
                        for (int i = 0; i < _slotTexture.Length; ++ i)
                        {
                            if (COtherXMLParser.GetInstance.GetGlitteringBoxDataList.Count <= i)
                            {
                                _slotTexture[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                _slotTexture[i].gameObject.SetActive(true);
                                _slotTexture[i].sellectTextureNum = COtherXMLParser.GetInstance.GetGlitteringBoxDataList[i].MemImgNum;
                                _slotLabel[i].text = COtherXMLParser.GetInstance.GetGlitteringBoxDataList[i].MemText;
                            }
                        }

                        break;
                    }
            }
            
            // A supplied OK delegate replaces the handler on both the big and the small OK button,
            // whichever layout is showing, and MemData becomes its parameter, so OkClick does not
            // run from those buttons. The reward layouts, the purchase-complete layouts and the
            // TextureSolidor button are not rebound here.
            if(okdelegate_ != null)
            {
                GameObject _bBtn = this.MemBigPopup.transform.FindChild("btn_ok").gameObject;
                UIEventListener.Get(_bBtn).onClick = okdelegate_;
                UIEventListener.Get(_bBtn).parameter = MemData;

                UIEventListener.Get(MemSmallPopupOkBtn).onClick = okdelegate_;
                UIEventListener.Get(MemSmallPopupOkBtn).parameter = MemData;
            }

            // A cancel delegate is handled the same way: both cancel buttons get it in place of
            // CancelClick, with MemData as the parameter.
            if(candelegate_ != null)
            {
                GameObject _makeCanBtn = this.MemBigPopup.transform.FindChild("btn_cancle").gameObject;
                UIEventListener.Get(_makeCanBtn).onClick = candelegate_;
                UIEventListener.Get(_makeCanBtn).parameter = MemData;

                _makeCanBtn = this.MemSmallPopup.transform.FindChild("btn_cancle").gameObject;
                UIEventListener.Get(_makeCanBtn).onClick = candelegate_;
                UIEventListener.Get(_makeCanBtn).parameter = MemData;
            }

        }

        /// <summary>
        /// Undoes the per-open changes. It unregisters the close delegate, closes the window, may
        /// re-enable the shop button, resets the font size and button positions, and clears the
        /// context.
        /// </summary>
        public override void Close()
        {
            // The delegate is keyed by window name, so this is skipped when no window object
            // exists.
            if(null != MemWin)
            {
                CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);
            }
        base.Close();
            // Runs before MemData and MemWhere are cleared. MemGachaCheck, which is still as the
            // click left it, decides whether the shop button is re-enabled.
            this.ShopBtnCheck();
            Type2FontSet(24);
            // The guard checks MemSmallPopup but moves MemSmallPopupOkBtn. Init assigns both in
            // the same branch.
            if(null != MemSmallPopup)
            {
                MemSmallPopupOkBtn.transform.localPosition = new Vector3(-80f, -108f, 0f);
            }

            if (null != MemBigPopup)
            {
            // Undoes the +80 shift from BIGONLYOK, so the big OK button starts at x = -80 again.
            this.MemBigPopup.transform.FindChild("btn_ok").transform.localPosition = new Vector3(-80f, -155f, 0f);
            }
            // After this, a stray OK click sees NONE, which only closes the window.
            this.MemWhere = ePopUpWhere.NONE;
            this.MemData = null;
        }

        /// <summary>
        /// OK��ư�� ������.
        /// </summary>
        /// <param name="obj_"> UIEventListener�� ���۷���.</param>
        private void OkClick(GameObject obj_, object data_)
        {
            #region ���� ���� �� ����
            // The action depends only on the context stored by Open. A context with no case here
            // leaves the popup open.
            switch (this.MemWhere)
            {
                // Shop purchase. MemData has to be the CBaseItem being bought. The code checks
                // card or inventory capacity first, then the currency given by the shop entry's
                // MemOption. On success it records the gacha state and sends a buy request for one
                // unit.
                case ePopUpWhere.SHOPBUY:
                    {
                        //�����۸� ����
                        CBaseItem _item = this.MemData as CBaseItem;
                        // The shop entry comes from the item's shop code. Its MemShopKind and
                        // MemIndex decide which gacha state is recorded below.
                        CCashShopData _shopItem = COtherXMLParser.GetInstance.GetCashShopData(_item.MemShopCode);
                        //ȣ���� ī��� �κ��丮���ѿ��� Ȯ��
                        if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && SoldierBaseData.GetInstance.MemMercenaryData.Count >= Global.GetInstance.CardInventory)
                        {
                            // A gacha card is blocked when the mercenary count has reached the
                            // card inventory limit. Example: 50 cards with a limit of 50 is
                            // blocked. The popup closes and an INVENEXCEED popup opens, whose OK
                            // leads to the inventory.
                            CDebug.GetInstance.Sm("CGUIPopUp �뺴���� == " + SoldierBaseData.GetInstance.MemMercenaryData.Count + " �κ� == " + Global.GetInstance.CardInventory);
                            this.Close();
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(676), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.INVENEXCEED, 0);
                            return;
                        }

                        else if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM)
                        {
                            // Refreshes the inventory count before comparing it with the limit.
                            CInventoryManager.GetInstance.MyInvenItemCountCheck();
                            // Same rule for gacha items: a count equal to the limit already blocks
                            // the purchase.
                            if (CInventoryManager.GetInstance.MemInven.MemInven.Count >= Global.GetInstance.Inventory)
                            {
                                this.Close();
                                CDebug.GetInstance.Sm("CGUIPopUp �����ۼ��� == " + CInventoryManager.GetInstance.MemInven.MemInven.Count + " �κ� == " + Global.GetInstance.Inventory);
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.INVENEXCEED, 0);
                                return;
                            }
                        }
                        
                        if (_item == null || _shopItem == null)
                        {
                            CChatManager.GetInstance.AddNotice("Item Code Error " );
                            return;
                        }
                        
                        #region ī��_������
                        if (_shopItem != null)
                        {
                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM)
                            {
                                // Set before the currency checks so that the Close on the success
                                // path leaves the shop button flag alone. Each failure path clears
                                // it again.
                                MemGachaCheck = true;
                            }

                            // MemOption picks the currency check: 1 is gold, 2 is cash, 3 is
                            // honor, and 5, 6 and 7 each need a particular ticket item. Any other
                            // value does nothing and leaves the popup open.
                            switch (_shopItem.MemOption)
                            {
                                case 1:
                                    {
                                        //���� ����
                                        if (_item.MemBuyProceeds > CPlayerManager.GetInstance.MyPlayerData.GetMoney() || CPlayerManager.GetInstance.MyPlayerData.GetMoney() == 0)
                                        {
                                            this.MemGachaCheck = false;
                                            this.Close();
                                            // Opens a SMALL popup with the GOLDMOVE context, whose
                                            // OK switches the shop to the gold tab.
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.GOLDMOVE, 0);
                                        }
                                        else
                                        {
                                            this.Close();
                                            // && binds tighter than ||, so this means card index
                                            // 1, or card index 4, or item index 4. Those record
                                            // buy state 3 together with the shop code and price.
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 1 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 4 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 4)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(3);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                            }
                                            else if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 3)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(2);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                            }

                                            #region �ΰ����ֱ�
                                            // Gacha items at index 3 or 4 set NotCoercively to
                                            // true. The next Open resets it to false.
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 3 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 4)
                                            {
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                            }
                                            #endregion �ΰ����ֱ�
                                            // The local gacha state is recorded before the buy
                                            // request goes out.
                                            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                        }
                                        break;
                                    }
                                case 2:
                                    {
                                        //�������
                                        if (_item.MemBuyProceeds > CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() || CPlayerManager.GetInstance.MyPlayerData.GetCashMoney() == 0)
                                        {
                                            this.MemGachaCheck = false;
                                            this.Close();
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(689), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.CASHMOVE, 0);
                                        }
                                        else
                                        {

                                            this.Close();
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 1 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 2)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(1);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds); ;
                                            }
                                            else if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_NORMAL && _shopItem.MemIndex == 3)
                                            {
                                                // A normal shop item at index 3 calls ShopBtnCheck
                                                // again. Since MemGachaCheck is false for non-gacha
                                                // kinds, this sets the shop button flag.
                                                ShopBtnCheck();
                                            }

                                            #region �ΰ����ֱ�
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 1 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 2)
                                            {
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                            }
                                            #endregion �ΰ����ֱ�

                                            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                        }
                                        break;
                                    }
                                case 3:
                                    {
                                        // Unlike gold and cash, the honor path closes before the
                                        // check, and it fails only when the price is above the
                                        // balance or the balance is below 0. Example: honor 0 with
                                        // price 0 passes.
                                        this.Close();
                                        if (_item.MemBuyProceeds > CPlayerManager.GetInstance.MyPlayerData.GetHonor() || 0 > CPlayerManager.GetInstance.MyPlayerData.GetHonor())
                                        {
                                            this.MemGachaCheck = false;

                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(830), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.HONORLACK, 0);
                                        }
                                        else
                                        {
                                            // Honor is taken off locally before any request is
                                            // sent. The lucky-box branch below gives it back if
                                            // its timer has not run out.
                                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(CPlayerManager.GetInstance.MyPlayerData.GetHonor() - _item.MemBuyProceeds);


                                            //�뺴�̳� �巹���� ��� ������.
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD
                                            || (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex != 3))
                                            {
                                                // Any gacha card, or any gacha item except index 3,
                                                // records buy state 2, sets NotCoercively and sends
                                                // the purchase.
                                                CGachaData.GetInstance.SetData_Buy(2);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                                AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                            }

                                            //���ϰ����
                                            else if ((_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 3))
                                            {
                                                // Gacha item index 3 clears the lucky flags on the
                                                // player and on the shop window before its timer is
                                                // checked.
                                                CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk = false;

                                                (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemLuckyCheck = false;

                                                // PointTimer returns false while the lucky time is
                                                // still in the future. The honor is then refunded
                                                // and an ONLYOK notice opens with the BUYCOMPLETE
                                                // context. Otherwise the shop list is refreshed and
                                                // the purchase is sent.
                                                bool _temp = PointTimer(CPlayerManager.GetInstance.MyPlayerData.GetLuckyTime());
                                                if (_temp == false)
                                                {
                                                    CPlayerManager.GetInstance.MyPlayerData.SetHonor(CPlayerManager.GetInstance.MyPlayerData.GetHonor() + _item.MemBuyProceeds);
                                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(948), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.BUYCOMPLETE, null);
                                                }
                                                else
                                                {
                                                    (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).UpdateScroll();
                                                    (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).Tab1ActiveCheck();
                                                    AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                                }
                                            }
                                            //�Ϲ�������
                                            else
                                            {
                                                // Any other honor item is sent without recording
                                                // gacha state.
                                                AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                            }
                                        }
                                        // Runs after both outcomes. It re-enables the shop button
                                        // only when MemGachaCheck is false, which is the case on
                                        // failure or for non-gacha kinds.
                                        this.ShopBtnCheck();
                                        break;
                                    }
                                case 5:
                                    {
                                        // Ticket purchase. It needs a single inventory entry of
                                        // item 10601 with a count of at least 20. Stacks are not
                                        // added together: entries of 15 and 10 do not pass.
                                        bool TicketCheck = false;
                                        // The ticket's item data is used only for its name in the
                                        // shortage message.
                                        CBaseItem _tcItem = COtherXMLParser.GetInstance.GetItemData(10601);

                                        CInventoryData _MyItem = CInventoryManager.GetInstance.MemInven;

                                        foreach (var _item2 in _MyItem.MemInven)
                                        {
                                            if (_item2.Value.MemBaseItem.MemItemCode == 10601 && _item2.Value.MemCount >= 20)
                                            {
                                                TicketCheck = true;
                                                break;
                                            }
                                        }

                                        if (TicketCheck == false)
                                        {
                                            this.MemGachaCheck = false;
                                            this.Close();
                                            // On a shortage, the ticket name is put in front of a
                                            // game text line in an ONLYOK notice with the NONE
                                            // context, whose OK only closes.
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "", " [D7FFCC]" + _tcItem.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1030), COtherGameTextXml.GetInstance.GetGameTextData(1630), "", ePopUpWhere.NONE, null);
                                        }
                                        else
                                        {
                                            this.Close();
                                            // Card index 5, or any gacha item at index 1, records
                                            // buy state 5 before the request is sent.
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 5 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 1)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(5);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                            }

                                            #region �ΰ����ֱ�
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 5)
                                            {
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                            }
                                            // Gacha items also log the shop code and the count 1
                                            // through ItemGacha.
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM)
                                            {
                                                string temp = "0-3.��í_����_���ڵ�= " + _item.MemShopCode + "/" + 1;
                                                CDebug.GetInstance.ItemGacha(temp);
                                            }
                                            #endregion �ΰ����ֱ�
                                            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                        }
                                        break;
                                    }
                                case 6:
                                    {
                                        // Same flow as option 5, but with ticket item 10602, card
                                        // index 6 and buy state 6.
                                        bool TicketCheck = false;
                                        CBaseItem _tcItem = COtherXMLParser.GetInstance.GetItemData(10602);

                                        CInventoryData _MyItem = CInventoryManager.GetInstance.MemInven;

                                        foreach (var _item2 in _MyItem.MemInven)
                                        {
                                            if (_item2.Value.MemBaseItem.MemItemCode == 10602 && _item2.Value.MemCount >= 20)
                                            {
                                                TicketCheck = true;
                                                break;
                                            }
                                        }

                                        if (TicketCheck == false)
                                        {
                                            this.MemGachaCheck = false;
                                            this.Close();
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "", " [D7FFCC]" + _tcItem.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1030), COtherGameTextXml.GetInstance.GetGameTextData(1630), "", ePopUpWhere.NONE, null);
                                        }
                                        else
                                        {

                                            this.Close();
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 6 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 1)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(6);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                            }



                                            #region �ΰ����ֱ�
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 6)
                                            {
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                            }
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM)
                                            {
                                                string temp = "0-4.��í_����_���ڵ�= " + _item.MemShopCode + "/" + 1;
                                                CDebug.GetInstance.ItemGacha(temp);
                                            }
                                            #endregion �ΰ����ֱ�
                                            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                        }
                                        break;
                                    }
                                case 7:
                                    {
                                        // Same flow as option 5, but with ticket item 10603, card
                                        // index 7 and buy state 7.
                                        bool TicketCheck = false;
                                        CBaseItem _tcItem = COtherXMLParser.GetInstance.GetItemData(10603);

                                        CInventoryData _MyItem = CInventoryManager.GetInstance.MemInven;

                                        foreach (var _item2 in _MyItem.MemInven)
                                        {
                                            if (_item2.Value.MemBaseItem.MemItemCode == 10603 && _item2.Value.MemCount >= 20)
                                            {
                                                TicketCheck = true;
                                                break;
                                            }
                                        }

                                        if (TicketCheck == false)
                                        {
                                            this.MemGachaCheck = false;
                                            this.Close();
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "", " [D7FFCC]" + _tcItem.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1030), COtherGameTextXml.GetInstance.GetGameTextData(1630), "", ePopUpWhere.NONE, null);
                                        }
                                        else
                                        {

                                            this.Close();
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 7 || _shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM && _shopItem.MemIndex == 1)
                                            {
                                                CGachaData.GetInstance.SetData_Buy(7);
                                                CGachaData.GetInstance.SetShopCode(_item.MemShopCode, _item.MemBuyProceeds);
                                            }



                                            #region �ΰ����ֱ�
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHACARD && _shopItem.MemIndex == 7)
                                            {
                                                CNGUIMngr.GetInstance.NotCoercively = true;
                                            }
                                            if (_shopItem.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_GACHAITEM)
                                            {
                                                string temp = "0-5.��í_����_���ڵ�= " + _item.MemShopCode + "/" + 1;
                                                CDebug.GetInstance.ItemGacha(temp);
                                            }
                                            #endregion �ΰ����ֱ�
                                            AsyncSocketSampleApp.FrmClient.GetInstance.SendBuyItem(_item.MemShopCode, 1);
                                        }
                                        break;
                                    }
                            }
                        }
                        #endregion ī��_������
                        break;
                    }

                case ePopUpWhere.GOLDMOVE:
                    {  
                        // If the shop window exists and is active, it switches straight to the
                        // gold tab. Otherwise the tab is stored in the shop's MemData before
                        // OpenGUI, so the shop window opens on that tab. Shop_NormalWin must be in
                        // MemGUIList.
                        if ((null != global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin)
                            && (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy)
                        )
                        {
                            //��������������
                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).SetShopData(eShopTabState.GOLD);
                            ShopBtnCheck();
                            this.Close();
                        }
                        else
                        {
                            //�������� �ʰų� ����������
                            this.ShopBtnCheck();
                            this.Close();

                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.GOLD;
                            global::CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                        }

                        break;
                    }
                case ePopUpWhere.CASHMOVE:
                    { 
                        // Same as GOLDMOVE, but the target tab is CASHCHARGE.
                        if ((null != global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin)
                            && (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy)
                        )
                        {
                            //��������������
                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).SetShopData(eShopTabState.CASHCHARGE);
                            ShopBtnCheck();
                            this.Close();
                        }
                        else
                        {
                            //�������� �ʰų� ����������
                            this.ShopBtnCheck();
                            this.Close();

                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.CASHCHARGE;
                            global::CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                        }
                        break;
                    }
                case ePopUpWhere.HONORLACK:
                    {
                        // Only re-enables the shop button, if allowed, and closes.
                        this.ShopBtnCheck();
                        this.Close();
                        break;
                    }
                case ePopUpWhere.BUYCOMPLETE:
                    {
                        // Used by the lucky-box refund notice. It only re-enables the shop button
                        // and closes.
                        this.ShopBtnCheck();
                        this.Close();
                        break;
                    }
                case ePopUpWhere.INVENEXCEED:
                    {
                        (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).Close();
                        (global::CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClearPanel();
                        this.Close();
                        this.ShopBtnCheck();

                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin"))
                        {
                            CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                            CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
                        }

                        else
                        {
                            CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                            CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
                        }
                            
                        break;
                    }
                case ePopUpWhere.SATIATION:
                    {
                        // Same as GOLDMOVE, but the target tab is TICKET.
                        if ((null != global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin)
                            && (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy)
                        )
                        {
                            //��������������
                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).SetShopData(eShopTabState.TICKET);
                            ShopBtnCheck();
                            this.Close();
                        }
                        else
                        {
                            //�������� �ʰų� ����������
                            this.ShopBtnCheck();
                            this.Close();

                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.TICKET;
                            global::CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                        }
                        break;
                    }
                case ePopUpWhere.GACHAMONVE:
                    {
                        // Same as GOLDMOVE, but the target tab is MERCENARY_EQUIPMENT.
                        if ((null != global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin)
                            && (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy)
                        )
                        {
                            //��������������
                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).SetShopData(eShopTabState.MERCENARY_EQUIPMENT);
                            ShopBtnCheck();
                            this.Close();
                        }
                        else
                        {
                            //�������� �ʰų� ����������
                            this.ShopBtnCheck();
                            this.Close();

                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.MERCENARY_EQUIPMENT;
                            global::CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                        }
                        break;
                    }
                case ePopUpWhere.HONORLMOVE:
                    {
                        // Same as GOLDMOVE, but the target tab is ETC.
                        if ((null != global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin)
                            && (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeInHierarchy)
                        )
                        {
                            //��������������
                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).SetShopData(eShopTabState.ETC);
                            ShopBtnCheck();
                            this.Close();
                        }
                        else
                        {
                            //�������� �ʰų� ����������
                            this.ShopBtnCheck();
                            this.Close();

                            (global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.ETC;
                            global::CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                        }
                        break;
                    }
                case ePopUpWhere.NONE:
                    {
                        // ShopBtnCheck is called before Close here; Close calls it again, with the
                        // same MemGachaCheck value.
                        this.ShopBtnCheck();
                        this.Close();
                        break;
                    }
                    case ePopUpWhere.MOVE_TOWN:
                    {
                        // Leaves the world on the client, shows the small loading overlay, then
                        // closes the popup.
                        FrmClient.GetInstance.OnWorldLeave();
                        CNGUIMngr.GetInstance.OpenSmallLoad();
                        this.Close();
                        break;
                    }
                case ePopUpWhere.DELETEFRIEND:
                    { 
                        // The friend id is read from CPopupManager's pending data, not from
                        // this.MemData, and it is unboxed as uint, so it has to be stored as a
                        // boxed uint.
                        FrmClient.GetInstance.SendDestroyFriend((uint)CPopupManager.GetInstance.GetData().MemData);
                        this.Close();
                        break;
                    }
            
            }
            #endregion ���� ��������
        }

        /// <summary>
        /// ��ҹ�ư�� ������.
        /// </summary>
        /// <param name="obj_"> UIEventListener�� ���۷���.</param>
        private void CancelClick(GameObject obj_, object data_)
        {
            // Runs no callback of its own. Close clears MemWhere and MemData, so the stored action
            // is dropped.
            this.Close();
        }

        /// <summary>
        /// Sets MemBtnFlag on the shop window when it is registered, is a CGUIShop, and no gacha
        /// purchase is pending. Otherwise it does nothing.
        /// </summary>
        public void ShopBtnCheck()
        {
            if (global::CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
            {
                CGUIShop ShopWin = global::CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop;
                if (ShopWin != null && !MemGachaCheck)
                {
                    ShopWin.MemBtnFlag = true;
                }
            }
        }

        /// <summary>
        /// Returns true once the given time has passed. Remaining = time_ - now + MemCompTick, in
        /// ticks of 100 ns. TimeSpan components carry the sign of the total, so the result comes
        /// down to TotalSeconds &lt;= 0. Example: time_ 30 s ahead with no correction gives 30 s,
        /// so false. 90 s behind gives Seconds -30, so true. Exactly 60 s behind gives Seconds 0,
        /// and TotalSeconds -60 still makes it true.
        /// </summary>
        private bool PointTimer(long time_)
        {
            // Shifts the local clock by the player's MemCompTick before comparing it with the
            // stored time.
            long dateDiff1 = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;

            TimeSpan ts2 = new TimeSpan(dateDiff1);

            if (ts2.Days < 0 || ts2.Hours < 0 || ts2.Seconds < 0)
            {
                return true;
            }

            else if (ts2.TotalSeconds <= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hands out the small layout's OK button. Its handler and position change with every Open
        /// and Close.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return this.MemSmallPopupOkBtn;
        }
        #endregion �Լ�
    }
}
