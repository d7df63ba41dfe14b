/*
 * Runs the settings window, which has two tabs: a list of On/Off option rows, and an info page
 * with a login/logout button and link buttons. Init finds each widget by its hierarchy path, fills
 * labels from the game text table, and wires buttons and toggles to handlers. It passes an array
 * index as the event parameter so that one handler can serve many controls. Toggle clicks write
 * straight into CSettingManager, and Open reads those same values back to set each On/Off pair.
 * Close applies quality, calls CreateFile and resets the window to the first tab. Init must run
 * before Open, because Open and every handler use the arrays that Init fills.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// MemWin is inherited rather than declared here, and Init calls base.Init before it first
    /// reads MemWin.
    /// </summary>
    public class CNGUI_Setting : INGUIWin
    {
        private enum eInfoState
        {
            Community,
            Coupon,
            GameGradeInfo,
            Inquiry,
            LogOut,
            Notice,
            PersonalInfo,
            SellectChar,
            serviceInfo,
        }

        /// <summary>
        /// The order of these values is load-bearing, because each one is also an index into
        /// MemSetGameTgl and the click parameter of that toggle. The six On values are 0 to 5, and
        /// the matching Off values are 6 to 11, so each Off value is its On value plus 6: BGMOn is
        /// 0 and BGMOff is 6. The three push pairs follow at 12 to 17 and alternate On, Off.
        /// Inserting or reordering a value would shift every later index and break the arrays and
        /// Open.
        /// </summary>
        private enum eOptionState
        {
            BGMOn,
            CarmeraEffectOn,
            CharOptionOn,
            EffectSoundOn,
            PushMessageOn,
            GraphicOn,

            BGMOff,
            CarmeraEffectOff,
            CharOptionOff,
            EffectSoundOff,
            PushMessageOff,
            GraphicOff,

            PUSH_ACTION_ON,
            PUSH_ACTION_OFF,
            PUSH_BATTLE_ON,
            PUSH_BATTLE_OFF,
            PUSH_ACCESS_ON,
            PUSH_ACCESS_OFF,
        }

        private enum eLogoutState
        {
            NONE,
            RECONNECT,
            LOGIN_REQ,
            LOGINING,
        }

        private UIButton MemCloseBtn = null;   

        /// <summary>
        /// Slot 0 is the login/logout button, 1 the service link, 2 the personal-info button, 3 the
        /// grade button, 4 notice, 5 FAQ and 6 the one-by-one button; InfoBtnEvent switches on this
        /// slot number.
        /// </summary>
        private UIButton[] MemInfoBtns = new UIButton[7];
        private UILabel MemVerText = null;
        /// <summary>
        /// Indexed by eOptionState, so the array length of 18 must match the enum's value count.
        /// Slots 4 and 10 (PushMessageOn/Off) are never assigned by Init and stay null.
        /// </summary>
        private UIToggle[] MemSetGameTgl = new UIToggle[18];
        private UIButton MemCouponPopupOpenBtn = null;
        private UIButton MemLanguagePopupOpenBtn = null;
        /// <summary>
        /// Tab toggles: index 0 is the settings tab and index 1 the info tab. MemTapText and
        /// MemBackGround use the same indices, so entry i of all three arrays belongs to the same
        /// tab.
        /// </summary>
        private UIToggle[] MemGuiToggleGroup = new UIToggle[2];
        private UISprite MemBackImg = null;
        private UILabel[] MemTapText = new UILabel[2];
        private GameObject[] MemBackGround = new GameObject[2];
        private GameObject MemGroup_Info = null;
        private GameObject MemGroup_setGame = null;
        private UIGrid MemGrade_setGame_Grid = null;
        /// <summary>
        /// The label on the login/logout button; Open sets its text from the current Social
        /// authentication state.
        /// </summary>
        private UILabel MemLogOutSeverName;
        /// <summary>
        /// Alternates on each authenticated press of the logout button: true means the next press
        /// opens the confirm popup, and false means it closes the popup.
        /// </summary>
        private bool MemESCPopup = true;

        public CNGUI_Setting()
        {

        }

        /// <summary>
        /// Returns true unconditionally and does no work before loading.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }
        
        public override void Init()
        {
            base.Init();

            MemBackImg = MemWin.transform.FindChild("GUI_Setting/BackBg").GetComponent<UISprite>();

            GameObject tempGun = GameObject.Find("Camera_1"); 

            // Numbers passed to GetGameTextData are keys into the text table, so the visible text
            // follows the loaded language rather than being fixed here.
            MemWin.transform.FindChild("GUI_Setting/CheatkeyBtn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2008);

            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Toggle/GUI_Setting_setGame/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2009);
            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Toggle/GUI_Setting_InfoGame/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2010);

            MemWin.transform.FindChild("GUI_Setting/Title/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2011);

            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/LanguageBtn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(88);
            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/CouponBtn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2012);
            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_InfoGame/Info_verLabel").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2013);
            // This one label gets fixed English text instead of a text-table lookup, so it does
            // not change with the language.
            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_InfoGame/InfoGame_BtnGroup/ServiceBtn/Label").GetComponent<UILabel>().text = "fan page";
            MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_InfoGame/InfoGame_BtnGroup/PersonInfoBtn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2014);

            // The back image is only switched on when the battle GUI is open; otherwise it keeps
            // whatever state the window's prefab gave it.
            if (CNGUIMngr.GetInstance.MemOpenBattleGUI)
            {
                    MemBackImg.enabled = true;
            }

            MemCloseBtn = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Close").GetComponent<UIButton>();
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = CloseBtnEvent;

            MemGroup_Info = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_InfoGame").gameObject;

            MemGroup_setGame = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_setGame").gameObject;
            // The grid must be fetched here because ShowTabGradation and CloseBtnEvent call
            // Reposition on it each time the settings tab is shown.
            MemGrade_setGame_Grid = MemGroup_setGame.transform.FindChild("Grid").GetComponent<UIGrid>();

            // Each option row has a caption in Label1 and On/Off captions in Label2 and Label3.
            // The quality row uses its own keys (1960, 1961), and every other row reuses 1962 and
            // 1963.
            MemGroup_setGame.transform.FindChild("Grid/setGame_quality_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1955);
            MemGroup_setGame.transform.FindChild("Grid/setGame_quality_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1960);
            MemGroup_setGame.transform.FindChild("Grid/setGame_quality_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1961);

            MemGroup_setGame.transform.FindChild("Grid/setGame_charSize_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1956);
            MemGroup_setGame.transform.FindChild("Grid/setGame_charSize_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_charSize_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_BGM_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1957);
            MemGroup_setGame.transform.FindChild("Grid/setGame_BGM_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_BGM_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_EFM_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1958);
            MemGroup_setGame.transform.FindChild("Grid/setGame_EFM_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_EFM_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_Camera_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1959);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Camera_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Camera_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_ActionKey_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(555);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_ActionKey_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_ActionKey_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_BattleKey_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(556);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_BattleKey_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_BattleKey_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_Access_Bar/Label1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(557);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_Access_Bar/Label2").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1962);
            MemGroup_setGame.transform.FindChild("Grid/setGame_Push_Access_Bar/Label3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1963);

            // Each toggle goes into the slot equal to its eOptionState value, so the click
            // parameter set later maps straight back to the enum. For example, bgmOff lands in
            // slot 6, which is BGMOff. The quality row is the Graphic pair and the charSize row is
            // the CharOption pair.
            MemSetGameTgl[0] = MemGroup_setGame.transform.FindChild("Grid/setGame_BGM_Bar/bgmOn").GetComponent<UIToggle>();
            MemSetGameTgl[1] = MemGroup_setGame.transform.FindChild("Grid/setGame_Camera_Bar/CameraOn").GetComponent<UIToggle>();
            MemSetGameTgl[2] = MemGroup_setGame.transform.FindChild("Grid/setGame_charSize_Bar/charSizeOn").GetComponent<UIToggle>();
            MemSetGameTgl[3] = MemGroup_setGame.transform.FindChild("Grid/setGame_EFM_Bar/efmOn").GetComponent<UIToggle>();
            MemSetGameTgl[5] = MemGroup_setGame.transform.FindChild("Grid/setGame_quality_Bar/qualityOn").GetComponent<UIToggle>();

            MemSetGameTgl[6] = MemGroup_setGame.transform.FindChild("Grid/setGame_BGM_Bar/bgmOff").GetComponent<UIToggle>();
            MemSetGameTgl[7] = MemGroup_setGame.transform.FindChild("Grid/setGame_Camera_Bar/CameraOff").GetComponent<UIToggle>();
            MemSetGameTgl[8] = MemGroup_setGame.transform.FindChild("Grid/setGame_charSize_Bar/charSizeOff").GetComponent<UIToggle>();
            MemSetGameTgl[9] = MemGroup_setGame.transform.FindChild("Grid/setGame_EFM_Bar/efmOff").GetComponent<UIToggle>();
            MemSetGameTgl[11] = MemGroup_setGame.transform.FindChild("Grid/setGame_quality_Bar/qualityOff").GetComponent<UIToggle>();

            MemSetGameTgl[12] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_ActionKey_Bar/On").GetComponent<UIToggle>();
            MemSetGameTgl[13] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_ActionKey_Bar/Off").GetComponent<UIToggle>();

            MemSetGameTgl[14] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_BattleKey_Bar/On").GetComponent<UIToggle>();
            MemSetGameTgl[15] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_BattleKey_Bar/Off").GetComponent<UIToggle>();

            MemSetGameTgl[16] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_Access_Bar/On").GetComponent<UIToggle>();
            MemSetGameTgl[17] = MemGroup_setGame.transform.FindChild("Grid/setGame_Push_Access_Bar/Off").GetComponent<UIToggle>();

            MemVerText = MemGroup_Info.transform.FindChild("Info_verLabel/Info_verLabel_txt").GetComponent<UILabel>();

            // The version label is set to a fixed string, not read from the text table or the
            // build.
            MemVerText.text = "V1.0.2";

            MemInfoBtns[0] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/LogOutBtn").GetComponent<UIButton>();
            MemInfoBtns[1] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/ServiceBtn").GetComponent<UIButton>();
            MemInfoBtns[2] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/PersonInfoBtn").GetComponent<UIButton>();
            // Buttons 2 to 6 start hidden. Open can show button 2 again for the KO language, and
            // nothing shown here shows 3 to 6 again.
            MemInfoBtns[2].gameObject.SetActive(false);
            MemInfoBtns[3] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/GameGradeBtn").GetComponent<UIButton>();
            MemInfoBtns[3].gameObject.SetActive(false);
            MemInfoBtns[4] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/NoticeBtn").GetComponent<UIButton>();
            MemInfoBtns[4].gameObject.SetActive(false);
            MemInfoBtns[5] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/FAQBtn").GetComponent<UIButton>();
            MemInfoBtns[5].gameObject.SetActive(false);
            MemInfoBtns[6] = MemGroup_Info.transform.FindChild("InfoGame_BtnGroup/OneByOneBtn").GetComponent<UIButton>();
            MemInfoBtns[6].gameObject.SetActive(false);

            // Each info button gets its own array slot as the click parameter, and InfoBtnEvent
            // unboxes it as an int to pick its case.
            for (int i = 0; i < MemInfoBtns.Length; ++i )
            {
                UIEventListener.Get(MemInfoBtns[i].gameObject).onClick = InfoBtnEvent;
                UIEventListener.Get(MemInfoBtns[i].gameObject).parameter = i;
            }
            // Fetched after the loop because it reads a child of button 0, which must already be
            // assigned.
            MemLogOutSeverName = MemInfoBtns[0].transform.FindChild("Label").GetComponent<UILabel>();

            MemCouponPopupOpenBtn = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/CouponBtn").GetComponent<UIButton>();
            MemLanguagePopupOpenBtn = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/LanguageBtn").GetComponent<UIButton>();
            UIEventListener.Get(MemCouponPopupOpenBtn.gameObject).onClick = ConPonPopUpOpen;
            UIEventListener.Get(MemLanguagePopupOpenBtn.gameObject).onClick = LanguagePopUpOpen;
            
            // Slots 4 and 10 are skipped because Init never fills them, and reading gameObject
            // from those null slots would throw.
            for (int i = 0; i < MemSetGameTgl.Length; ++i)
            {
                if (i == (int)eOptionState.PushMessageOn || i == (int)eOptionState.PushMessageOff)
                    continue;
                // The parameter is the loop index, which equals the eOptionState value for that
                // slot, so OptionDelegate can cast it straight back to the enum.
                UIEventListener.Get(MemSetGameTgl[i].gameObject).onClick = OptionDelegate;
                UIEventListener.Get(MemSetGameTgl[i].gameObject).parameter = i;
            }
            
            //토글
            MemGuiToggleGroup[0] = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Toggle/GUI_Setting_setGame").GetComponent<UIToggle>();
            MemTapText[0] = MemGuiToggleGroup[0].transform.FindChild("Label").GetComponent<UILabel>();
            MemBackGround[0] = MemGuiToggleGroup[0].transform.FindChild("Gradation").gameObject;
            // The parameter 0 or 1 reaches ShowTabGradation through GuiToggleGroupEvent, so it
            // must match the array index used for this tab's label and gradation.
            UIEventListener.Get(MemGuiToggleGroup[0].gameObject).onClick = GuiToggleGroupEvent;
            UIEventListener.Get(MemGuiToggleGroup[0].gameObject).parameter = 0;
            MemGuiToggleGroup[1] = MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Toggle/GUI_Setting_InfoGame").GetComponent<UIToggle>();
            MemTapText[1] = MemGuiToggleGroup[1].transform.FindChild("Label").GetComponent<UILabel>();
            MemBackGround[1] = MemGuiToggleGroup[1].transform.FindChild("Gradation").gameObject;
            UIEventListener.Get(MemGuiToggleGroup[1].gameObject).onClick = GuiToggleGroupEvent;
            UIEventListener.Get(MemGuiToggleGroup[1].gameObject).parameter = 1;

            UIButton cheatKeyBtn = MemWin.transform.FindChild("GUI_Setting/CheatkeyBtn").GetComponent<UIButton>();
            UIEventListener.Get(cheatKeyBtn.gameObject).onClick = CheatkeyEvent;

            // The window starts on the settings tab. Both toggle values and the tab styling are
            // set together so that they agree.
            MemGuiToggleGroup[0].value = true;
            MemGuiToggleGroup[1].value = false;
            ShowTabGradation(0);
        }

        /// <summary>
        /// Maps a 0–255 colour channel into Unity's 0–1 float range by dividing by 255. For
        /// example, 0xff (255) gives 1.0 and 0x6f (111) gives about 0.435.
        /// </summary>
        public float EnCodingRGB(int Code_)
        {
            return (Code_ / 255.0f);
        }

        /// <summary>
        /// Shows one tab's content group and styles both tab headers. Index 0 shows the option list
        /// and the coupon and language buttons. Index 1 shows the info group and hides those two
        /// buttons. Any other index skips the switch, and the loop then styles both tabs as
        /// unselected.
        /// </summary>
        private void ShowTabGradation(int indx_)
        {
            switch (indx_)
            {
                case 0:
                    MemGroup_setGame.SetActive(true);

                    // The scroll view is set back to its top and the grid re-laid out each time
                    // the tab appears, so the list does not open at an old scroll offset or with
                    // stale row positions.
                    MemGroup_setGame.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                    MemGroup_setGame.GetComponent<UIScrollView>().ResetPosition();
                    MemGrade_setGame_Grid.Reposition();
                    MemCouponPopupOpenBtn.gameObject.SetActive(true);
                    MemLanguagePopupOpenBtn.gameObject.SetActive(true);

                    MemGroup_Info.SetActive(false);
                    

                    break;
                    
                case 1:
                    MemGroup_Info.SetActive(true);

                    MemGroup_setGame.SetActive(false);                   


                    MemCouponPopupOpenBtn.gameObject.SetActive(false);
                    MemLanguagePopupOpenBtn.gameObject.SetActive(false);

                    break;
            }

            // Loops over exactly two tabs, matching the length of MemBackGround and MemTapText.
            for (int iCnt = 0; iCnt < 2; ++iCnt)
            {
                if (indx_ == iCnt)
                {
                    MemBackGround[iCnt].SetActive(true);
                    // The selected tab gets its gradation, size 28, a light colour and its label
                    // raised to y = 0. The colour channels go through EnCodingRGB, so 0xff, 0xe2
                    // and 0xa5 become about 1.0, 0.886 and 0.647.
                    MemTapText[iCnt].fontSize = 28;
                    MemTapText[iCnt].color = new Color(EnCodingRGB(0xff), EnCodingRGB(0xe2), EnCodingRGB(0xa5));
                    var _Pos = MemTapText[iCnt].transform.localPosition;
                    MemTapText[iCnt].transform.localPosition = new Vector3(_Pos.x, 0, _Pos.z);
                }
                else
                {
                    MemBackGround[iCnt].SetActive(false);
                    // An unselected tab loses its gradation, shrinks to size 26, takes a darker
                    // colour and drops its label to y = -5. Only y changes; x and z keep their
                    // current values.
                    MemTapText[iCnt].fontSize = 26;
                    MemTapText[iCnt].color = new Color(EnCodingRGB(0x6f), EnCodingRGB(0x5a), EnCodingRGB(0x48));
                    var _Pos = MemTapText[iCnt].transform.localPosition;
                    MemTapText[iCnt].transform.localPosition = new Vector3(_Pos.x, -5.0f, _Pos.z);
                }

            }
        }

        /// <summary>
        /// While the battle GUI is open, the coupon window is not opened. Instead an OK-only popup
        /// appears, and its button runs CancleLogout, which only closes the popup.
        /// </summary>
        private void ConPonPopUpOpen(GameObject ptr_, System.Object obj_)
        {
            if (CNGUIMngr.GetInstance.MemOpenBattleGUI)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(982), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null, CancleLogout);
            }
            else
            {
                CNGUIMngr.GetInstance.OpenGUI("CouPonPopupWin");
            }
        }

        /// <summary>
        /// Opens the language window by name, with no battle check, unlike the coupon button.
        /// </summary>
        private void LanguagePopUpOpen(GameObject ptr_, System.Object obj_)
        {
            CNGUIMngr.GetInstance.OpenGUI("LanguagePopupWin");
        }

        /// <summary>
        /// Closes this window first, so its close delegate is removed and settings are saved before
        /// the cheat window opens.
        /// </summary>
        private void CheatkeyEvent(GameObject obj, object data_)
        {
                       
            Close();
            CNGUIMngr.GetInstance.OpenGUI("CCheatKeyWin");

        }

        /// <summary>
        /// Dispatches on the slot number that Init stored as the click parameter. Cases 0 to 2 have
        /// behaviour, cases 3 and 4 do nothing, and slots 5 and 6 have no case, so they also do
        /// nothing.
        /// </summary>
        private void InfoBtnEvent(GameObject obj, object data_)
        {
            int iPlayerIndex = (int)data_;

            string TempURL = string.Empty;
            switch (iPlayerIndex)
            {
                //로그아웃
                case 0:

                    // In battle, login and logout are refused with an OK-only popup, and the
                    // method returns before any Social check.
                    if (CNGUIMngr.GetInstance.MemOpenBattleGUI)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(953), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null, CancleLogout);
                        return;
                    }
                    {
                        // When no user is signed in, the same button acts as login: it starts the
                        // Google Play Games login and closes this window by name.
                        if (!Social.localUser.authenticated)
                        {
                            GPGSMng.INSTANCE.LoginGPGS();
                            CNGUIMngr.GetInstance.CloseGUI("GUI_SettingWin");
                        }
                        else
                        {
                            // A first press opens a two-button popup that runs MoveLogout or
                            // CancleLogout, and a second press closes the popup. Only this branch
                            // changes the flag, so a popup dismissed through CancleLogout leaves
                            // it false, and the next press takes the close branch.
                            if (MemESCPopup)
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1601), COtherGameTextXml.GetInstance.GetGameTextData(1227), COtherGameTextXml.GetInstance.GetGameTextData(1630), COtherGameTextXml.GetInstance.GetGameTextData(1717), ePopUpWhere.NONE, null, MoveLogout, CancleLogout);
                                MemESCPopup = false;
                            }
                            else
                            {
                                CPopupManager.GetInstance.PopupClose();
                                MemESCPopup = true;
                            }
                        }

                    }
                    break;

                //fan page
                case 1:
                    
                    // Opens a fixed external page in the system browser, with no battle or login
                    // check.
                    Application.OpenURL("https://www.facebook.com/examplegamestudio");
                    
                    break;
                //게임소개 - 약관
                case 2:

                    // The agreement window is registered with CNGUIMngr the first time, using a
                    // CNGUICloseBtnTypeWin, and then opened. Later presses find the key already in
                    // MemGUIList and only open it.
                    if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey("GUI_GameAgreementUseWin"))
                    {
                        CNGUIMngr.GetInstance.SetUIClass("GUI_GameAgreementUseWin", new CNGUICloseBtnTypeWin(), 0, UIAnchor.Side.Center);
                        CNGUIMngr.GetInstance.OpenGUI("GUI_GameAgreementUseWin");                        
                    }
                    else
                    {
                        CNGUIMngr.GetInstance.OpenGUI("GUI_GameAgreementUseWin");
                    }

                    break;
                // 등급분류
                case 3:
                    break;
                // 공지사항
                case 4:
                    break;
            }
        }
        /// <summary>
        /// Runs when logout is confirmed: it starts a fade, asks the current frame to release its
        /// logged-in state, and then signs out of Google Play Games.
        /// </summary>
        private void MoveLogout(GameObject obj, object date_)
        {
            CFadeInOutManager.GetInstance.FadeIn();
            CFrameManager.GetInstance.CurrentFrame.LogOutRelease(); 
            GPGSMng.INSTANCE.LogoutGPGS();
        }
        /// <summary>
        /// Used as the callback for the battle refusals and for the logout cancel button. It only
        /// closes the popup and does not touch MemESCPopup.
        /// </summary>
        private void CancleLogout(GameObject obj, object date_)
        {
            CPopupManager.GetInstance.PopupClose();
        }

        /// <summary>
        /// Receives the tab index (0 or 1) set as the parameter in Init and passes it on to
        /// ShowTabGradation unchanged.
        /// </summary>
        public void GuiToggleGroupEvent(GameObject obj_, System.Object data_)
        {
            int indx = (int)data_;
            ShowTabGradation(indx);
        }

        //
        //UI출력 버튼 화면 설정창 관련
        //
        public void CloseBtnEvent(GameObject obj_, System.Object data_)
        {
            MemGroup_setGame.SetActive(true);
            MemCouponPopupOpenBtn.gameObject.SetActive(true);
            MemLanguagePopupOpenBtn.gameObject.SetActive(true);


            MemGroup_setGame.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
            MemGroup_setGame.GetComponent<UIScrollView>().ResetPosition();
            MemGrade_setGame_Grid.Reposition();
            MemGroup_Info.SetActive(false);
         
            Close();
        }

        /// <summary>
        /// The parameter is a MemSetGameTgl slot, so casting it gives the option whose toggle was
        /// clicked. Each case writes one CSettingManager flag, and nothing is saved or applied
        /// until Close.
        /// </summary>
        public void OptionDelegate(GameObject obj_, System.Object data_)
        {
            eOptionState enOption = (eOptionState)((int)data_);
            switch (enOption)
            {
                case eOptionState.BGMOn:
                    CSettingManager.GetInstance.MemBgmState = true;
                    break;
                case eOptionState.CarmeraEffectOn:
                    CSettingManager.GetInstance.MemCarmeraEfcState = true;
                    break;
                case eOptionState.CharOptionOn:
                    // Turning CharOption on lowers the town model cap to 40, and turning it off
                    // raises it to 60. The cap is applied immediately, while the MemGhost flag
                    // waits for Close like the other flags.
                    AllObjectManager.GetInstance.SetTownModelMaxCount(40);
                    CSettingManager.GetInstance.MemGhost = true;
                    break;
                case eOptionState.EffectSoundOn:
                    CSettingManager.GetInstance.MemEfcSoundState = true;
                    break;
                case eOptionState.GraphicOn:
                    CSettingManager.GetInstance.MemQuality = true;
                    break;
                // The push-message pair has no toggles wired, so these cases are never reached
                // from the UI and change nothing.
                case eOptionState.PushMessageOn:
                    break;
                case eOptionState.GraphicOff:
                    CSettingManager.GetInstance.MemQuality = false;
                    break;
                case eOptionState.CharOptionOff:
                    AllObjectManager.GetInstance.SetTownModelMaxCount(60);
                    CSettingManager.GetInstance.MemGhost = false;
                    break;
                case eOptionState.BGMOff:
                    CSettingManager.GetInstance.MemBgmState = false;
                    break;
                case eOptionState.EffectSoundOff:
                    CSettingManager.GetInstance.MemEfcSoundState = false;
                    break;
                case eOptionState.CarmeraEffectOff:
                    CSettingManager.GetInstance.MemCarmeraEfcState = false;
                    break;
                case eOptionState.PushMessageOff:
                    break;
                
                //Push Set
                //On
                case eOptionState.PUSH_ACTION_ON:
                    CSettingManager.GetInstance.MemPushActionKeyState = true;
                    break;
                case eOptionState.PUSH_BATTLE_ON:
                    CSettingManager.GetInstance.MemPushBattleKeyState = true;
                    break;
                case eOptionState.PUSH_ACCESS_ON:
                    CSettingManager.GetInstance.MemPushAccessState = true;
                    break;
                //Off
                case eOptionState.PUSH_ACTION_OFF:
                    CSettingManager.GetInstance.MemPushActionKeyState = false;
                    break;
                case eOptionState.PUSH_BATTLE_OFF:
                    CSettingManager.GetInstance.MemPushBattleKeyState = false;
                    break;
                case eOptionState.PUSH_ACCESS_OFF:
                    CSettingManager.GetInstance.MemPushAccessState = false;
                    break;
                default:
                    break;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Registers Close with CNGUIMngr under the window's name, opens the base window, and shows
        /// the settings tab. It then sets every wired On/Off toggle pair from CSettingManager so
        /// the window reflects the stored settings.
        /// </summary>
        public override void Open()
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name,Close);
            base.Open();
            ShowTabGradation(0);
            
            // Each pair is set as opposites, On true and Off false or the reverse, so exactly one
            // button of the pair appears selected. The push-message pair is not synced because its
            // slots are empty.
            if (CSettingManager.GetInstance.MemBgmState == true)
            {
                //Bgm
                MemSetGameTgl[(int)eOptionState.BGMOn].value = true;
                MemSetGameTgl[(int)eOptionState.BGMOff].value = false;
                
            }
            else
            {
                //Bgm
               MemSetGameTgl[(int)eOptionState.BGMOn].value = false;
               MemSetGameTgl[(int)eOptionState.BGMOff].value = true;
               
            }

            if (CSettingManager.GetInstance.MemEfcSoundState == true)
            {
                //Sound
                MemSetGameTgl[(int)eOptionState.EffectSoundOn].value = true;
                MemSetGameTgl[(int)eOptionState.EffectSoundOff].value = false;
            }
            else
            {
                //Sound
                MemSetGameTgl[(int)eOptionState.EffectSoundOn].value = false;
                MemSetGameTgl[(int)eOptionState.EffectSoundOff].value = true;
            }

            if (CSettingManager.GetInstance.MemCarmeraEfcState == true)
            {
                //Carmera
                MemSetGameTgl[(int)eOptionState.CarmeraEffectOff].value = false;
                MemSetGameTgl[(int)eOptionState.CarmeraEffectOn].value = true;
            }
            else
            {
                //Carmera
                MemSetGameTgl[(int)eOptionState.CarmeraEffectOff].value = true;
                MemSetGameTgl[(int)eOptionState.CarmeraEffectOn].value = false;
            }

            if (CSettingManager.GetInstance.MemGhost == true)
            {
                //Ghost
                MemSetGameTgl[(int)eOptionState.CharOptionOff].value = false;
                MemSetGameTgl[(int)eOptionState.CharOptionOn].value = true;
            }
            else
            {
                //Ghost
                MemSetGameTgl[(int)eOptionState.CharOptionOff].value = true;
                MemSetGameTgl[(int)eOptionState.CharOptionOn].value = false;
            }
            
            if (CSettingManager.GetInstance.MemQuality == true)
            {
                //HQ
                MemSetGameTgl[(int)eOptionState.GraphicOff].value = false;
                MemSetGameTgl[(int)eOptionState.GraphicOn].value = true;
            }
            else
            {
                //HQ
                MemSetGameTgl[(int)eOptionState.GraphicOff].value = true;
                MemSetGameTgl[(int)eOptionState.GraphicOn].value = false;
            }

            //Push Set
            if (CSettingManager.GetInstance.MemPushActionKeyState)
            {
                //Action
                MemSetGameTgl[(int)eOptionState.PUSH_ACTION_OFF].value = false;
                MemSetGameTgl[(int)eOptionState.PUSH_ACTION_ON].value = true;
            }
            else
            {
                //Action
                MemSetGameTgl[(int)eOptionState.PUSH_ACTION_OFF].value = true;
                MemSetGameTgl[(int)eOptionState.PUSH_ACTION_ON].value = false;
            }

            if (CSettingManager.GetInstance.MemPushBattleKeyState)
            {
                //Battle
                MemSetGameTgl[(int)eOptionState.PUSH_BATTLE_OFF].value = false;
                MemSetGameTgl[(int)eOptionState.PUSH_BATTLE_ON].value = true;
            }
            else
            {
                //Battle
                MemSetGameTgl[(int)eOptionState.PUSH_BATTLE_OFF].value = true;
                MemSetGameTgl[(int)eOptionState.PUSH_BATTLE_ON].value = false;

            }

            if (CSettingManager.GetInstance.MemPushAccessState)
            {
                //Access
                MemSetGameTgl[(int)eOptionState.PUSH_ACCESS_OFF].value = false;
                MemSetGameTgl[(int)eOptionState.PUSH_ACCESS_ON].value = true;
            }
            else
            {
                //Access
                MemSetGameTgl[(int)eOptionState.PUSH_ACCESS_OFF].value = true;
                MemSetGameTgl[(int)eOptionState.PUSH_ACCESS_ON].value = false;
            }

            // The personal-info button is shown only when the current language code is exactly
            // "KO"; any other code hides it.
            if (MemInfoBtns[2] != null)
            {
                if (COtherGameTextXml.GetInstance.MemCurrentLanguage == "KO")
                {
                    MemInfoBtns[2].gameObject.SetActive(true);
                }
                else
                {
                    MemInfoBtns[2].gameObject.SetActive(false);
                }
            }

            // The same button serves as login or logout, so its label follows whether a Social
            // user is signed in when the window opens.
            if (Social.localUser.authenticated)
            {
                MemLogOutSeverName.text = "Logout";
            }
            else
            {
                MemLogOutSeverName.text = "Login";
            }
        }

        /// <summary>
        /// Removes the close delegate that Open registered, so CNGUIMngr stops calling Close for
        /// this window once it is shut.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            // QualityUpdate runs on close, so a changed Graphic toggle takes effect only when the
            // window closes, not on click.
            CSettingManager.GetInstance.QualityUpdate();
            // The tab toggles and tab styling are reset here, so the next Open starts on the
            // settings tab even if the window was closed from the info tab.
            MemGuiToggleGroup[0].value = true;
            MemGuiToggleGroup[1].value = false;
            ShowTabGradation(0);
            // CreateFile is called after all toggle-driven flags have been written, so it sees the
            // final values chosen in this window.
            CSettingManager.GetInstance.CreateFile();
            base.Close();
        }

        /// <summary>
        /// No per-frame work is done; all behaviour is driven by the click handlers and by Open and
        /// Close.
        /// </summary>
        public override void Update()
        {

        }
    }
}
