/*
 * Drives the login screen. Initialize builds the login UI, applies saved settings and queues a
 * fade-in. Update waits for a one-time server-notice check, then closes the login scroll once both
 * login flags are set. NetRecivePacket handles the server replies in turn: the game connection,
 * the account login, the character list and the world entry. It writes into shared singletons
 * (player data, object manager, reconnect info, global inventories) and queues
 * fade-then-frame-change actions. Release resets the messenger state and clears objects according
 * to which frame follows.
 */
using ServerNet.Protocol.Tcp;
using UnityEngine;
using AsyncSocketSampleApp;
using ObleBex;
using System;

public class CFrameLogin : CFrameBase
{
    /// <summary>
    /// States stored in CMessengerManager.MemState: CONNECT_LOGIN is set on the game-connect ack,
    /// CONNECT_LOGIN_WAIT on the login ack and CONNECT_READY on Release; the balance states are not
    /// assigned in this class.
    /// </summary>
    public enum eFrmLoginState
    {
        CONNECT_READY,
        CONNECT_BALANCE,
        CONNECT_BALANCE_WAIT,
        CONNECT_LOGIN,
        CONNECT_LOGIN_WAIT
    }

    /// <summary>
    /// Result of the one-time notice check in UpdataPingCheck; START means not yet checked, and
    /// SUCCESS and FAIL are final for the life of this frame.
    /// </summary>
    public enum ePingState
    {
        START,
        SUCCESS,
        FAIL
    }

    /// <summary>
    /// The frame name is set before any base logic runs, so the base and manager code see
    /// "Frame_Login".
    /// </summary>
    public CFrameLogin()
        : base()
    {
        MemName = "Frame_Login";
    }

    /// <summary>
    /// Reset to START in Initialize so the notice check runs again each time this frame is entered.
    /// </summary>
    private ePingState MemPingState;
    private int MemExCount = 0;

    /// <summary>
    /// Always reports loading as finished, whatever the base call does.
    /// </summary>
    public override bool PrevLoading()
    {
        base.PrevLoading();
        return true;
    }

    public override void Initialize()
    {
        // Cleared on entry so the first load of a character happens again after this login.
        CPlayerManager.GetInstance.MemCharFirstLoadFlag = false;

        //-------------------------------------------------
        CNGUIMngr.GetInstance.InitLoginGUI();

        //-------------------------------------------------
        CGUIPopUp NgUIpopupwin = new CGUIPopUp();
        // The popup and small-loading-window classes are registered under these keys for use by
        // later GUI lookups.
        CNGUIMngr.GetInstance.SetUIClass("PopupWin", NgUIpopupwin);
        CNGUIMngr.GetInstance.SetUIClass("GUI_SmallLoadWin", new CNGUIPrefab());

        //-------------------------------------------------
        CSettingManager.GetInstance.LoadFile();
        // Settings are loaded from file first, so QualityUpdate and the BGM check below act on the
        // saved values.
        CSettingManager.GetInstance.QualityUpdate();
		MemPingState = ePingState.START;

		// BGM plays only when the saved setting allows it; this needs a scene object named
		// "SoundManager" with a Soundmanager component.
		if (CSettingManager.GetInstance.MemBgmState == true)
		{
            AudioListener.volume = 1f;
            GameObject.Find("SoundManager").GetComponent<Soundmanager>().Play("BGM_0005");
		}

        // The base initialization runs after the UI and settings setup but before the fade is
        // queued.
        base.Initialize();

        // FadeIn starts the fade and FadeStart is queued to advance it; FadeStart is queued again
        // below, so two fade-update actions are added.
        CFadeInOutManager.GetInstance.FadeIn();
        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(FadeStart));
        if (CSettingManager.GetInstance.MemloadingEnd == false)
            CSettingManager.GetInstance.MemloadingEnd = true;

        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(FadeStart));
        // Forces packet type 1 for the login traffic; it is set only when the current value
        // differs.
        if (FrmClient.GetInstance.GetPacketType() != 1)
            FrmClient.GetInstance.SetPacketType(1);

        // Acts as a logical OR: a login check already recorded stays true, otherwise it takes the
        // platform user's authenticated state.
        CReconnectManager.GetInstance.MemIsLoginCheck = (CReconnectManager.GetInstance.MemIsLoginCheck == true) ? true : UnityEngine.Social.localUser.authenticated;
    }

    /// <summary>
    /// Action-list step that advances the fade by one update and returns the fade manager's result.
    /// </summary>
    private bool FadeStart()
    {
        return CFadeInOutManager.GetInstance.Update();
    }

    /// <summary>
    /// Runs the notice check once: in START it looks for "##" anywhere in the notice text and then
    /// stays in SUCCESS or FAIL. On FAIL it removes the first two characters of the notice, so
    /// "##Down" becomes "Down", and every later call returns false.
    /// </summary>
    private bool UpdataPingCheck()
    {
        if (MemPingState == ePingState.START)
        {
            // ## 체크하여 판단
            if (CServerNotice.GetInstance.MemServerNotice.Contains("##"))
            {
                CServerNotice.GetInstance.MemServerNotice = CServerNotice.GetInstance.MemServerNotice.Remove(0, 2);
                MemPingState = ePingState.FAIL;
                return false;
            }
            else
            {
                MemPingState = ePingState.SUCCESS;
                return true;
            }
        }
        else
        {
            return (MemPingState == ePingState.SUCCESS) ? true : false;
        }
    }

    /// <summary>
    /// The base update runs every frame, even when the notice check has failed and the rest is
    /// skipped.
    /// </summary>
    public override void Update()
    {
        base.Update();

        CNGUILogin Login = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUILogin>("GUI_LoginWin");
        if (UpdataPingCheck() == false)
            return;

        // Both flags must be true together: MemPassLoginTwo is set by the game-connect ack below.
        // Resetting both right after closing the scroll makes the close happen once per pair of
        // flags.
        if (CUI_ConnectManager.Getinstance.MemPassLoginOne == true && CUI_ConnectManager.Getinstance.MemPassLoginTwo == true)
        {
            (CNGUIMngr.GetInstance.MemGUIList["GUI_LoginWin"] as CNGUILogin).CloseScroll();
            CUI_ConnectManager.Getinstance.MemPassLoginOne = false;
            CUI_ConnectManager.Getinstance.MemPassLoginTwo = false;
        }
    }

    /// <summary>
    /// Popup callback that only closes the current popup; the GameObject and data arguments are
    /// ignored.
    /// </summary>
    void CancleLogout(GameObject obj, object date_)
    {
        CPopupManager.GetInstance.PopupClose();
    }

    /// <summary>
    /// Queued after the fade step; switches to character creation and returns true.
    /// </summary>
    private bool GoMake()
    {
        CFrameManager.GetInstance.ChangeFrame(new CFrameCharMake());
        return true;
    }

    /// <summary>
    /// Queued after the fade step when the world-enter ack arrives; switches to the load frame.
    /// </summary>
    private bool GoFrameLoad()
    {
        CFrameManager.GetInstance.ChangeFrame(new CFrameLoad());
        return true;
    }

    /// <summary>
    /// Handles the login-flow packets. Most cases return true and stop there, but the world-enter
    /// case uses break, so that packet also reaches base.NetRecivePacket. Packets not listed go to
    /// the base.
    /// </summary>
    public override bool NetRecivePacket(ServerModule.CNewMassage message_)
    {
        // This copy is used only by the X2B_AC_CREATE_ACK case, where it is the operand of the
        // subtraction.
        ServerModule.CNewMassage pMessage = new ServerModule.CNewMassage(message_);
        PACKET type = message_.MemPacket;

        switch (type)
        {
            case PACKET.X2C_CONNECT_SERVER_GAME_ACK:
                {
                    // The login window must be open here, because Login() is called on the lookup
                    // result without a null check.
                    CNGUILogin pNgui_Game = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUILogin>("GUI_LoginWin");
                    pNgui_Game.Login();
                    CUI_ConnectManager.Getinstance.MemPassLoginTwo = true;
                    CMessengerManager.GetInstance.MemState = eFrmLoginState.CONNECT_LOGIN;
                    return true;
                }
            // On success, every entered object that the object manager knows and that holds a
            // CMyCharacter is copied into MyPlayerData; if several match, the last one's data and
            // start position win.
            case PACKET.X2G_WD_WORLD_ENTER_ACK:
                {
                    X2G_WD_WORLD_ENTER_ACK pPacket = message_.GetData<X2G_WD_WORLD_ENTER_ACK>();
                    // On failure it returns true without fading, so the login frame stays active.
                    if (pPacket.result != RESULT_T.SUCCESS)
                        return true;

                    for (int i = 0; i < pPacket.enterdata.Count; i++)
                    {
                        _stEnterObjectData MemEndPacket = pPacket.enterdata[i];
                        CZoneObject pZone = AllObjectManager.GetInstance.Find(MemEndPacket.id_);
                        if (pZone == null)
                            continue;

                        CMyCharacter pChar = (pZone.MemObjectData as CMyCharacter);
                        if (pChar == null)
                            continue;

                        CPlayerManager.GetInstance.MyPlayerData.SetData(pChar);
                        CPlayerManager.GetInstance.MyPlayerData.SetData(pChar.equipData);

                        // The position goes through VectorToServer, while the forward vector is
                        // built directly with z negated to match the flipped axis.
                        CPlayerManager.GetInstance.MemStartPosition = CConvertVector.VectorToServer(MemEndPacket.currentpos_.x_, MemEndPacket.currentpos_.y_, MemEndPacket.currentpos_.z_);
                        CPlayerManager.GetInstance.MemStartForward = new Vector3(MemEndPacket.forward_.x_, MemEndPacket.forward_.y_, -MemEndPacket.forward_.z_);

                    }


                    GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);
                    // The global inventories point at the player's inventories only after SetData
                    // above has filled them.
                    ObleBex.Global.GetInstance.Inventory = CPlayerManager.GetInstance.MyPlayerData.MemInventory;
                    ObleBex.Global.GetInstance.CardInventory = CPlayerManager.GetInstance.MyPlayerData.MemCardInventory;
                    
                    // FadeOut is queued before GoFrameLoad, so the frame change is put on the list
                    // after the fade step.
                    CFadeInOutManager.GetInstance.FadeOut();
                    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(FadeStart));
                    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(GoFrameLoad));

                    FrmClient.GetInstance.MemBreakMessage = false; 
                    break;
                }
            case PACKET.X2G_CH_ATTENDANCE_ACK:
                {
                    // On failure the attendance count is set to 0 and nothing else changes; on
                    // success both MemPackgaeOpen and MemIsAttendance take the same reward value.
                    X2G_CH_ATTENDANCE_ACK pPacket = message_.GetData<X2G_CH_ATTENDANCE_ACK>();
                    if (pPacket.result != RESULT_T.SUCCESS)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemAttendance = 0;
                        return true;
                    }

                    CPlayerManager.GetInstance.MyPlayerData.MemAttendance = pPacket.count;// 출석 일수
                    CPlayerManager.GetInstance.MyPlayerData.MemPackgaeOpen = pPacket.reward;// 패키지 오픈 여부 
                    CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance = pPacket.reward;// 출석의 유무를 알수 있다.
                    CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType = (ObleBex.ATTENDANCE_CHECK_TYPE)pPacket.type;
                    return true;
                }
            // Receives the account's characters. It records the server time and honor points,
            // builds the zone objects and the slot list, restores the skills of the slot-0
            // character and then enters the world; with no characters it goes to character
            // creation instead.
            case PACKET.X2G_CH_LOAD_ALL_CHAR_ACK:
                {
                    X2G_CH_LOAD_ALL_CHAR_ACK pPacket = message_.GetData<X2G_CH_LOAD_ALL_CHAR_ACK>();
                    ulong LoginSelectCharPk = 0;
                    uint LoginSelectCharCode = 0;

                    if (pPacket.result != RESULT_T.SUCCESS)
                    {
                        // ERR_SUCCESS_CHANNEL still calls OnWorldEnter, but with argument 1 rather
                        // than the 0 used on the normal path. A blocked user gets a popup with
                        // OkDelegate, and any other error shows the parser's text for the code.
                        if(pPacket.result == RESULT_T.ERR_SUCCESS_CHANNEL)
                        {
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(1);
                        }
                        else if (pPacket.result == RESULT_T.ERR_BLOCK_USER)
                        {
                            //차단이용자 체크
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(100), COtherGameTextXml.GetInstance.GetGameTextData(101), COtherGameTextXml.GetInstance.GetGameTextData(1533), null
                                                                , ePopUpWhere.NONE, null, new UIEventListener.VoidDelegate(OkDelegate));
                        }
                        else
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(pPacket.result) , COtherGameTextXml.GetInstance.GetGameTextData(1630), null
                                                             , ePopUpWhere.NONE, null);

                        return true;
                    }
                    //-------------------------------
                    CPlayerManager.GetInstance.MyPlayerData.MemNowTime = pPacket.crrntwldtime;
                    // Stores the difference between local DateTime.Now ticks and the server's
                    // crrntwldtime as a TimeSpan, so the server time can be derived from local
                    // time later.
                    CPlayerManager.GetInstance.MyPlayerData.MemCompTick = new System.TimeSpan(System.DateTime.Now.Ticks - pPacket.crrntwldtime);
                    Main.SetServerTime(pPacket.crrntwldtime);
                    
                    //------------------------------
                    if (pPacket.gethonorpoint != 0)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemSouljem = pPacket.gethonorpoint;
                        CPlayerManager.GetInstance.MemSouljemState = true;
                    }
                    else
                    {
                        CPlayerManager.GetInstance.MemSouljemState = false;
                    }

                    // An empty or null list fades out and queues GoMake with slot 0; OnWorldEnter
                    // is not called in that case.
                    if (pPacket.chardata == null || pPacket.chardata.Count == 0)
                    {
                        CFadeInOutManager.GetInstance.FadeOut();
                        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(FadeStart));
                        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(GoMake));
                        CFrameCharMake.slotnum = 0;
                        return true;
                    }

                    //------------------------------
                    //캐릭터 위치 
                    //------------------------------
                    //------------------------------
                    for (int i = 0; i < pPacket.chardata.Count; i++)
                    {
                        _stCharData MemEndPacket = pPacket.chardata[i];
                        // The x coordinate is negated before SetData, so the stored character gets
                        // the mirrored x.
                        MemEndPacket.currentpos_.x_ = -MemEndPacket.currentpos_.x_;
                        
                        CZoneObject pZone = new CZoneObject();
                        pZone.MemObjectData = new CMyCharacter();
                        pZone.MemObjectData.SetData(MemEndPacket);

                        AllObjectManager.GetInstance.UpdateObject(pZone);

                        // The global inventories and the random buffs are overwritten on each
                        // pass, so with several characters the last one's values remain.
                        ObleBex.Global.GetInstance.CardInventory = MemEndPacket.cardinventory_;
                        ObleBex.Global.GetInstance.Inventory = MemEndPacket.inventory_; 

                        // The slot-0 character becomes the login selection; if several have slot 0
                        // the last wins. If none does, the code stays 0 and only a charcode of 0
                        // would match below.
                        if (MemEndPacket.slot_ == 0)
                        {
                            LoginSelectCharPk = pZone.MemObjectData.MemID;
                            LoginSelectCharCode = pZone.MemObjectData.MemObjectCode;
                        }

                        CBuffManager.GetInstance.SetRanBuffCode(MemEndPacket.randbufftype, MemEndPacket.randbufftype2);
                    }

                    // The slots are cleared before refilling, and CharSize comes from charcode,
                    // not chardata, so MemCharSlot must hold at least charcode.Count entries.
                    CPlayerManager.GetInstance.ClearCharSlot();
                    CPlayerManager.GetInstance.CharSize = pPacket.charcode.Count;
                    for (int i = 0; i < CPlayerManager.GetInstance.CharSize; i++)
                    {
                        _stCharCode MemEndPacket = pPacket.charcode[i];
                        CCharacterData MemCharacterData = COtherXMLParser.GetInstance.GetCharacterData(MemEndPacket.code);
                        CPlayerManager.GetInstance.MemCharSlot[i] = MemEndPacket.code;

                        if (LoginSelectCharCode == MemEndPacket.code)
                        {
                            // Skill slots are 1-based with 0 meaning unset, and a pair is applied
                            // only when both values are set; for example, skillslot1 = 3 reads
                            // MemSkillList[2].
                            if (MemEndPacket.skillslot1 != 0 && MemEndPacket.skillslot2 != 0)
                            {
                                CSkillData CSkillDataone = COtherXMLParser.GetInstance.GetSkillData(MemCharacterData.MemSkillList[MemEndPacket.skillslot1 - 1]);
                                CSkillData CSkillDatatwo = COtherXMLParser.GetInstance.GetSkillData(MemCharacterData.MemSkillList[MemEndPacket.skillslot2 - 1]);

                                CGUIInventoryMngr.GetInstance.SetChoiceSkillData(CSkillDataone, 0);
                                CGUIInventoryMngr.GetInstance.SetChoiceSkillData(CSkillDatatwo, 1);
                                CGUIInventoryMngr.GetInstance.SetCancelChoiceSkillData(CSkillDataone, 0);
                                CGUIInventoryMngr.GetInstance.SetCancelChoiceSkillData(CSkillDatatwo, 1);
                                CGUIInventoryMngr.GetInstance.SetSkillone(MemEndPacket.skillslot1);
                                CGUIInventoryMngr.GetInstance.SetSkilltwo(MemEndPacket.skillslot2);
                            }

                            // Passive slots follow the same rule: both must be non-zero, and each
                            // indexes MemPassiveList at its value minus 1.
                            if (MemEndPacket.skillslot3 != 0 && MemEndPacket.skillslot4 != 0)
                            {
                                CPassiveSkill CSkillDataone = COtherXMLParser.GetInstance.GetPassiveSkill(MemCharacterData.MemPassiveList[MemEndPacket.skillslot3 - 1]);
                                CPassiveSkill CSkillDatatwo = COtherXMLParser.GetInstance.GetPassiveSkill(MemCharacterData.MemPassiveList[MemEndPacket.skillslot4 - 1]);

                                CGUIInventoryMngr.GetInstance.SetPs_ChoiceSkillData(CSkillDataone, 0);
                                CGUIInventoryMngr.GetInstance.SetPs_ChoiceSkillData(CSkillDatatwo, 1);
                                CGUIInventoryMngr.GetInstance.SetPs_CancelChoiceSkillData(CSkillDataone, 0);
                                CGUIInventoryMngr.GetInstance.SetPs_CancelChoiceSkillData(CSkillDatatwo, 1);
                                CGUIInventoryMngr.GetInstance.SetSkillthree(MemEndPacket.skillslot3);
                                CGUIInventoryMngr.GetInstance.SetSkillfour(MemEndPacket.skillslot4);
                            }
                        }
                    }
                    
                    // Entering the world with argument 0 comes only after all characters and slots
                    // are set up.
                    AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(0);
                    return true;
                }
            case PACKET.X2G_AC_LOGIN_ACK:
                {
                    X2G_AC_LOGIN_ACK MemEndPacket = message_.GetData<X2G_AC_LOGIN_ACK>();

                    //--------------------------------------------------
                    if (FrmClient.GetInstance.CheckLoginEff((ushort)MemEndPacket.result) == false)
                        return true;

                    CMessengerManager.GetInstance.MemState = eFrmLoginState.CONNECT_LOGIN_WAIT;

                    FrmClient.GetInstance.MemAccountPK = MemEndPacket.accountpk;

                    // The account PK is stored before OnLoadAllChar is called, which starts the
                    // character-load step.
                    FrmClient.GetInstance.OnLoadAllChar();

                    // Reconnect ID choice: the platform user id if authenticated; otherwise the
                    // packet's uniquecode, or the typed login ID when uniquecode is empty.
                    if (UnityEngine.Social.localUser.authenticated == true)
                    {
                        CReconnectManager.GetInstance.SetLoginInfo(UnityEngine.Social.localUser.id, string.Empty);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(MemEndPacket.uniquecode))
                            CReconnectManager.GetInstance.SetLoginInfo(CGUILoginManager.Getinstance.GetLoginID(), string.Empty);
                        else
                            CReconnectManager.GetInstance.SetLoginInfo(MemEndPacket.uniquecode, string.Empty);

                        // Reads back MemConnectID after SetLoginInfo and writes it to the login
                        // file; this happens only on the non-platform path.
                        CGUILoginManager.Getinstance.SetLoginID(CReconnectManager.GetInstance.MemConnectID, 1);
                        CGUILoginManager.Getinstance.CreateFile();
                    }

                    return true;
                }
            case PACKET.X2B_AC_CREATE_ACK:
                {
                    UInt16 parameter = 0;
                    // The parameter is produced by the message type's subtraction operator with 0
                    // and narrowed to UInt16.
                    parameter = (UInt16)(pMessage - parameter);

                    // Only value 61444 opens a popup, which closes through QuitPopup; any other
                    // value is consumed silently.
                    switch (parameter)
                    {
                        case 61444:
                            (CNGUIMngr.GetInstance.MemGUIList["GUI_LoginWin"] as CNGUILogin).OpenOnePopUp(COtherGameTextXml.GetInstance.GetGameTextData( 832), COtherGameTextXml.GetInstance.GetGameTextData(1583), QuitPopup);
                            break;
                    }
                    return true;
                }
            case PACKET.X2G_DEL_CHAR_ACK:
                {
                    X2G_DEL_CHAR_ACK MemEndPacket = message_.GetData<X2G_DEL_CHAR_ACK>();

                    //삭제 실패
                    if (MemEndPacket.result != RESULT_T.SUCCESS)
                    {
                        // Only ERR_DEL_CHAR_READY and ERR_DEL_CHAR_END show popups; other failures
                        // and success are consumed without any action here.
                        switch (MemEndPacket.result)
                        {
                            case RESULT_T.ERR_DEL_CHAR_READY:
                                (CNGUIMngr.GetInstance.MemGUIList["GUI_LoginWin"] as CNGUILogin).OpenPopUp(COtherGameTextXml.GetInstance.GetGameTextData(656), null);
                                break;

                            case RESULT_T.ERR_DEL_CHAR_END:
                                (CNGUIMngr.GetInstance.MemGUIList["GUI_LoginWin"] as CNGUILogin).OpenOnePopUp(COtherGameTextXml.GetInstance.GetGameTextData(1575));
                                break;
                        }

                    }
                    return true;

                }
        }

        return base.NetRecivePacket(message_);
    }



    #region eventReceiver

    /// <summary>
    /// Returns false at once when the login window is not open, so no event, including the base
    /// ones, is handled then. Login success and failure both mark the login check as done, and
    /// pause on/off events are consumed with no action.
    /// </summary>
    public override bool ReciveEvent(eEventFRAME eventtype_, params System.Object[] data)
    {
        CNGUILogin pNgui_Game = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUILogin>("GUI_LoginWin");
        if (pNgui_Game == null) return false;

        switch (eventtype_)
        {
            case eEventFRAME.LOGIN_OK:
                //--
                CReconnectManager.GetInstance.MemIsLoginCheck = true;
                return true;

            case eEventFRAME.LOGIN_FAIL:
                //--
                CReconnectManager.GetInstance.MemIsLoginCheck = true;
                return true;

            case eEventFRAME.APPLICATION_PAUSE_ON:

                return true;
		    case eEventFRAME.APPLICATION_PAUSE_OFF:
                return true;
        }

        return base.ReciveEvent(eventtype_, data);
    }
    #endregion

    /// <summary>
    /// Resets the messenger to CONNECT_READY. When the next frame is character creation, only
    /// AllRemoveOnlyObject runs; for any other next frame, both AllRemoveObject and AllRemoveNPC
    /// are called.
    /// </summary>
    public override bool Release()
    {
        base.Release();
        CMessengerManager.GetInstance.MemState = eFrmLoginState.CONNECT_READY;

        if (CFrameManager.GetInstance.NextFrame is CFrameCharMake)
        {
            AllObjectManager.GetInstance.AllRemoveOnlyObject();
        }
        else
        {
            AllObjectManager.GetInstance.AllRemoveObject();
            AllObjectManager.GetInstance.AllRemoveNPC();
        }

        return true;
    }
}
