/*
 * Drives the expandable bottom-right main menu and its badges. Init looks up every child by path,
 * fills the button labels with localized text and routes clicks to MenuDelegate, MenuAni or
 * LockEvent; Open then refreshes the mail, shop, inventory and collection badges. MenuAni slides
 * the menu with a TweenPosition, and ChatHide runs when that tween finishes, flipping MemAniCheck,
 * the shared open/closed flag that other calls check. Closing the menu in the REQUEST_OPEN
 * tutorial step at level 3 or higher starts the lock fade; Update polls it to its end, and a
 * finger effect is then placed over the Request button.
 */
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{
    public class CUI_Controller_Right : INGUIWin
    {
        /// <summary>
        /// Toggle button that expands or collapses the menu; also the fallback target of
        /// GetTutorialBtn.
        /// </summary>
        private GameObject MemMainMenuBtn;
        /// <summary>
        /// Flipped only by ChatHide when the slide tween finishes. It is true after a forward slide
        /// and false after a reverse one, and Open resets it to false.
        /// </summary>
        public bool MemAniCheck;

        private GameObject MemMainMenuAni;
        /// <summary>
        /// Init fills slots 0 to 8, and every method reaches a button by its fixed slot: 0 Mail, 1
        /// Shop, 2 Inventory, 3 Request, 4 Friend, 5 Collection, 6 Guild, 7 Title, 8 ExChange.
        /// </summary>
        private GameObject[] MemMainButton = new GameObject[10];

        private GameObject MemRequestNew;
        private GameObject MemTitleNew;

        /// <summary>
        /// True from LockRequestEftStart until Update sees the fade end; while false, Update does
        /// nothing.
        /// </summary>
        private bool MemLockRequestEft = false;
        private GameObject MemLockRequest;
        /// <summary>
        /// One finger-effect instance, created lazily by FingerLoad and cleared only by
        /// DestroyFinger.
        /// </summary>
        private GameObject MemFinger;

        public CUI_Controller_Right() { }
        //------------------------------------------------------------------------------------------------------------------------
        public override void Init()
        {
            // Runs before any MemWin lookup below, because every child is found through MemWin.
            base.Init();

            MemWin.transform.localPosition = new Vector3(641, -361, 0);

            //Btn
            MemMainMenuBtn = MemWin.transform.FindChild("MainBottomRight_Btn").gameObject;
            // The click is routed to MenuAni, not MenuDelegate, so this button only slides the
            // menu.
            UIEventListener.Get(MemMainMenuBtn).onClick = MenuAni;

            //MainMenu Btns
            MemMainMenuAni = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu").gameObject;

            // Each button's GameObject keeps the name it has in the hierarchy, and MenuDelegate
            // switches on that name. Renaming a child breaks both the path here and the case
            // there.
            MemMainButton[0] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Mail").gameObject;
            MemMainButton[0].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1781);//우편함
            UIEventListener.Get(MemMainButton[0]).onClick = MenuDelegate;

            MemMainButton[1] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Shop").gameObject;
            MemMainButton[1].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1782); // 상점
            UIEventListener.Get(MemMainButton[1]).onClick = MenuDelegate;

            MemMainButton[2] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Inventory").gameObject;
            MemMainButton[2].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1784); // 인벤토리
            UIEventListener.Get(MemMainButton[2]).onClick = MenuDelegate;

            MemMainButton[3] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Request").gameObject;
            MemMainButton[3].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1794); // 퀘스트
            UIEventListener.Get(MemMainButton[3]).onClick = MenuDelegate;

            // The Request badge starts hidden here; the Title badge below is left as found and is
            // only set by SetTitleNewActive.
            MemRequestNew = MemMainButton[3].transform.FindChild("New").gameObject;
            MemRequestNew.SetActive(false);

            MemLockRequest = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/RequestLock").gameObject;
            // The lock overlay sits over the Request button and has its own click handler, which
            // shows a popup instead of opening anything.
            UIEventListener.Get(MemLockRequest.gameObject).onClick = LockEvent;


            MemMainButton[4] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Friend").gameObject;
            MemMainButton[4].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1786); // 메신저
            UIEventListener.Get(MemMainButton[4]).onClick = MenuDelegate;


            MemMainButton[5] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Collection").gameObject;
            MemMainButton[5].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1787); // 도감
            UIEventListener.Get(MemMainButton[5]).onClick = MenuDelegate;

            MemMainButton[6] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Guild").gameObject;
            MemMainButton[6].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1788); // 길드
            UIEventListener.Get(MemMainButton[6]).onClick = MenuDelegate;

            MemMainButton[7] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/Title").gameObject;
            MemMainButton[7].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(194); // 칭호
            UIEventListener.Get(MemMainButton[7]).onClick = MenuDelegate;
            MemTitleNew = MemMainButton[7].transform.FindChild("New").gameObject;

            MemMainButton[8] = MemWin.transform.FindChild("MainMenu_Clipping/MainMenu/ExChange").gameObject;
            MemMainButton[8].transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1699); // exchange
            UIEventListener.Get(MemMainButton[8]).onClick = MenuDelegate;

            // Sends the recommend-list request once per Init, not on every Open.
            FrmClient.GetInstance.CallRecommendList(); //추천 리스트
        }
        //------------------------------------------------------------------------------------------------------------------------
        public override void Destroy()
        {
            base.Destroy();
        }
        //------------------------------------------------------------------------------------------------------------------------
        public override void Open()
        {
            // In matching or rank zones the method returns before base.Open, so the panel stays
            // closed and no badge is refreshed.
            if (CMapDataManager.GetInstance.MemZone.Type == CMapDataManager.eZoneType.MATCHING ||
                CMapDataManager.GetInstance.MemZone.Type == CMapDataManager.eZoneType.RANK)
            {
                return;
            }
            base.Open();

            //도감 신규 데이터 전부 삭제 컬렉션 열면 모두 읽었다고 판단
            CMercenaryCollectionDataManager.GetInstance.MercenaryNewDeleteAll();
            // Both collection managers are cleared before SetCollectionNewActive, so the
            // Collection badge is computed from the counts left after the clear.
            CEquipCollectionDataManager.GetInstance.ItemNewDeleteAll();
            SetCollectionNewActive();

            SetMailBoxCounter();   ////우편수량

            SetShopEvent();

            // Starts the menu as collapsed, so the next MenuAni plays the slide forward.
            MemAniCheck = false;

            //인벤에 아이템이 들어가있는지 체크
            InvenNewItemActive(CGUIInventoryMngr.GetInstance.GetInventoryNewHide());
        }
        //------------------------------------------------------------------------------------------------------------------------
        public GameObject GetTutorialBtn(int type_)
        {
            // 1 gives the Inventory button and 2 the Shop button; any other value, 0 included,
            // gives the menu toggle button.
            if (type_ == 1)
            {
                return MemMainButton[2].gameObject;
            }
            else if (type_ == 2)
            {
                return MemMainButton[1].gameObject;
            }
            else
            {
                return MemMainMenuBtn.gameObject;
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        void LockEvent(GameObject obj_, object para_)
        {
            // OK-only popup built from three localized text IDs; nothing reacts to the confirm.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583),
            COtherGameTextXml.GetInstance.GetGameTextData(938), COtherGameTextXml.GetInstance.GetGameTextData(1533),"", ePopUpWhere.NONE);

        }//void LockEvent(GameObject obj_, object para_)
        //------------------------------------------------------------------------------------------------------------------------
        ///<summary>
        /// 친구/대기열 이벤트 표시 정보 출력
        /// 친구/대기열에 표시되는 이벤트중에 친구가 on시킴
        ///</summary>
        public void SetFriendEvent()
        {
            // Only hides the Friend event marker; nothing in this class turns it back on.
            MemMainButton[4].transform.FindChild("Event").gameObject.SetActive(false);
        }

        public void SetCollectionNewActive()
        {
            //New 표시가 추가될 경우 업데이트
            MemMainButton[5].transform.FindChild("New").gameObject.SetActive(false);
            // Any one source is enough for the badge. With no new mercenary or equipment codes but
            // one special reward equipment, the badge still turns on.
            if ((CMercenaryCollectionDataManager.GetInstance.MemNewCode.Count >= 1)
                || (CEquipCollectionDataManager.GetInstance.MemNewCode.Count >= 1)
                || (CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt >= 1))
            {
                MemMainButton[5].transform.FindChild("New").gameObject.SetActive(true);
            }
        }

        ///<summary>
        /// 샵 이벤트 표시 정보 출력
        /// true 표시 on
        ///</summary>
        public void SetShopNewActive()
        {
            // Returns quietly when Init has not filled the Shop slot yet.
            if (null == MemMainButton[1]) { return; }
            MemMainButton[1].transform.FindChild("New").gameObject.SetActive(false);
            // 뽑기가 가능하고 5분이 지나면 New표시
            if ((CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk == true) && ((CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).PointTimer(CPlayerManager.GetInstance.MyPlayerData.GetLuckyTime()) == true))
            {
                MemMainButton[1].transform.FindChild("New").gameObject.SetActive(true);
            }
        }
        ///<summary>
        /// 친구/대기열 new 표시 정보 출력
        /// true 표시 on, flase 표시 off
        ///</summary>
        public void SetFriendNewActive()
        {
            int newCount = 0;
            int requsetCount = 0;

            // Counts only friend requests whose MemIsNew equals exactly 1.
            foreach (CRequestFriendData value in CMessengerManager.GetInstance.MemFriendRequsetInfoList)
            {
                if (value.MemIsNew == 1)
                {
                    requsetCount += 1;
                }
            }

            foreach (CMyFriendData value in CMessengerManager.GetInstance.MemFriendList)
            {
                if (value.MemIsNew == 1)
                {
                    newCount += 1;
                }
            }

            // Either list is enough. For example, 0 new friends and 2 new requests give
            // requsetCount 2, so the badge turns on.
            if ((1 <= newCount) || (1 <= requsetCount))
            {
                MemMainButton[4].transform.FindChild("New").gameObject.SetActive(true);
            }
            else
            {
                MemMainButton[4].transform.FindChild("New").gameObject.SetActive(false);
            }

        }
        ///<summary>
        /// 친구/대기열 new 표시 정보 출력
        /// true 표시 on, flase 표시 off
        ///</summary>
        public void SetFriendNewActive(bool check)
        {
            // Sets the Friend badge directly, without the counting done by the overload without
            // arguments.
            MemMainButton[4].transform.FindChild("New").gameObject.SetActive(check);
        }
        ///<summary>
        /// 우편 수량 표시 정보 출력
        ///</summary>
        public void SetMailBoxCounter()
        {
            // Hidden first, so a count of 0 or less leaves the counter off. A count of 3 shows it
            // with the text "3".
            MemMainButton[0].transform.FindChild("New_Count").gameObject.SetActive(false);
            if (0 < CMessengerManager.GetInstance.MemMailNewCount)
            {
                MemMainButton[0].transform.FindChild("New_Count").gameObject.SetActive(true);
                MemMainButton[0].transform.FindChild("New_Count/Count").GetComponent<UILabel>().text = CMessengerManager.GetInstance.MemMailNewCount.ToString();
            }

        }
        ///<summary>
        /// 샵 이벤트 표시 정보 출력
        /// true 표시 on
        ///</summary>
        public void SetShopEvent()
        {
            // EventUp is always hidden here; only the plain Event marker follows the billing event
            // list, shown when the list has one or more entries.
            MemMainButton[1].transform.FindChild("EventUp").gameObject.SetActive(false);
            if (0 < CPlayerManager.GetInstance.MemBillingEventTypeList.Count)
                MemMainButton[1].transform.FindChild("Event").gameObject.SetActive(true);
            else
                MemMainButton[1].transform.FindChild("Event").gameObject.SetActive(false);
        }
        ///<summary>
        /// 요청 lock 상태 출력
        /// true 픽업, false 잠김 출력
        ///</summary>
        public void SetEnableRequestNew(bool isEnable_)
        {
        }
        ///<summary>
        /// 인벤 new 표시 정보 출력
        /// true 표시 on, flase 표시 off
        ///</summary>
        public void InvenNewItemActive(bool active_)
        {
            MemMainButton[2].transform.FindChild("New").gameObject.SetActive(active_);
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Update()
        {
            // The alpha check runs every frame, but only while the lock fade is active.
            if (MemLockRequestEft == true)
            {
                if (MemLockRequest == null)
                {
                    return;
                }

                // A TweenAlpha value of 0 or below marks the end of the fade started by
                // LockRequestEftStart.
                if (MemLockRequest.GetComponent<TweenAlpha>().value <= 0f)
                {
                    LockRequestEftEnd();
                }
            }
        }

        /// <summary>
        /// 잠김 표시 이펙트 끝났을때
        /// </summary>
        void LockRequestEftEnd()
        {
            // Hides the overlay first; the tweens are then rewound so a later LockRequestEftStart
            // plays them from the beginning again.
            LockRequestOff();
            
            MemLockRequest.GetComponent<TweenAlpha>().ResetToBeginning();

            MemLockRequest.GetComponent<TweenScale>().ResetToBeginning();

            MemLockRequestEft = false;

            // The finger is placed at the Request button's position summed up to the window, so it
            // lines up under the UI camera parent set in FingerLoad.
            FingerLoad(ParentVector(MemMainButton[3]));
        }

        /// <summary>
        /// 잠김 표시 이펙트 시작
        /// </summary>
        public void LockRequestEftStart()
        {
            // No lock effect starts while MemAniCheck is true, the state after a forward slide.
            if (MemAniCheck == true)
            {
                return;
            }
            MemLockRequestEft = true;
            // Alpha and scale play together; only the alpha value decides the end, in Update.
            MemLockRequest.GetComponent<TweenAlpha>().PlayForward();
            MemLockRequest.GetComponent<TweenScale>().PlayForward();
        }

        public void LockRequestOff()
        {
            // Besides hiding the lock, this restores the Request button's look: an opaque white
            // background and a label tint of 232/144/63 out of 255.
            MemLockRequest.SetActive(false);

            MemMainButton[3].transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
            MemMainButton[3].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(232f / 255f, 144f / 255f, 63f / 255f, 255f / 255f);
        }

        private void FingerLoad(Vector3 vec_)
        {
            if (MemFinger == null)
            {
                // Loaded and instantiated only when no instance exists; later calls move the same
                // object.
                MemFinger = Object.Instantiate(Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-finger01")) as GameObject;
            }
            //이펙트
            Camera uiCam = CNGUIMngr.GetInstance.GetUICamera(CNGUIMngr.eGUIWinType.UPPER_UI_MOVE);
            // Sets the shared UI camera's depth to 16 each time the finger is placed.
            uiCam.depth = 16;

            // Parents the finger under the camera child that has the same name as this window's
            // parent, so the vec_ from ParentVector is read in that space.
            MemFinger.transform.parent = uiCam.transform.FindChild(MemWin.transform.parent.name);
            MemFinger.transform.localScale = new Vector3(300f, 300f, 1f);
            MemFinger.transform.eulerAngles = new Vector3(0, 0, 0);
            MemFinger.transform.localPosition = vec_;
        }

        /// <summary>
        /// 부모와의 좌표를 계산해줌
        /// </summary>
        /// <param name="target_">타겟</param>
        /// <returns>좌표값</returns>
        private Vector3 ParentVector(GameObject target_)
        {
            // Adds local x and y of the target and of each ancestor up to and including the first
            // whose name contains "Win". Scale and rotation are ignored. Example: button (100,50),
            // MainMenu (0,-20), MainMenu_Clipping (-200,0), and the Win-named ancestor at
            // (641,-361) give (541,-331).
            float x = target_.transform.localPosition.x;
            float y = target_.transform.localPosition.y;
            Transform parent = target_.transform.parent;

            // Needs an ancestor with "Win" in its name; the loop only stops when it reaches one.
            while (!parent.name.Contains("Win"))
            {
                x += parent.localPosition.x;
                y += parent.localPosition.y;
                parent = parent.transform.parent;

            }

            x += parent.localPosition.x;
            y += parent.localPosition.y;

            return new Vector3(x, y, 0);
        }
        /// <summary>
        /// 현재 피거상태
        /// </summary>
        /// <returns>null == false</returns>
        public bool GetFingerState()
        {
            // True while an instance exists, false before FingerLoad and after DestroyFinger.
            if (MemFinger == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 피거 표시 온오프
        /// </summary>
        /// <param name="state_"></param>
        public void SetFingerActive(bool state_)
        {
            // Does nothing before the first FingerLoad, so callers need no null check.
            if (MemFinger == null)
            {
                return;
            }
            MemFinger.SetActive(state_);
        }
        /// <summary>
        /// DestroyEft
        /// </summary>
        public void DestroyFinger()
        {
            if (MemFinger != null)
            {
                Object.Destroy(MemFinger);
            }
            // Cleared even when already null, so the next FingerLoad creates a new instance.
            MemFinger = null;
        }

        //----------------------------------------------------------------------------------------------------------

        private void MenuDelegate(GameObject obj_, object data_)
        {
            //RB 중이면 디자인적으로 터치하면 안됨으로 막아둠
            if (CRankBattleManager.GetInstance.MemTownNonTouchUI)
            {
                return;
            }

            //튜토리얼 체크
            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < eTutorialState.MENU_OPEN)
            {
                return;
            }//if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < eTutorialState.MENU_OPEN)

            switch (obj_.name)
            {
                case "Mail":
                    // Opening is skipped only when the window is registered, has a MemWin, the
                    // current frame is CFrameGame and the window is already active. In any other
                    // case OpenGUI is called.
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MailBoxWin") && null != CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"].MemWin
                        && CFrameManager.GetInstance.CurrentFrame is CFrameGame)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"].MemWin.activeSelf == true)
                        {
                            break;
                        }
                    }

                    //UI 추가
                    CNGUIMngr.GetInstance.OpenGUI("MailBoxWin");
                    break;
                case "Shop":
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin") && null != CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin
                        && CFrameManager.GetInstance.CurrentFrame is CFrameGame)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"].MemWin.activeSelf == true)
                        {
                            break;
                        }
                    }

                    // Sets the shop's starting tab before OpenGUI, and only when the shop is
                    // already registered.
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.MERCENARY_EQUIPMENT;
                    }
                    CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
                    break;
                case "Inventory":
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin") && null != CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin
                       && CFrameManager.GetInstance.CurrentFrame is CFrameGame)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin.activeSelf == true)
                        {
                            break;
                        }
                    }
                    CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
                    // The inventory window and its item popup layer are opened together.
                    CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
                    break;
                case "Friend":
                    FrmClient.GetInstance.OnSendConnectingFriend
                        (FrmClient.eUIConnectionFrinedState.UI_FRIEND_BOX);
                    break;
                case "Request":
                    // The Request case sends an info update and sets the UI-open flag; it does not
                    // open a window here.
                    FrmClient.GetInstance.RequestInfoUpdate();
                    CRequestManager.GetInstance.MemUiOpenFlag = true;
                    break;
                case "Title":
                    CNGUIMngr.GetInstance.OpenGUI("TitleInfoWin");
                    break;
                case "Collection":
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("SoldierCollectionWin2") && null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin
                        && CFrameManager.GetInstance.CurrentFrame is CFrameGame)
                    {
                        if (CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin.activeSelf == true)
                        {
                            break;
                        }
                    }
                    //UI 추가
                    CNGUIMngr.GetInstance.OpenGUI("SoldierCollectionWin2");
                    break;
                case "ExChange":
                    // The popup layer first: the exchange's Open fills its drop boxes.
                    CNGUIMngr.GetInstance.OpenGUI("ExChange_PopupWin");
                    CNGUIMngr.GetInstance.OpenGUI("ExChangeWin");
                    break;
                case "Guild":
                    //UI 추가
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733),
                    COtherGameTextXml.GetInstance.GetGameTextData(1118), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE);
                    break;
                // Names without a case, such as RequestLock, which has its own handler, fall
                // through here and do nothing.
                default:
                    break;
            }
        }//void MenuDelegate

        public void MenuAni(GameObject go, object data_)
        {
            //RB 중이면 디자인적으로 터치하면 안됨으로 막아둠
            if (CRankBattleManager.GetInstance.MemTownNonTouchUI)
            {
                return;
            }

            //튜토리얼 체크
            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < eTutorialState.REQUEST_ACTIVE)
            {
                return;
            }

            // ChatHide is attached to the tween's finish on every click; the flag flip happens
            // there, not in this method.
            EventDelegate.Add(MemMainMenuAni.GetComponent<TweenPosition>().onFinished, ChatHide);

            // Collapsed: play a sound, slide forward and hide any finger. Expanded: play another
            // sound, slide back and show the finger again.
            if (MemAniCheck == false)
            {
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0006");
                MemMainMenuAni.GetComponent<TweenPosition>().PlayForward();

                //피거가 있고 멘이닥일 경우 피거 숨김
                if (GetFingerState() == true)
                {
                    SetFingerActive(false);
                }
            }
            else
            {
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0005");
                MemMainMenuAni.GetComponent<TweenPosition>().PlayReverse();

                //피거가 있을 경우 피거 표시
                if (GetFingerState() == true)
                {
                    SetFingerActive(true);
                }
            }
        }

        public void ChatHide()
        {
            // Runs on every slide finish, including a reverse started by OpentutorialChat, so each
            // finished slide flips the state once.
            MemAniCheck = !MemAniCheck;

            if (MemAniCheck == true)
            {
                // Calls RenderChatting(0) when the slide ends in the forward state.
                CChatManager.GetInstance.RenderChatting(0);
            }
            else
            {
                if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.REQUEST_OPEN)
                {
                    // Only at the REQUEST_OPEN step and level 3 or higher. For example, level 3
                    // starts the lock effect and level 2 does not.
                    if (3 <= CPlayerManager.GetInstance.MyPlayerData.GetLevel())
                    {
                        LockRequestEftStart();
                    }
                }
            }

        }//ChatHide()

        public void OpentutorialChat()
        {
            // Plays the slide in reverse without the rank-battle and tutorial guards that MenuAni
            // checks.
            MemMainMenuAni.GetComponent<TweenPosition>().PlayReverse();
        }

        /// <summary>
        /// 칭호 신규 체크
        /// </summary>
        public void SetTitleNewActive()
        {
            // Returns when Init has not yet found the Title badge.
            if (MemTitleNew == null)
            {
                return;
            }
            else
            {
                // The badge is on when the normal title state count is 1 or more.
                MemTitleNew.SetActive((0 < CPlayerManager.GetInstance.MemTitleNormalStateCnt));
            }
        }

    }
}
