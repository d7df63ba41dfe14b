/*
 * Builds and refreshes a two-tab request window: one tab shows the player's own request level,
 * member rewards and hidden request, and the other lists received friend requests two per scroll
 * row. Init must run first, because it resolves every widget under MemWin, sets localized text,
 * registers the popup window and creates three inactive effect objects. Open sets MemState to
 * MyRequest and calls ChildWindowSetting, which styles the tabs, fills the panel for MemState from
 * CRequestManager, the inventory and the XML parsers, and then updates the daily counts. Tab
 * clicks only change MemState and send a server update; buttons lead to popups, server reward
 * sends or the reward effects, which Update hides once their animation has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using ProtoBuf;
// 요청 창
namespace ObleBex
{
    public class CGUIRequest : INGUIWin
    {
        public enum eDayState
        {
            NONE,
            NORMAL,
            HIDDEN,
        }

        // 좌측
        struct MyRequest_Left_Left 
        {
            /// <summary>
            /// Widgets for the request level card: level title, merge target count, level image,
            /// upgrade button and upgrade price; SetDataMyRequest and LevelUpRequest fill them with
            /// the same field mapping.
            /// </summary>
            public UILabel          Text_TitleLevel;  // 타이틀 레벨
            public UILabel          Text_SyncCount;   // 합체 조건
            public UITexture        Texture_MyImg;    // 이미지
            public UIButton         Btn_Upgrade;      // 업그레이드 버튼
            public UILabel          Text_UpgradeMoney; // 다이아 표시
        }
        /// <summary>
        /// Member reward widgets. MemBlock covers the reward area when the server record has no
        /// reward entries. SetDataMyRequest fills the four random slots, indexed 0 to 3, with
        /// MemGold, MemMaterialCount, MemActinfPower and MemFightingPower.
        /// </summary>
        struct MyRequest_Left_Right 
        {
            public GameObject MemBlock;                         // 블록용 그림
            public UIButton Btn_Compensation;                   // 보상 받기 버튼
            public GameObject Obj_New;                          // new
            public UIImagesIcon Icon_Compensation;              // 보상 0 = 우정포인트
            public UILabel Text_Compensation;                   // 보상 0 = 우정포인트
            public UIImagesIcon[] Icon_RandomCompensation;      // 보상 중 랜덤계열 4개
            public UILabel[] Text_RandomCompensation;           // 보상 중 랜덤계열 4개
        }
        // 우측
        struct MyRequest_Right_Left
        {
            /// <summary>
            /// Hidden request card widgets. SetHiddenData, HiddenOnChangeBtn and EmptyHiddenRequest
            /// switch them between the waiting text, the countdown timer group and the reward
            /// button with its clear image.
            /// </summary>
            public UILabel Text_Title;                      // 타이틀
            public UILabel Text_TitleLevel;                 // 히든 레벨
            public UITexture Texture_HiddenImg;             // 이미지
            public UIButton Btn_HiddenRequest;              // 히든 요청 보상 버튼
            public UILabel Text_Info_Title;                 // 이정보는 (3/3)
            public UILabel Text_Info_Wait;                  // 대기중 =======  대체되는부분!!
            public UILabel Text_Info_Player1;               // 플레이어 1
            public UILabel Text_Info_Player2;               // 플레이어 2
            public UILabel Text_Info_Player3;               // 플레이어 3
            public GameObject TimerGroup;                   // 타이머 부분
            public UILabel Text_Timer_Title;                // 보상 타이머 존
            public UILabel Text_Timer_Time;                 // 보상 타이머 시간
            public UILabel Text_Timer_Wait;                  // 보상 타이머 대기중 ====== 대체되는부분!!
            public GameObject ClearImg;                     // 히든 리퀘스트 클리어 이미지
        }
        //우측
        struct MyRequest_Right_Right
        {
            /// <summary>
            /// Right-hand scroll of hidden request items taken from the inventory, two items per
            /// row, rebuilt by SubScrollDataConnect.
            /// </summary>
            public UIScrollView2 Scroll_My;       // 스크롤 뷰
            public UIGrid Grid_My;                // 아이템 카드 그리드
        }

        GameObject MemMyRequest;                // 나의 요청 컨테이너
        GameObject[] MemRequestTab;             // Tab
        UILabel MemFriendNewCount;
        UILabel MemCountSync;                   // 합체조건 카운트

        /// <summary>
        /// Outer scroll shared by both friend request lists; SetDataMyRequest hides it, and the
        /// friend request setters show it, empty it and rebuild it.
        /// </summary>
        UIScrollView3 MemScroll_OutSide;        // 친구 리스트

        UILabel[] MemBtnText = new UILabel[3];  // 버튼 텍스트
        UISprite[] MemGradation = new UISprite[3];  // 그라데이션

        MyRequest_Left_Left MemLeft_Left;           // 좌측 Left

        MyRequest_Left_Right MemLeft_Right;        //  좌측 Right

        MyRequest_Right_Left MemRight_Left;        // 우측 Left

        MyRequest_Right_Right MemRight_Right;       // 우측 Right

        /// <summary>
        /// Filled in Init only when the battle GUI is not open, so both entries can stay null.
        /// </summary>
        UISprite[] MemResolution = new UISprite[2];

        UILabel MemNorMalDayLabelCount;             // 요청가능한 노말 수

        UILabel MemHiddenDayLabelCount;            // 요청가능한 히든 수

        UILabel MemNotMyHiddenText;                 // 히든 리퀘스트가 없을때 텍스트

        UILabel MemNotFirendText;                   // 받은 친구 요청이 없을때 텍스트

        GameObject MemEffect;                       // 노말이펙트

        GameObject MemHiddenEffect;                 // 히든이펙트

        GameObject MemTextEffect;                   // 이펙트 텍스트

        GameObject MemScrollBar;                    // 스크롤바

        /// <summary>
        /// Active tab. Open and TapClick set it, and ChildWindowSetting and TabDirectionSetting
        /// read it.
        /// </summary>
        STATE_REQEUST MemState;                     // 현재상태

        public CGUIRequest_PopUp MemPopup;

        CRequest MemNowRequest;

        CRequest MemLevelUpRequest;

        /// <summary>
        /// True while a reward effect plays. Update counts MemNowTime up to MemAniLength plus 0.1
        /// seconds, and CloseDelegate ignores close requests until then.
        /// </summary>
        bool MemEffectFlag = false;

        float MemAniLength = 0f;

        float MemNowTime = 0f;

        /// <summary>
        /// Holds whatever list CRequestManager's MemFriendList returned at the last
        /// FriendListSorting call; the entries rewritten there are written into that list.
        /// </summary>
        List<_stClientFriendRequest> MemFriendList = new List<_stClientFriendRequest>(); //  가진 히든퀘스트 대상 목록

        List<_stClientFriendHiddenRequest> MemHiddenFriendList = new List<_stClientFriendHiddenRequest>();

        HiddenRequestSort MemHiddenSort = new HiddenRequestSort();

        Soundmanager MemSoundManager;               // 사운드 매니저

        GameObject MemSplashBack;                   // 스플래시 백

        /// <summary>
        /// Cleared at the start of SetHiddenData and right after HiddenReward sends its request;
        /// set when the hidden countdown has finished.
        /// </summary>
        public bool MemHiddenSuccessFlag = false;   // 히든 리퀘스트가 성공했는지 체크하기 위한 목적의 플래그

        /// <summary>
        /// Returns without effect until Init has assigned MemSplashBack; Open and HideAnimation
        /// both call it with false.
        /// </summary>
        public void ActiveSplashBack(bool state_)
        {
            if (MemSplashBack == null) return;
            MemSplashBack.SetActive(state_);
        }

        /// <summary>
        /// Always returns true and does no work.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Runs once before Open. It finds the sound manager, registers and initializes the popup
        /// sub window, then resolves every widget by hierarchy path. Each FindChild path must match
        /// the prefab, because a missing node makes the chained GetComponent or gameObject access
        /// throw here.
        /// </summary>
        public override void Init()
        {
            base.Init();
            MemSoundManager = GameObject.Find("SoundManager").GetComponent<Soundmanager>();
            MemPopup = new CGUIRequest_PopUp();
            // The popup is registered as RequestPopupWin, the key that Open, RecieveHiddenRequest
            // and MembersReward later look up in MemGUIList.
            CNGUIMngr.GetInstance.SetUIClass("RequestPopupWin", MemPopup, 1, UIAnchor.Side.Center);

            CNGUIMngr.GetInstance.InitSubGUI("RequestPopupWin");
            MemSplashBack = MemWin.transform.FindChild("Splashback").gameObject;

            // ============= 언어 설정 ==============
            MemWin.transform.FindChild("Request/Tab_Group/MyRequest_Tab/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1996);
            MemWin.transform.FindChild("Request/Tab_Group/Nomar_Request_Tab/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1997);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Left/BG_Left/MyRequest_perform_Info/MyRequest_perform_Text/title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1998);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Left/BG_Left/MyRequest_Upgrade_Info/MyRequest_Upgrade_Text/title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1999);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Left/BG_Right/Normal_Compensation_Info/title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2000);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Left/BG_Right/Random_Compensation_Info/title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2001);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Left/BG_Right/Compensation_Btn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1841);
            MemWin.transform.FindChild("Request/Day_Count_Normal_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2002);
            MemWin.transform.FindChild("Request/Day_Count_Hidden_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2003);
            MemWin.transform.FindChild("Request/MyRequest_perform_Info/title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2004);
            MemWin.transform.FindChild("Request/MyRequest/MyRequest_Right/BG_Right/Right_Title").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2005);
            // The two background sprites are looked up only when the battle GUI is not open;
            // otherwise MemResolution keeps null entries.
            if (CNGUIMngr.GetInstance.MemOpenBattleGUI == false)
            {
                GameObject main_cam_ = GameObject.Find("Camera_3");

                MemResolution[0] = MemWin.transform.FindChild("Request/BackGround/Images2").GetComponent<UISprite>();
                MemResolution[1] = MemWin.transform.FindChild("Request/BackGround/BGTop").GetComponent<UISprite>();
            }
            MemNotMyHiddenText = MemWin.transform.FindChild("NotMyHiddenText").GetComponent<UILabel>();
            MemNotMyHiddenText.text = COtherGameTextXml.GetInstance.GetGameTextData(2131);
            MemNotFirendText = MemWin.transform.FindChild("NotFirendText").GetComponent<UILabel>();
            MemNotFirendText.text = COtherGameTextXml.GetInstance.GetGameTextData(2132);
            // ================= 일일 요청가능 수 ================
            MemNorMalDayLabelCount = MemWin.transform.FindChild("Request/Day_Count_Normal_Text/Day_Count_Text").GetComponent<UILabel>();
            MemHiddenDayLabelCount = MemWin.transform.FindChild("Request/Day_Count_Hidden_Text/Day_Count_Text").GetComponent<UILabel>();
            // ================= 탭 =================
            MemRequestTab = new GameObject[2];
            // MemCountSync is the label SetMultiCount writes; it lives outside the MyRequest
            // container, unlike Text_SyncCount.
            MemCountSync = MemWin.transform.FindChild("Request/MyRequest_perform_Info/MyRequest_perform_Text").GetComponent<UILabel>();

            MemRequestTab[0] = MemWin.transform.FindChild("Request/Tab_Group/MyRequest_Tab").gameObject;
            MemRequestTab[1] = MemWin.transform.FindChild("Request/Tab_Group/Nomar_Request_Tab").gameObject;
            MemFriendNewCount = MemWin.transform.FindChild("Request/Tab_Group/Nomar_Request_Tab/New_Count").GetComponent<UILabel>();
            // Both tabs share TapClick, which tells them apart by GameObject name.
            UIEventListener.Get(MemRequestTab[0].gameObject).onClick = TapClick;
            UIEventListener.Get(MemRequestTab[1].gameObject).onClick = TapClick;
            // =============== Scroll =================
            MemScroll_OutSide = MemWin.transform.FindChild("Request/ScrollGroup/Scroll").GetComponent<UIScrollView3>();
            // ============== MyRequest ===============
            MemMyRequest = MemWin.transform.FindChild("Request/MyRequest").gameObject;
            // ==============  Left Left  ================
            MemLeft_Left.Text_TitleLevel = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Left/Left_Title").GetComponent<UILabel>();
            MemLeft_Left.Text_SyncCount = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Left/MyRequest_perform_Info/MyRequest_perform_Text").GetComponent<UILabel>();
            MemLeft_Left.Texture_MyImg = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Left/MyRequest_Tex").GetComponent<UITexture>();

            MemLeft_Left.Btn_Upgrade = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Left/MyRequest_Upgrade_Btn").GetComponent<UIButton>();
            MemLeft_Left.Btn_Upgrade.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1484);
            UIEventListener.Get(MemLeft_Left.Btn_Upgrade.gameObject).onClick = UpgradeClick;
            MemLeft_Left.Text_UpgradeMoney = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Left/MyRequest_Upgrade_Info/MyRequest_Upgrade_Text").GetComponent<UILabel>();

            // ==============  Left Right  ================
            MemLeft_Right.Icon_RandomCompensation = new UIImagesIcon[4];
            MemLeft_Right.Text_RandomCompensation = new UILabel[4];
            MemLeft_Right.Btn_Compensation = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Compensation_Btn").GetComponent<UIButton>();
            MemLeft_Right.MemBlock = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Block").gameObject;
            MemLeft_Right.Obj_New = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Compensation_Btn/New").gameObject;
            MemLeft_Right.Icon_Compensation = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Normal_Compensation_Info/Normal_1").GetComponent<UIImagesIcon>();
            MemLeft_Right.Text_Compensation = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Normal_Compensation_Info/Normal_1/Normal_2_Text").GetComponent<UILabel>();
            for (int i = 0; i < MemLeft_Right.Icon_RandomCompensation.Length; i++)
            {
                MemLeft_Right.Icon_RandomCompensation[i] = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Random_Compensation_Info/Randm_" + (i + 1)).GetComponent<UIImagesIcon>();
                MemLeft_Right.Text_RandomCompensation[i] = MemMyRequest.transform.FindChild("MyRequest_Left/BG_Right/Random_Compensation_Info/Randm_" + (i + 1) + "/Randm_" + (i + 1) + "_Text").GetComponent<UILabel>();
            }

            // ==============  Right Left  =================
            MemRight_Left.Text_Title = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/Left_Title").GetComponent<UILabel>();
            MemRight_Left.Texture_HiddenImg = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Tex").GetComponent<UITexture>();
            MemRight_Left.ClearImg = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Tex/Clear").gameObject;
            MemRight_Left.ClearImg.transform.FindChild("Clear_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2130);
            MemRight_Left.Btn_HiddenRequest = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Btn").GetComponent<UIButton>();
            MemRight_Left.Btn_HiddenRequest.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1572);
            MemRight_Left.Text_Info_Title = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Info/Title").GetComponent<UILabel>();
            MemRight_Left.Text_Info_Wait = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Info/WaitText").GetComponent<UILabel>();
            MemRight_Left.Text_Info_Wait.text = COtherGameTextXml.GetInstance.GetGameTextData(1411);
            MemRight_Left.Text_Info_Player1 = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Info/Title/text_1").GetComponent<UILabel>();
            MemRight_Left.Text_Info_Player2 = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Info/Title/text_2").GetComponent<UILabel>();
            MemRight_Left.Text_Info_Player3 = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Info/Title/text_3").GetComponent<UILabel>();
            MemRight_Left.TimerGroup = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Timer").gameObject;
            MemRight_Left.Text_Timer_Title = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Timer/Player_Count").GetComponent<UILabel>();
            MemRight_Left.Text_Timer_Time = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Timer/Player_Count/Player_1").GetComponent<UILabel>();
            MemRight_Left.Text_Timer_Wait = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Left/HiddenRequest_Timer/Player_Count/WaitText").GetComponent<UILabel>();
            MemRight_Left.Text_Timer_Wait.text = COtherGameTextXml.GetInstance.GetGameTextData(1411);

            // ==============  Right Right  =================
            MemRight_Right.Scroll_My = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Right/Scroll").GetComponent<UIScrollView2>();
            MemRight_Right.Grid_My = MemMyRequest.transform.FindChild("MyRequest_Right/BG_Right/Scroll/Grid").GetComponent<UIGrid>();
            // 기본 파티클 효과
            UnityEngine.Object particleEffect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-explore01");
            MemEffect = UnityEngine.Object.Instantiate(particleEffect) as GameObject;
            MemEffect.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
            MemEffect.transform.localPosition = new Vector3(0f, 0f, 0f);           
            MemEffect.SetActive(false);

            // 정해진 텍스트 나올 파티클
            UnityEngine.Object particleEffectText = Resources.Load("Effect/00.Prefabs_all/05. UI_New/TextGroup");
            MemTextEffect = UnityEngine.Object.Instantiate(particleEffectText) as GameObject;
            MemTextEffect.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
            MemTextEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
            MemTextEffect.SetActive(false);

            // Text 2140 is spread one character per child: character i goes into the child named
            // i+1, so a three-character string fills children 1, 2 and 3. Missing children, or
            // children without a UILabel, are skipped, and children past the string's length keep
            // their prefab text.
            if (string.IsNullOrEmpty(COtherGameTextXml.GetInstance.GetGameTextData(2140)) == false)
            {
                for (int i = 0; i < COtherGameTextXml.GetInstance.GetGameTextData(2140).Length; i++)
                {
                    Transform tempObj_ = MemTextEffect.transform.FindChild((i + 1).ToString());
                    if (tempObj_ == null)
                        continue;
                    UILabel tempLabel_ = tempObj_.GetComponent<UILabel>();
                    if (tempLabel_ == null)
                        continue;
                    tempLabel_.text = COtherGameTextXml.GetInstance.GetGameTextData(2140)[i].ToString();
                }
            }

            // 히든 파티클 효과
            UnityEngine.Object particleEffect_H = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-explore02");
            MemHiddenEffect = UnityEngine.Object.Instantiate(particleEffect_H) as GameObject;
            MemHiddenEffect.transform.parent = CNGUIMngr.GetInstance.GetUICamera(1).transform;
            MemHiddenEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
            MemHiddenEffect.SetActive(false);            

            // 탭버튼 설정
            MemBtnText[0] = MemWin.transform.FindChild("Request/Tab_Group/MyRequest_Tab/Label").GetComponent<UILabel>();
            MemBtnText[1] = MemWin.transform.FindChild("Request/Tab_Group/Nomar_Request_Tab/Label").GetComponent<UILabel>();
            MemGradation[0] = MemWin.transform.FindChild("Request/Tab_Group/MyRequest_Tab/Gradation").GetComponent<UISprite>();
            MemGradation[1] = MemWin.transform.FindChild("Request/Tab_Group/Nomar_Request_Tab/Gradation").GetComponent<UISprite>();
            MemScrollBar = MemWin.transform.FindChild("Request/ScrollGroup/Scroll Bar").gameObject;
        }

        /// <summary>
        /// Requires Init to have run. The status panel and close delegates are registered first.
        /// MemState is then reset to MyRequest, so every open starts on the my-request tab, and
        /// only after that does ChildWindowSetting fill the panels.
        /// </summary>
        public override void Open()
        {
            base.Open();
            ActiveSplashBack(false);
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1655), CloseDelegate, 50); 
            // Registered under MemWin.name, the same key Close passes to RemoveDualCloseDelegate.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close, (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).Close);
            MemState = STATE_REQEUST.MyRequest;
            ChildWindowSetting();
            // 다운로드 완료 시 튜토리얼 서버로 요청하기

            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.END)
            {
                // Runs only when the tutorial state is END. It sends tutorial state 11 to the
                // server and calls DestroyFinger on the right controller window when that window
                // exists with a live MemWin.
                AsyncSocketSampleApp.FrmClient.GetInstance.TutorialSendState(11);

                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin") == true)
                {
                    if ((CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).MemWin != null)
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).DestroyFinger();
                    }
                }
            }
			// 혹시나 해서 WINDOW OPEN 시 텍스트 정위치 화
            MemFriendNewCount.transform.localPosition = new Vector3(MemFriendNewCount.transform.localPosition.x, 20f, MemFriendNewCount.transform.localPosition.z);
            // 친구 요청 카운트
            AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_REQUEST_COMPLETE_COUNT_REQ();
        }

        /// <summary>
        /// Removes the close delegate pair before base.Close, then closes the status panel that
        /// Open opened.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveDualCloseDelegate(MemWin.name);            
            base.Close();
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();  
        }

        /// <summary>
        /// Maps a request level to a texture number in bands of 1–4, 5–9, 10–14 and 15–19, plus
        /// exactly 20. Levels of 0 or below and above 20 match no band and return 0. For example,
        /// level 7 fails the first test, matches the second and returns 221.
        /// </summary>
        private int SetTexture(int level_)
        {
            if (level_ > 0 && level_ < 5)
            {
                return 220; // 1 ~ 4
            }
            else if (level_ > 4 && level_ < 10)
            {
                return 221; // 5 ~ 9
            }
            else if (level_ > 9 && level_ < 15)
            {
                return 222; // 10 ~ 14
            }
            else if (level_ > 14 && level_ < 20)
            {
                return 223; // 15 ~ 19
            }
            else if (level_ == 20)
            {
                return 224; // 20
            }
            return 0;
        }

        // ================== 나의 요청 ===========================
        public void SetDataMyRequest()
        {
            // Fills the my-request tab. It shows the container, hides the friend scroll and
            // rebuilds the hidden item scroll from the inventory. It then copies the daily and
            // merge counts into CRequestManager and fills the rewards, the level data and the
            // hidden request card from the server record and the level table.
            MemMyRequest.SetActive(true);
            MemScroll_OutSide.gameObject.SetActive(false);
            // 친구 목록 리스트의 정보를 삽입한다.
            SubScrollDataConnect();
            
            // 나의 요청 정보
            _stClientUserRequest tempMyRequestInfo_ = CRequestManager.GetInstance.GetMyRequestInfo();
            // SetDayCount and LevelUpRequest read these manager counts later; ChildWindowSetting
            // calls SetDayCount only after this method has copied them.
            CRequestManager.GetInstance.MemNormalCount = tempMyRequestInfo_.reqcount_;
            CRequestManager.GetInstance.MemHiddenCount = tempMyRequestInfo_.hiddenreqcount_;
            CRequestManager.GetInstance.MemMultiCount = tempMyRequestInfo_.nowcount_;
            // ======================= 멤버 보상=========================
            // 보상받을 친구가 1명도 없을 때는 UI를 잠근다.
            if (tempMyRequestInfo_.user_request_reward.Count == 0)
            {
                // No reward entries: the new badge is hidden and MemBlock covers the area, while
                // the button and its click handler stay as they were.
                MemLeft_Right.Obj_New.SetActive(false);
                MemLeft_Right.MemBlock.SetActive(true);
            }
            else
            {
                // With entries, the badge shows the entry count and the button carries the list as
                // its parameter, which MembersReward casts back. Three entries show 3 and pass all
                // three to the reward popup.
                MemLeft_Right.MemBlock.SetActive(false);
                MemLeft_Right.Btn_Compensation.gameObject.SetActive(true);
                MemLeft_Right.Obj_New.SetActive(true);
                MemLeft_Right.Obj_New.transform.FindChild("Label").GetComponent<UILabel>().text = tempMyRequestInfo_.user_request_reward.Count.ToString();
                UIEventListener.Get(MemLeft_Right.Btn_Compensation.gameObject).parameter = tempMyRequestInfo_.user_request_reward;
                UIEventListener.Get(MemLeft_Right.Btn_Compensation.gameObject).onClick = MembersReward;
            }
            // ======================== 요청 레벨 세팅 ============================
            CRequest tempMyRequestLevelInfo_ = COtherXMLParser.GetInstance.GetRequest(tempMyRequestInfo_.level_);

            // A missing level row skips everything below, including the hidden request card, so
            // those widgets keep their previous contents.
            if (tempMyRequestLevelInfo_ != null)
            {
                // MemMultiMaxCount is the merge target for this level, shown as the right side of
                // SetMultiCount's text.
                CRequestManager.GetInstance.MemMultiMaxCount = tempMyRequestLevelInfo_.MemMultiCount;
                // 이부분이 부모님의 이미지 가져오는 곳 입니다
                MemLeft_Left.Texture_MyImg.sellectTextureNum = SetTexture(tempMyRequestLevelInfo_.MemLevel);
                MemLeft_Left.Text_TitleLevel.text = "LV." + tempMyRequestLevelInfo_.MemLevel;
                MemLeft_Left.Text_SyncCount.text = tempMyRequestLevelInfo_.MemMultiCount.ToString(); // 이유치? 최종 목표치..

                MemLeft_Left.Text_UpgradeMoney.text = tempMyRequestLevelInfo_.MemLevelUpGold.ToString();
                // 원래는 MemFriendship
                MemLeft_Right.Text_Compensation.text = tempMyRequestLevelInfo_.MemFriendship.ToString();

                MemLeft_Right.Text_RandomCompensation[0].text = tempMyRequestLevelInfo_.MemGold.ToString();
                MemLeft_Right.Text_RandomCompensation[1].text = tempMyRequestLevelInfo_.MemMaterialCount.ToString();
                MemLeft_Right.Text_RandomCompensation[2].text = tempMyRequestLevelInfo_.MemActinfPower.ToString();
                MemLeft_Right.Text_RandomCompensation[3].text = tempMyRequestLevelInfo_.MemFightingPower.ToString();

                // Current merge count over this level's target; nowcount_ 4 with MemMultiCount 10
                // shows 4 / 10.
                SetMultiCount(tempMyRequestInfo_.nowcount_, tempMyRequestLevelInfo_.MemMultiCount);
                // 업그레이드시 넣어줄 정보
                UIEventListener.Get(MemLeft_Left.Btn_Upgrade.gameObject).parameter = tempMyRequestLevelInfo_.MemLevel;

                // The level stored on the upgrade button just above is read back by UpgradeClick.
                // Level 20 hides the button, and UpgradeClick also does nothing at 20 or more.
                if (tempMyRequestLevelInfo_.MemLevel == 20)
                {
                    MemLeft_Left.Btn_Upgrade.gameObject.SetActive(false);
                }

                // ================ 히든 리퀘스트 세팅 ===============
                if (tempMyRequestInfo_.hiddencode_ == 0)
                {
                    // A hiddencode_ of 0 is treated as no hidden request and puts the card into
                    // its empty look.
                    EmptyHiddenRequest();
                }
                // 히든리퀘스트 데이터 바인드
                else
                {
                    // The clear image is hidden first; SetHiddenData shows it again only when
                    // three users accepted and the end time has passed.
                    MemRight_Left.ClearImg.SetActive(false);
                    SetHiddenData(tempMyRequestInfo_.hiddencode_, tempMyRequestInfo_.hidden_request_accept_user, tempMyRequestInfo_.hiddenreq_endtime);
                }
            }
        }

        //  숨김 리퀘스트가 실종됐을때 사용하는 계열 함수
        private void EmptyHiddenRequest()
        {
            // Empty look for the hidden card: the timer, count title and reward button are hidden,
            // and the card gets a fixed texture number and the empty-state title. The player name
            // labels and the wait text are left as they were.
            MemRight_Left.TimerGroup.SetActive(false);
            MemRight_Left.Text_Info_Title.gameObject.SetActive(false);
            MemRight_Left.Btn_HiddenRequest.gameObject.SetActive(false);
            MemRight_Left.Texture_HiddenImg.sellectTextureNum = 225;
            MemRight_Left.Text_Title.text = COtherGameTextXml.GetInstance.GetGameTextData(1320);
            MemRight_Left.ClearImg.SetActive(false);
        }

        // 숨김 리퀘스트 세팅
        private void SetHiddenData(int code_, List<_stHiddenRequestAcceptUser> list_, long endtime_)
        {
            // Looks the hidden request up as an item by code_. When the item is missing the method
            // does nothing, so the card keeps what it showed before. Otherwise it shows the item
            // name, image and accept count out of 3, then picks one of three looks: waiting with
            // fewer than 3 users, a running countdown, or finished with a reward button.
            CBaseItem tempHiddenRequest_ = COtherXMLParser.GetInstance.GetItemData(code_);
            if (tempHiddenRequest_ != null)
            {
                // 히든 리퀘스트 성공 체크 플래그
                MemHiddenSuccessFlag = false;
                MemRight_Left.Text_Title.text = tempHiddenRequest_.MemItemName;
                MemRight_Left.Texture_HiddenImg.sellectTextureNum = tempHiddenRequest_.MemUINumber;
                // 카운트
                StringBuilder stringCount_ = new StringBuilder();                
                // The count title is text 1472, then the count, then "/3)"; two accepted users
                // append 2/3).
                stringCount_.Append(COtherGameTextXml.GetInstance.GetGameTextData(1472));
                stringCount_.Append(list_.Count);
                stringCount_.Append("/3)");
                MemRight_Left.Text_Info_Title.text = stringCount_.ToString();
                MemRight_Left.Text_Info_Title.gameObject.SetActive(true);
                MemRight_Left.Text_Info_Wait.gameObject.SetActive(false);
                SetHiddenPlayerName(list_);
                // 만약 아직 3명이 체우지 못했다면..
                if (list_.Count != 3)
                {
                    // Any count other than 3, including counts above 3, takes the waiting look;
                    // the visibility of the timer group itself is not touched on this path.
                    MemRight_Left.Text_Timer_Title.text = "";
                    MemRight_Left.Btn_HiddenRequest.gameObject.SetActive(false);
                    MemRight_Left.Text_Timer_Wait.gameObject.SetActive(true);
                    MemRight_Left.Text_Timer_Wait.text = COtherGameTextXml.GetInstance.GetGameTextData(1411); // ============= 대기중
                    MemRight_Left.Text_Timer_Time.gameObject.SetActive(false);
                }
                else
                {
                    // All three accepted: PointTimer decides between a running countdown and a
                    // finished request.
                    MemRight_Left.Text_Timer_Title.text = COtherGameTextXml.GetInstance.GetGameTextData(1410);
                    MemRight_Left.Btn_HiddenRequest.gameObject.SetActive(false);
                    MemRight_Left.Text_Timer_Wait.gameObject.SetActive(false);
                    MemRight_Left.Text_Timer_Time.gameObject.SetActive(false);

                    // Time left: the CRequestTimer component is added to the time label once and
                    // reused on later calls, and each call passes the new end time.
                    if (PointTimer(endtime_) == false)
                    {
                        MemRight_Left.TimerGroup.SetActive(true);
                        MemRight_Left.Text_Timer_Time.gameObject.SetActive(true);
                        // 타이머를 따로 붙인다.
                        if (null == MemRight_Left.Text_Timer_Time.gameObject.GetComponent<CRequestTimer>())
                        {
                            MemRight_Left.Text_Timer_Time.gameObject.AddComponent<CRequestTimer>();
                            MemRight_Left.Text_Timer_Time.gameObject.GetComponent<CRequestTimer>().SetHiddenData(endtime_);
                        }
                        else
                        {
                            MemRight_Left.Text_Timer_Time.gameObject.GetComponent<CRequestTimer>().SetHiddenData(endtime_);
                        }
                    }
                    else
                    {
                        // Expired: the same end state HiddenOnChangeBtn produces, with
                        // HiddenReward bound to the button.
                        MemHiddenSuccessFlag = true;
                        MemRight_Left.TimerGroup.SetActive(false);
                        MemRight_Left.Btn_HiddenRequest.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1507); // =================== 보상 받기
                        MemRight_Left.Btn_HiddenRequest.gameObject.SetActive(true);
                        MemRight_Left.ClearImg.SetActive(true);
                        UIEventListener.Get(MemRight_Left.Btn_HiddenRequest.gameObject).onClick = HiddenReward;
                    }
                }
            }
        }

        // 타이머 완료됐을시 버튼으로 강제적으로 바꿔줌
        public void HiddenOnChangeBtn()
        {
            // Switches the hidden card to its finished look, the same state as the expired branch
            // of SetHiddenData: success flag set, timer hidden, button relabelled and shown, clear
            // image on, and HiddenReward bound to the click.
            MemHiddenSuccessFlag = true;
            MemRight_Left.TimerGroup.SetActive(false);
            MemRight_Left.Btn_HiddenRequest.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1507); // =================== 보상 받기
            MemRight_Left.Btn_HiddenRequest.gameObject.SetActive(true);
            MemRight_Left.ClearImg.SetActive(true);
            UIEventListener.Get(MemRight_Left.Btn_HiddenRequest.gameObject).onClick = HiddenReward;
        }

        // 히든 리퀘스트를 열어준 유저들의 명부
        private void SetHiddenPlayerName(List<_stHiddenRequestAcceptUser> list_)
        {
            // Shows one label per accepted user in list order, formatted as LV., level, a space
            // and the nickname. Counts above 3 match no case and leave all three labels unchanged.
            switch (list_.Count)
            {
                case 0:
                    MemRight_Left.Text_Info_Player1.gameObject.SetActive(false);
                    MemRight_Left.Text_Info_Player2.gameObject.SetActive(false);
                    MemRight_Left.Text_Info_Player3.gameObject.SetActive(false);
                    break;
                case 1:
                    MemRight_Left.Text_Info_Player1.text = "LV." + list_[0].level_ + " " + list_[0].nickname_;
                    MemRight_Left.Text_Info_Player1.gameObject.SetActive(true);
                    MemRight_Left.Text_Info_Player2.gameObject.SetActive(false);
                    MemRight_Left.Text_Info_Player3.gameObject.SetActive(false);
                    break;
                case 2:
                    MemRight_Left.Text_Info_Player1.text = "LV." + list_[0].level_ + " " + list_[0].nickname_;
                    MemRight_Left.Text_Info_Player2.text = "LV." + list_[1].level_ + " " + list_[1].nickname_;
                    MemRight_Left.Text_Info_Player1.gameObject.SetActive(true);
                    MemRight_Left.Text_Info_Player2.gameObject.SetActive(true);
                    MemRight_Left.Text_Info_Player3.gameObject.SetActive(false);
                    break;
                case 3:
                    MemRight_Left.Text_Info_Player1.text = "LV." + list_[0].level_ + " " + list_[0].nickname_;
                    MemRight_Left.Text_Info_Player2.text = "LV." + list_[1].level_ + " " + list_[1].nickname_;
                    MemRight_Left.Text_Info_Player3.text = "LV." + list_[2].level_ + " " + list_[2].nickname_;
                    MemRight_Left.Text_Info_Player1.gameObject.SetActive(true);
                    MemRight_Left.Text_Info_Player2.gameObject.SetActive(true);
                    MemRight_Left.Text_Info_Player3.gameObject.SetActive(true);
                    break;
            }
        }


        /// <summary>
        /// ===========================팝업 컨트롤================================
        /// ==============눌렀을 때==========
        /// </summary>
        public void LevelUpRequest(CRequest data_)
        {
            // Refreshes the level card to the row in data_ after an upgrade, using the same field
            // mapping as SetDataMyRequest, and opens the success popup. It also moves the level
            // stored on the upgrade button to data_.MemLevel, so the next UpgradeClick starts from
            // the new level.
            MemLeft_Left.Text_TitleLevel.text = "LV." + data_.MemLevel;
            MemLeft_Left.Texture_MyImg.sellectTextureNum = SetTexture(data_.MemLevel);

            MemLeft_Left.Text_SyncCount.text = data_.MemMultiCount.ToString(); // 이유치? 최종 목표치..
            MemLeft_Left.Text_UpgradeMoney.text = data_.MemLevelUpGold.ToString();

            MemLeft_Right.Text_Compensation.text = data_.MemFriendship.ToString();
            MemLeft_Right.Text_RandomCompensation[0].text = data_.MemGold.ToString();
            MemLeft_Right.Text_RandomCompensation[1].text = data_.MemMaterialCount.ToString();
            MemLeft_Right.Text_RandomCompensation[2].text = data_.MemActinfPower.ToString();
            MemLeft_Right.Text_RandomCompensation[3].text = data_.MemFightingPower.ToString();

            UIEventListener.Get(MemLeft_Left.Btn_Upgrade.gameObject).parameter = data_.MemLevel;

            MemPopup.MemHiddenRequestCancelPopUp.OneBtnOpen(COtherGameTextXml.GetInstance.GetGameTextData(1409), COtherGameTextXml.GetInstance.GetGameTextData(1180));  // 업그레이드 성공 ================ ok

            // The current merge count stays as CRequestManager holds it and only the target
            // changes, so 4 merges with a target going from 10 to 12 now show 4 / 12.
            SetMultiCount(CRequestManager.GetInstance.MemMultiCount, data_.MemMultiCount);
            CRequestManager.GetInstance.MemMultiMaxCount = data_.MemMultiCount;

            if (data_.MemLevel == 20)
            {
                MemLeft_Left.Btn_Upgrade.gameObject.SetActive(false);
            }
        }
        // =================================================================

        // 합체수 세팅
        public void SetMultiCount(int mycount_, int maxcount_)
        {
            // Shows the current count as its absolute value and the target as given, so -3 with a
            // target of 10 shows 3 / 10. It writes MemCountSync, not the level card's
            // Text_SyncCount.
            mycount_ = (Math.Abs(mycount_));
            MemCountSync.text = mycount_ + " / " + maxcount_;
        }

        // 데이터 정렬
        public void FriendListSorting()
        {
            // Reorders nothing; it remaps each entry's accept_ code in place. A 1 with an expired
            // time stays 1, a 1 with time left becomes 3, 0 becomes 2, 4 stays 4, and other codes
            // are untouched. Each entry is copied, changed and written back at the same index of
            // the list taken from CRequestManager.
            MemFriendList = CRequestManager.GetInstance.MemFriendList;
            for (int i = 0; i < MemFriendList.Count; i++)
            {
                _stClientFriendRequest dummy_ = MemFriendList[i];
                if (MemFriendList[i].accept_ == 1)
                {
                    if(PointTimer(MemFriendList[i].time_))
                    {
                        dummy_.accept_ = 1;
                        MemFriendList[i] = dummy_;
                    }
                    else if (PointTimer(MemFriendList[i].time_) == false)
                    {
                        dummy_.accept_ = 3;
                        MemFriendList[i] = dummy_;
                    }
                }
                else if (MemFriendList[i].accept_ == 0)
                {
                    dummy_.accept_ = 2;
                    MemFriendList[i] = dummy_;
                }
                else if (MemFriendList[i].accept_ == 4)
                {
                    dummy_.accept_ = 4;
                    MemFriendList[i] = dummy_;
                }
            }
        }

        public void HiddenFriendListSorting()
        {
            // Same accept_ remapping as FriendListSorting, applied to CRequestManager's hidden
            // request list.
            MemHiddenFriendList = CRequestManager.GetInstance.MemHiddenList;

            for (int i = 0; i < MemHiddenFriendList.Count; i++)
            {
                _stClientFriendHiddenRequest dummy_ = MemHiddenFriendList[i];
                if (MemHiddenFriendList[i].accept_ == 1)
                {
                    if (PointTimer(MemHiddenFriendList[i].time_))
                    {
                        dummy_.accept_ = 1;
                        MemHiddenFriendList[i] = dummy_;
                    }
                    else if (PointTimer(MemHiddenFriendList[i].time_) == false)
                    {
                        dummy_.accept_ = 3;
                        MemHiddenFriendList[i] = dummy_;
                    }
                }
                else if (MemHiddenFriendList[i].accept_ == 0)
                {
                    dummy_.accept_ = 2;
                    MemHiddenFriendList[i] = dummy_;
                }
                else if (MemHiddenFriendList[i].accept_ == 4)
                {
                    dummy_.accept_ = 4;
                    MemHiddenFriendList[i] = dummy_;
                }
            }
        }

        /// <summary>
        /// Works in DateTime ticks: the result is time_ minus DateTime.Now plus the player data's
        /// MemCompTick ticks, and it returns true when that is zero or below. With a zero
        /// MemCompTick, a time_ 5 seconds after Now gives 50,000,000 ticks, which is 5 seconds, and
        /// returns false; once Now passes time_ it returns true.
        /// </summary>
        public bool PointTimer(long time_)
        {
            long ticks = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            TimeSpan ts = TimeSpan.FromTicks(ticks);
            if (ts.TotalSeconds <= 0)
            {
                return true; // 시간이 종료되었음.
            }
            return false;   // 시간이 아직 남았음.
        }

        /// <summary>
        /// Shows and empties the outer scroll, then fills it with the sorted normal list when type_
        /// is 1. For any other type_ it uses CRequestManager's hidden list in its stored order, two
        /// entries per row.
        /// </summary>
        public void MemFriendRequestDataSetting(int type_)
        {
            MemScroll_OutSide.gameObject.SetActive(true);
            MemScroll_OutSide.RemoveAll();
            if (type_ == 1)
            {
                MemFriendNormalRequestDataSetting();
            }
            else
            {
                List<_stClientFriendHiddenRequest> datalist = CRequestManager.GetInstance.MemHiddenList;

                // Rows are the entry count halved and rounded up. Five entries give 2.5, which is
                // above 2, so it becomes 3.5 and truncates to 3 rows; four entries give exactly 2
                // rows.
                float count = datalist.Count / 2f;
                if (count > (int)count)
                {
                    count = count + 1;
                }

                MemScroll_OutSide.Init((int)count, (item, index) =>
                {
                    ScrollList.RequestPrefab script = item.Target.GetComponent<ScrollList.RequestPrefab>();
                    // Hidden rows call script.Init before their slots are filled; the normal list
                    // path does not.
                    script.Init();

                    // Slot i of row index takes entry index*2+i, and only a slot equal to Count
                    // hides. That happens for the second slot of the last row when the count is
                    // odd: with 5 entries, row 2 shows entry 4 and then hides.
                    for (int i = 0; i < 2; i++)
                    {
                        if (datalist.Count == ((index * 2) + (i + 0)))
                        {
                            script.Hide();
                        }
                        else
                        {
                            script.SetHiddenData(i, datalist[(index * 2) + (i + 0)]);
                        }
                    }
                });
            }
            MemScroll_OutSide.ResetPosition();
        }
				
		/// <summary>
		/// Builds a new list in eight passes over list_, so entries come out grouped: accept 1 with
		/// expired time, then accept 0, then accept 1 with time left, then accept 4. Each group
		/// puts type 2 before type 1 and keeps input order inside the group. Entries with any other
		/// accept or type value are left out, and list_ is not changed.
		/// </summary>
		private List<_stClientFriendMixRequest> DataSorted(List<_stClientFriendMixRequest> list_)
        {
            List<_stClientFriendMixRequest> templist_ = new List<_stClientFriendMixRequest>();
            foreach (var item in list_)
            {
                if (item.accept == 1)
                {
                    if (PointTimer(item.time) == true && item.type == 2)
                    {
                        templist_.Add(item);
                    }
                }
            }            

            foreach (var item in list_)
            {
                if (item.accept == 1)
                {
                    if (PointTimer(item.time) == true && item.type == 1)
                    {
                        templist_.Add(item);
                    }
                }
            }

            foreach (var item in list_)
            {
                if (item.accept == 0 && item.type == 2)
                {
                    templist_.Add(item);
                }
            }

            foreach (var item in list_)
            {
                if (item.accept == 0 && item.type == 1)
                {
                    templist_.Add(item);
                }
            }

            foreach (var item in list_)
            {
                if (PointTimer(item.time) == false)
                {
                    if (item.accept == 1 && item.type == 2)
                    {
                        templist_.Add(item);
                    }
                }
            }

            foreach (var item in list_)
            {
                if (PointTimer(item.time) == false)
                {
                    if (item.accept == 1 && item.type == 1)
                    {
                        templist_.Add(item);
                    }
                }
            }
            foreach (var item in list_)
            {
                if (item.accept == 4 && item.type == 2)
                {
                    templist_.Add(item);
                }
            }
            foreach (var item in list_)
            {
                if (item.accept == 4 && item.type == 1)
                {
                    templist_.Add(item);
                }
            }


            return templist_;
        }

        // 친구 히든 리쿠에스트 리스트 데이터
        private void SubScrollDataConnect()
        {
            // Collects every inventory entry whose base item is a CEtcItem of type HIDDENREQUEST
            // into two parallel lists, item code and item index, at the same position; the scroll
            // rows below read both lists by that shared position.
            List<uint> RequestItem = new List<uint>();  // 히든 리퀘스트 아이템들
            List<uint> Requestindex = new List<uint>();

            CInventoryData tempData_ = CInventoryManager.GetInstance.MemInven;
            foreach (var item in tempData_.MemInven)
            {
                if (item.Value.MemBaseItem is CEtcItem == false)    // 기타 아이템이 아니라면 state 를 보아 넘긴다.
                    continue;

                if ((item.Value.MemBaseItem as CEtcItem).MemEtcType == CBaseItem.eEtcType.HIDDENREQUEST)
                {
                    RequestItem.Add((uint)item.Value.MemBaseItem.MemItemCode);
                    Requestindex.Add(item.Value.MemItemIndex);
                }
            }

            // The empty-state text depends only on whether any hidden request item was found.
            if (RequestItem.Count == 0)
            {
                MemNotMyHiddenText.gameObject.SetActive(true);
            }
            else
            {
                MemNotMyHiddenText.gameObject.SetActive(false);
            }

            // Rows are the item count halved and rounded up: 3 items give 1, plus 1 for the
            // remainder, so 2 rows.
            int count = RequestItem.Count / 2;
            if ((RequestItem.Count % 2) != 0)
            {
                count++;
            }
            MemRight_Right.Scroll_My.gameObject.SetActive(true);
            MemRight_Right.Scroll_My.RemoveAll();
            MemRight_Right.Scroll_My.Init(count, (item, index) =>
            {
                ScrollList.RequestHiddenPrefab script = item.Target.GetComponent<ScrollList.RequestHiddenPrefab>();

                // Row index takes items index*2 and index*2+1. The second slot is filled only
                // while Count/2 is above index, so with 3 items row 0 gets items 0 and 1, and row
                // 1 gets item 2 with zeros for the second code and index.
                int selectNum_ = index * 2;

                uint iteam_ = RequestItem[selectNum_];
                uint index_ = Requestindex[selectNum_];

                uint iteam2_ = 0;
                uint index2_ = 0;

                if (RequestItem.Count / 2 > index)
                {
                    iteam2_ = RequestItem[selectNum_ + 1];
                    index2_ = Requestindex[selectNum_ + 1];
                }

                // Each row script receives this window along with both codes and both indices.
                script.Init(this, iteam_, iteam2_, index_, index2_);
            });//스크롤 하기 위해서 보내는 정보 넣기

            MemRight_Right.Grid_My.Reposition();
            MemRight_Right.Scroll_My.ResetPosition();
        }

        // 히든 리퀘스트 테이블에서 보상 브로드 캐스트 받는 곳
        public void RecieveHiddenRequest(uint item_, uint index_)
        {
            // Finds the inventory entry whose key equals index_ and takes that entry's
            // MemItemIndex; with no match, realindex_ stays 0. It then looks up the hidden request
            // row for item_ and calls HiddenRequestUpPopUpOpen only if that row exists.
            uint realindex_ = 0;
            CInventoryData tempData_ = CInventoryManager.GetInstance.MemInven;
            foreach (var item in tempData_.MemInven)
            {
                if(item.Key == index_)
                {
                    realindex_ = item.Value.MemItemIndex;
                }
            }
            CHiddenRequest tempData = COtherXMLParser.GetInstance.GetHiddenRequest((int)item_);
            if (tempData != null)
            {
                (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).HiddenRequestUpPopUpOpen(tempData, realindex_);
            }
        }

        /// <summary>
        /// Runs the reward effect timer. While MemEffectFlag is set, MemNowTime grows by the frame
        /// time until it passes the animation length plus 0.1 seconds; then the timer resets and
        /// HideAnimation turns the effects off. A 2-second clip therefore ends on the first frame
        /// after about 2.1 seconds.
        /// </summary>
        public override void Update()
        {
            if (MemEffectFlag == true)
            {
                if (MemNowTime < MemAniLength + 0.1f)
                {
                    MemNowTime += Time.deltaTime;
                }
                else
                {
                    MemNowTime = 0f;
                    MemEffectFlag = false;
                    HideAnimation();
                }
            }
        }
        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Close request from the status panel; it is ignored while MemEffectFlag is set, so a
        /// close pressed during a reward effect does nothing.
        /// </summary>
        private void CloseDelegate(GameObject obj_, object data_)
        {
            if (MemEffectFlag == false)
            {
                Close();
            }
        }

        /// <summary>
        /// data_ is the level that SetDataMyRequest or LevelUpRequest stored on the button, unboxed
        /// as an int. Below 20 it loads the current and next level rows, so level 5 passes rows 5
        /// and 6 to the upgrade popup; at 20 or more it does nothing.
        /// </summary>
        private void UpgradeClick(GameObject obj_, object data_)
        {
            int levelCount_ = (int)data_;

            if (levelCount_ < 20)
            {
                CRequest tempMyRequestLevelInfo = COtherXMLParser.GetInstance.GetRequest((uint)levelCount_);
                CRequest tempMyRequestLevelInfo2 = COtherXMLParser.GetInstance.GetRequest((uint)levelCount_ + 1);
                MemPopup.UpgradePopUpOpen(tempMyRequestLevelInfo, tempMyRequestLevelInfo2);
            }
        }

        private void HiddenReward(GameObject obj, object data_)
        {
            // Checks for free space before claiming. It counts inventory entries, subtracts each
            // equipped item whose index is also in the inventory, and compares the result with
            // Global's Inventory capacity. With 30 entries, 5 of them equipped, 25 count: a
            // capacity of 25 or less shows the full-inventory popup, and 26 or more sends the
            // reward request.
            CInventoryData tempData_ = CInventoryManager.GetInstance.MemInven;
            int invenCount_ = tempData_.MemInven.Count;

            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
            {
                if (tempData_.MemInven.ContainsKey(CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_) == true)
                {
                    invenCount_--;
                }
            }

            if (Global.GetInstance.Inventory <= invenCount_)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(808),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
            }
            else
            {
                // MemHiddenSuccessFlag is cleared right after sending, without waiting for a
                // reply.
                AsyncSocketSampleApp.FrmClient.GetInstance.RequestReward(4, 0);
                MemHiddenSuccessFlag = false;
            }
        }        

        // 보상 받을 수 있는 날 수 세팅
        public void SetDayCount()
        {
            // Shows the manager's counts over fixed totals of 50 and 5. SetDataMyRequest sets
            // those counts, so on the friend tab they keep whatever was last copied.
            MemNorMalDayLabelCount.text = CRequestManager.GetInstance.MemNormalCount + " / 50";

            MemHiddenDayLabelCount.text = CRequestManager.GetInstance.MemHiddenCount + " / 5";
        }

        // 애니메이션 컨트롤......
        public void PlayAnimation()
        {
            // Starts the normal reward effect together with the shared text effect and the sound.
            // MemAniLength comes from the text effect's clip, so Update ends both effects
            // together. Does nothing if the normal effect object is null.
            if (MemEffect != null)
            {
                MemEffectFlag = true;
                MemEffect.SetActive(true);
                MemTextEffect.SetActive(true);
                MemTextEffect.animation.Play("RequestTextAnimation");
                MemAniLength = MemTextEffect.animation.clip.length;

                if (MemSoundManager != null)
                {
                    MemSoundManager.GetComponent<Soundmanager>().OneShotPlay("Ef_0009");  // 보상 받기
                }
            }
        }

        public void PlayHiddenAnimation()
        {
            // Same as PlayAnimation, using the hidden particle object instead of the normal one.
            if (MemHiddenEffect != null)
            {
                MemEffectFlag = true;
                MemHiddenEffect.SetActive(true);
                MemTextEffect.SetActive(true);
                MemTextEffect.animation.Play("RequestTextAnimation");
                MemAniLength = MemTextEffect.animation.clip.length;

                if (MemSoundManager != null)
                {
                    MemSoundManager.GetComponent<Soundmanager>().OneShotPlay("Ef_0009");  // 보상 받기
                }
            }
        }

        public void HideAnimation()
        {
            // Turns off all three effect objects and the splash background and clears the flag,
            // whichever effect was playing.
            MemEffectFlag = false;
            MemEffect.SetActive(false);
            MemHiddenEffect.SetActive(false);
            MemTextEffect.SetActive(false);
            ActiveSplashBack(false);
        }

        // 보상 팝업창 =========================================
        private void MembersReward(GameObject obj_, object parameter_)
        {
            // The parameter is the reward list SetDataMyRequest put on the button, passed to the
            // reward popup unchanged.
            List<_stClientUserRequestReward> listdata = (List<_stClientUserRequestReward>)parameter_;
            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RewardPopUpOpen(listdata);
        }
        private void NotRewardUser(GameObject obj_, object data_)
        {
            // Posts text 1074 as a chat notice instead of opening a popup.
            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1074)); //============ 보상 받을 친구가 없습니다.
        }

        // ============================ 결박 ================================================

        public float EnCodingRGB(int Code_)
        {
            // Converts a 0–255 colour channel to the 0–1 float Color expects; 226 gives about
            // 0.886.
            return Code_ / 255f;
        }

        private void TabDirectionSetting(STATE_REQEUST state_)
        {
            // Styles the active tab: its gradation shows, its toggle is on, and its label gets
            // font size 28 at y 0 in (255,226,165), while the other label gets 26 at y -9 in
            // (111,90,72). The scroll bar shows only on the friend tab, and other states match no
            // case and change nothing.
            switch (state_)
            {
                case STATE_REQEUST.MyRequest:
                    MemScrollBar.SetActive(false);
                    MemGradation[0].gameObject.SetActive(true);
                    MemGradation[1].gameObject.SetActive(false);
                    MemRequestTab[0].GetComponent<UIToggle>().value = true;
                    MemRequestTab[1].GetComponent<UIToggle>().value = false;
                    MemBtnText[0].fontSize = 28;
                    MemBtnText[1].fontSize = 26;
                    MemBtnText[0].transform.localPosition = new Vector3(MemBtnText[0].transform.localPosition.x, 0, MemBtnText[0].transform.localPosition.z);
                    MemBtnText[1].transform.localPosition = new Vector3(MemBtnText[1].transform.localPosition.x, -9, MemBtnText[1].transform.localPosition.z);
                    MemBtnText[0].color = new Color(EnCodingRGB(255), EnCodingRGB(226), EnCodingRGB(165));
                    MemBtnText[1].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
                    break;
                case STATE_REQEUST.FirendRequest:
                    MemScrollBar.SetActive(true);
                    MemGradation[0].gameObject.SetActive(false);
                    MemGradation[1].gameObject.SetActive(true);
                    MemRequestTab[0].GetComponent<UIToggle>().value = false;
                    MemRequestTab[1].GetComponent<UIToggle>().value = true;
                    MemBtnText[0].fontSize = 26;
                    MemBtnText[1].fontSize = 28;
                    MemBtnText[0].transform.localPosition = new Vector3(MemBtnText[0].transform.localPosition.x, -9, MemBtnText[0].transform.localPosition.z);
                    MemBtnText[1].transform.localPosition = new Vector3(MemBtnText[1].transform.localPosition.x, 0, MemBtnText[1].transform.localPosition.z);
                    MemBtnText[0].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
                    MemBtnText[1].color = new Color(EnCodingRGB(255), EnCodingRGB(226), EnCodingRGB(165));
                    break;
            }
        }

        private void TapClick(GameObject obj, object data_)
        {
            // Clicks on the tab that is already active are ignored. A change sets MemState and
            // sends a server update but does not rebuild the panels, so ChildWindowSetting has to
            // run afterwards to show the new tab.
            if (obj.name == "MyRequest_Tab")
            {
                if (MemState != STATE_REQEUST.MyRequest)
                {
                    MemState = STATE_REQEUST.MyRequest;

                    // 나의 요청관련 정보를 업데이트 한다.
                    AsyncSocketSampleApp.FrmClient.GetInstance.RequestInfoUpdate();
					// The new-count badge sits at y 20 on the my-request tab, as Open also sets
					// it, and at y 32 on the friend tab.
					MemFriendNewCount.transform.localPosition = new Vector3(MemFriendNewCount.transform.localPosition.x, 20f, MemFriendNewCount.transform.localPosition.z);
                }
            }
            else if ( obj.name == "Nomar_Request_Tab")
            {
                // 친구요청 윈도우 뜨는 곳
                if (MemState != STATE_REQEUST.FirendRequest)
                {
                    MemState = STATE_REQEUST.FirendRequest;
					// 친구요청 관련 정보를 업데이트 한다.
					MemFriendNewCount.transform.localPosition = new Vector3(MemFriendNewCount.transform.localPosition.x, 32f, MemFriendNewCount.transform.localPosition.z);
					AsyncSocketSampleApp.FrmClient.GetInstance.RequestMixInfoUpdate();
                }
            }
        }

        public void ChildWindowSetting()
        {
            // Rebuilds the window for MemState after closing the small loading indicator: tabs are
            // restyled first, then the matching panel is filled, and the daily counts are
            // refreshed last in both states.
            CNGUIMngr.GetInstance.CloseSmallLoad();

            TabDirectionSetting(MemState);

            switch (MemState)
            {
                case STATE_REQEUST.MyRequest:
                    MemNotFirendText.gameObject.SetActive(false);
                    SetDataMyRequest();
                    break;
                case STATE_REQEUST.FirendRequest:
                    // Only the normal friend list is built on this tab; the hidden list is built
                    // by MemFriendRequestDataSetting with a type other than 1.
                    MemNotMyHiddenText.gameObject.SetActive(false);
                    // 받은 친구 요청 리스트
                    MemFriendNormalRequestDataSetting();
                    // 히든 리퀘스트의 경우 세팅을 하지 않는다
                    break;
            }
            SetDayCount();
        }

        public void MemFriendNormalRequestDataSetting()
        {
            // Hides the my-request container and fills the outer scroll in DataSorted's order, two
            // entries per row.
            CNGUIMngr.GetInstance.CloseSmallLoad();

            MemMyRequest.SetActive(false);

            List<_stClientFriendMixRequest> listdata = DataSorted(CRequestManager.GetInstance.MemRequestList);

            // The empty text is decided by the count of the unsorted manager list, not by
            // listdata.
            if (CRequestManager.GetInstance.MemRequestList.Count == 0)
            {
                MemNotFirendText.gameObject.SetActive(true);
            }
            else
            {
                MemNotFirendText.gameObject.SetActive(false);
            }


            // Same rounding up as the hidden list: 7 entries give 3.5, which becomes 4.5 and
            // truncates to 4 rows.
            float count = listdata.Count / 2f;
            if (count > (int)count)
            {
                count = count + 1;
            }

            MemScroll_OutSide.gameObject.SetActive(true);
            MemScroll_OutSide.RemoveAll();
            MemScroll_OutSide.Init((int)count, (item, index) =>
            {
                ScrollList.RequestPrefab script = item.Target.GetComponent<ScrollList.RequestPrefab>();
                for (int i = 0; i < 2; i++)
                {
                    // Entry index*2+i fills slot i. A slot equal to the count hides, which happens
                    // only for the second slot of the last row when the count is odd.
                    if (listdata.Count == ((index * 2) + (i + 0)))
                    {
                        script.Hide();
                    }
                    else
                    {
                        script.SetData(i, listdata[(index * 2) + (i + 0)]);
                    }
                }
            });
            MemScroll_OutSide.ResetPosition();
        }

		public void SetFrienRequestNewCount(int count_) // 친구 요청 뉴 카운트
        {
            // A positive count shows the badge with the number; zero or a negative count hides it
            // without changing its text.
            if (0 < count_)
            {
                MemFriendNewCount.text = count_.ToString();
                MemFriendNewCount.gameObject.SetActive(true);
            }
            else
            {
                MemFriendNewCount.gameObject.SetActive(false);
            }
        }

        // ============================= Sub ================================
        private enum STATE_REQEUST
        {
            /// <summary>
            /// NONE is MemState's value until Open sets MyRequest; only MyRequest and FirendRequest
            /// are ever assigned or handled in this class.
            /// </summary>
            NONE,
            MyRequest,                          // 나의 요청 팝업
            FirendRequest,                      // 친구 요청 팝업
            HiddenRequest,                      // 히든 리쿠에스트 승인작업
        }
    }
}
