/*
 * Serves as the common base for the client's screens (frames) and gives each one per-tick
 * behaviour, network packet handling and logout teardown. Update runs the frame's action list,
 * refreshes the character and object loaders on gameplay frames and updates the GUI, then handles
 * the Escape key and runs the messenger and settings updates. It ends each tick with
 * GameConnectOnChack, which shows a reconnect popup once when the game server connection drops.
 * Initialize registers EvtMessageRecive with CEvtMsgManager and Release unregisters it, so the two
 * are meant to be paired. NetRecivePacket returns true for packets it consumes and false
 * otherwise, while LogOutRelease resets many shared managers and switches to the login frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ObleBex;
using AsyncSocketSampleApp;
using ServerNet.Protocol.Tcp;

public class CFrameBase
{
    /// <summary>
    /// Binds MemFucUpdateEvent to this frame's own virtual UpdateEvent, so the delegate starts out
    /// non-null. Add and Remove do nothing once it is null, so this initial binding is what lets
    /// subscribers attach at all.
    /// </summary>
    public CFrameBase()
    {
        MemName = "Frame_Base";
        MemCreateCharName = "-tw";
        MemFucUpdateEvent = new FucUpdateEvent(UpdateEvent);
        MemFucActionList = new CFucActionList();
    }

    //--------------------------------------------------
    // member
    //--------------------------------------------------
    public static bool MemLogout = true;

    //--------------------------------------------------
    // member protect
    //--------------------------------------------------
    protected string MemCreateCharName;
    protected string MemName;
    protected FucUpdateEvent MemFucUpdateEvent;
    protected CFucActionList MemFucActionList;

    /// <summary>
    /// Static, so its value is shared by all frame instances and survives frame changes.
    /// </summary>
    protected static uint MemCurrentZoneCode;

    public delegate void FucUpdateEvent(object kind_, object data_);

    //--------------------------------------------------
    // prop
    //--------------------------------------------------
    public string Name { get { return MemName; } }

    //--------------------------------------------------
    // func public
    //--------------------------------------------------
    public void AddFucUpdateEvent(FucUpdateEvent addFuc_)
    {
        // After Release has set the delegate to null, later additions are dropped here. Without
        // this guard, combining onto null would silently start a new invocation list.
        if (null == MemFucUpdateEvent)
            return;

        MemFucUpdateEvent += addFuc_;
    }

    public void RemoveFucUpdateEvent(FucUpdateEvent removeFuc_)
    {
        if (null == MemFucUpdateEvent)
            return;

        MemFucUpdateEvent -= removeFuc_;

        // After removing the handler, this re-registers EvtMessageRecive with the event manager.
        // It uses a new delegate over the same instance method, which compares equal to the one
        // made in Initialize.
        CEvtMsgManager.SetFucEventEffect(new CEvtMsgManager.FucEventEffect(this.EvtMessageRecive));
    }

    //--------------------------------------------------
    // vitual
    //--------------------------------------------------
    public virtual bool PrevLoading() { return true; }

    /// <summary>
    /// Turns on IME composition for text entry, keeps the screen from sleeping and subscribes this
    /// frame to event messages. It also forces the client packet type to tcp_over_json, writing it
    /// only when the current type differs.
    /// </summary>
    public virtual void Initialize()
    {
        Input.imeCompositionMode = IMECompositionMode.On;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CEvtMsgManager.SetFucEventEffect(new CEvtMsgManager.FucEventEffect(this.EvtMessageRecive));

        if (FrmClient.GetInstance.GetPacketType() != (int)NetMessageProtocol.tcp_over_json)
        {
            FrmClient.GetInstance.SetPacketType((int)NetMessageProtocol.tcp_over_json);
        }
    }

    public virtual void Update()
    {
        // The action list runs first on every tick, before any loader or GUI update.
        MemFucActionList.ActionMain();

        // The path, intro and load frames skip the character, monster, NPC, summon, weapon and
        // other-character loader updates. Every other frame runs them each tick.
        if (!((this is CFramePath) || (this is CFrameIntro) || (this is CFrameLoad)))
        {
            CLoaderCharacterManager.GetInstance.Update();
            CLoaderCharacter.GetInstance.UpdateCharacter();
            CLoaderMonster.GetInstance.UpdateMonster();
            CLoaderNpc.GetInstance.UpdateNpc();
            CLoaderSummon.GetInstance.UpdateSummon();
            CLoaderWeapon.GetInstance.UpdataWeapon();
            CLoaderAnotherCharacter.GetInstance.UpdateAnotherCharacter();
        }
        CNGUIMngr.GetInstance.Update();
        // Escape is ignored while the current frame is character creation, while this frame is the
        // load frame, or while a trigger action is running. Note that the first check uses
        // CurrentFrame, not this.
        if (Input.GetKeyUp(KeyCode.Escape)
            && !((CFrameManager.GetInstance.CurrentFrame is CFrameCharMake) || (this is CFrameLoad) || CTriggerManager.GetInstance.IsActionTrigger()))
        {
            // Below tutorial stage 10, outside login, Escape only advances tutorial text, and only
            // if the tutorial window exists and is showing text. The return consumes the key
            // either way, so with MemTutorial at 3 the exit popup can never open.
            if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10 && !(CFrameManager.GetInstance.CurrentFrame is CFrameLogin))
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("TutorialWin"))
                {
                    if ((null != CNGUIMngr.GetInstance.MemGUIList["TutorialWin"].MemWin)
                        && (((CNGUIMngr.GetInstance.MemGUIList["TutorialWin"] as CGUITutorial).IsText())))
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["TutorialWin"] as CGUITutorial).DelegateMainText(null, null);
                    }
                }

                return;
            }



            // A visible help popup takes priority over the steps below: it is closed through the
            // help delegate and nothing else happens this tick.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("HelpPopupWinJW") && null != CNGUIMngr.GetInstance.MemGUIList["HelpPopupWinJW"].MemWin
                && CNGUIMngr.GetInstance.MemGUIList["HelpPopupWinJW"].MemWin.activeInHierarchy)
            {
                CGUIHelpMngr.GetInstance.HelpDelegate(null, null);
                return;
            }

            // The remaining Escape handling runs only when the small loading indicator is closed
            // and NotCoercively is false.
            if (false == CNGUIMngr.GetInstance.IsOpenSmallLoad())
            {
                if (CNGUIMngr.GetInstance.NotCoercively) return;

                // Precedence is: close open closable UI first, else handle the battle map, else
                // offer to exit the game. In a town, the review flag is set before the UI is
                // closed.
                if (CNGUIMngr.GetInstance.GetCloseUICount() > 0)
                {
                    CFrameTown townFram = CFrameManager.GetInstance.CurrentFrame as CFrameTown;
                    if (null != townFram)
                    {
                        townFram.SetReviewFalg(true);
                    }

                    CNGUIMngr.GetInstance.CloseUICoercively();
                }
                else if (CNGUIMngr.GetInstance.MemBattleMapFlag)
                {
                    // On the battle map, only dungeon frames react. A running scenario is
                    // advanced, otherwise the game continues unless a reward box is up.
                    if (this is CFrameDungeon)
                    {
                        if (CNGUIMngr.GetInstance.MemScenarioFlag)
                        {
                            if (CNGUIMngr.GetInstance.MemScenario != null)
                                CNGUIMngr.GetInstance.MemScenario.ScenarioChange();

                            return;
                        }

                        if (false == CNGUIMngr.GetInstance.MemRewardBoxFlag)
                        {
                            (this as CFrameDungeon).GameContinue();
                        }
                    }
                }
                else
                {
                    // OK quits the application through OkDelegate; Cancel only closes the popup.
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL_3Btn, COtherGameTextXml.GetInstance.GetGameTextData(GameText.STR_EXIT_GAME_TITLE),
                        COtherGameTextXml.GetInstance.GetGameTextData(GameText.STR_EXIT_GAME), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.OK), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.CANCEL),
                        ePopUpWhere.NONE, null, OkDelegate, CancelDelegate);
                }
            }
        }

        // Settings updates are skipped on the login frame and until settings loading has finished.
        if (!(this is CFrameLogin))
        {
            if (CSettingManager.GetInstance.MemloadingEnd)
            {
                CSettingManager.GetInstance.Update();
            }
        }

        CMessengerManager.GetInstance.Update();
        // Runs last every tick, so a lost connection is detected at most one Update after it
        // happens.
        GameConnectOnChack();
    }

    /// <summary>
    /// Skips the menu, loading and tutorial-dungeon frames, and also skips while a reconnect or
    /// logout is in progress. While disconnected, it sets the level-up text and calls
    /// ActiveTrueClose on every call. The popup itself appears only while MemOpenPopUp is true, and
    /// that flag is cleared at the end.
    /// </summary>
    public void GameConnectOnChack()
    {
        if (this is CFrameCharMake) return;
        if (this is CFrameLogin) return;
        if (this is CFramePath) return;
        if (this is CFrameIntro) return;
        if (this is CFrameLoad) return;
        if (this is CFrameTutorialDungeon) return;

        if (CReconnectManager.GetInstance.MemisReconnet) return;

        if (CReconnectManager.GetInstance.MemisLogout) return;

        if (FrmClient.GetInstance.IsConnectGameServer()) return;


        if (!FrmClient.GetInstance.IsConnectGameServer())
        {
            CGUIInventoryMngr.GetInstance.MemLevelUpText = "IsGameConnected false";
            CNGUIMngr.GetInstance.ActiveTrueClose();

            if (CReconnectManager.GetInstance.MemOpenPopUp)
            {
                CFrameTown townfram = CFrameManager.GetInstance.CurrentFrame as CFrameTown;
                // If a non-SMALL popup is already open in town, the review flag is set before the
                // reconnect popup replaces it.
                if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("PopupWin") && townfram != null)
                {
                    CPopupData popupData = (CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).MemData as CPopupData;

                    if (popupData != null && popupData.MemType != ePopupType.SMALL)
                    {
                        townfram.SetReviewFalg(true);
                    }
                }

                // Queued network messages are discarded before the reconnect prompt is shown. OK
                // reconnects through ReConnectDelegate; the second button quits through
                // OkDelegate.
                FrmClient.GetInstance.ClearNetMessageQueue();
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.RESTART_GAME),
                                                    COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.MOVE_HOME), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.OK), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.CANCEL),
                                                    ePopUpWhere.NONE, null, ReConnectDelegate, OkDelegate);
                // These battle frames are frozen by setting timeScale to 0. A scale above 1.2 is
                // first recorded in MemIsx2: for example, 2.0 sets the flag, while 1.0 leaves it
                // untouched.
                if (this is CFrameNormalDungeon || this is CFrameWorldBoss || this is CFrameRankBattle)
                {
                    if (Time.timeScale > 1.2f)
                    {
                        CReconnectManager.GetInstance.MemIsx2 = true;
                    }

                    Time.timeScale = 0.0f;
                }
            }
            // The flag is cleared whether or not the popup opened. The prompt therefore shows once
            // per disconnect until ReConnectDelegate sets the flag to true again.
            CReconnectManager.GetInstance.MemOpenPopUp = false;
        }
    }

    public virtual void LateUpdate() { }

    public void CancelDelegate(GameObject obj_, object data_)
    {
        CPopupManager.GetInstance.PopupClose();
    }

    /// <summary>
    /// Closes the popup and then quits. In the Unity editor, Application.Quit has no effect, so the
    /// frame keeps running there.
    /// </summary>
    public void OkDelegate(GameObject obj_, object data_)
    {
        CPopupManager.GetInstance.PopupClose();

        Application.Quit();
    }

    /// <summary>
    /// Nulls the update delegate, which makes later AddFucUpdateEvent calls no-ops. It then clears
    /// pending actions and unsubscribes from the event manager using a delegate equal to the one
    /// registered in Initialize. It always returns true.
    /// </summary>
    public virtual bool Release()
    {
        if (null != MemFucUpdateEvent)
        {
            MemFucUpdateEvent = null;
        }

        if (null != MemFucActionList)
        {
            MemFucActionList.Clear();
        }

        CEvtMsgManager.DelFucEventEffect(new CEvtMsgManager.FucEventEffect(this.EvtMessageRecive));

        return true;
    }

    /// <summary>
    /// A disconnect event runs the connection check immediately instead of waiting for the next
    /// Update.
    /// </summary>
    public virtual void EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID eventID, object parameter0_, object parameter1_)
    {
        switch (eventID)
        {
            case CEvtMsgManager.eEVENT_MEAAGE_ID.GAME_SERVER_DISCONNECT:
                {
                    GameConnectOnChack();
                }
                break;
        }
    }

    /// <summary>
    /// Returns true when this base handles or deliberately swallows the packet, including several
    /// cases with empty bodies. Any packet not listed falls through and returns false.
    /// </summary>
    public virtual bool NetRecivePacket(ServerModule.CNewMassage message_)
    {
        switch (message_.MemPacket)
        {
            case PACKET.X2G_IT_INSERT_MERCENARY_NTF:
                {
                    X2G_IT_INSERT_MERCENARY_NTF packet = message_.GetData<X2G_IT_INSERT_MERCENARY_NTF>();
                    // Only the first entry of insertList is read. An empty list throws here, and
                    // any later entries are ignored.
                    CMercenaryBase soldierData = COtherXMLParser.GetInstance.GetMercenaryData(packet.insertList[0].code_);
                    SoldierBaseData.GetInstance.ScrollAdd(packet.insertList[0], soldierData, true);
                }
                return true;

            case PACKET.X2G_BT_ZONEREWARD_ACK:
            case PACKET.X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK:
            case PACKET.X2G_WD_ISINFINIT_FLOORUPDATE_NTF:
                return true;

            case PACKET.X2G_WD_DUNGEONOUT_ACK:
                {
                    X2G_WD_DUNGEONOUT_ACK packet = message_.GetData<X2G_WD_DUNGEONOUT_ACK>();
                    // Only failures produce output. A missing next zone gets its own notice; any
                    // other error shows the go-to-town failure text followed by the error code's
                    // explanation.
                    if (RESULT_T.SUCCESS != packet.result)
                    {
                        if (RESULT_T.ERR_NOT_FOUND_NEXT_ZONECODE == packet.result)
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.NOT_FIND_NEXT_MAP));
                        }
                        else
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.GO_TOWN_FAILED) + COtherXMLParser.GetInstance.GetErrCodeExplain(packet.result));
                        }
                    }
                }
                return true;

            case PACKET.X2G_OB_REGEN_NTF:
                return true;

            case PACKET.X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK:
                return true;

            case PACKET.X2G_IT_LOAD_INVENTORY_ITEM_ACK:
                {
                    X2G_IT_LOAD_INVENTORY_ITEM_ACK packet = message_.GetData<X2G_IT_LOAD_INVENTORY_ITEM_ACK>();

                    List<_stItemData> MemItemList = new List<_stItemData>();
                    List<_stItemData> MemEquipList = new List<_stItemData>();
                    // Items with a nonzero equippart_ or a nonzero pk_ go to the equip list; only
                    // items with both fields zero go to the inventory list. For example,
                    // equippart_ 0 with pk_ 5 counts as equipment.
                    for (int i = 0; i < packet.itemdata.Count; i++)
                    {
                        _stItemData temp = packet.itemdata[i];

                        if (0 != temp.equippart_)
                        {
                            MemEquipList.Add(temp);
                        }
                        else if (0 != temp.pk_)
                        {
                            MemEquipList.Add(temp);
                        }
                        else
                        {
                            MemItemList.Add(temp);
                        }
                    }

                    CInventoryManager.GetInstance.LoadInventory(packet.charPK, MemItemList);
                    CInventoryManager.GetInstance.LoadEquip(packet.charPK, MemEquipList);

                    // Status 1 marks the inventory as loaded in the character-list state. Other
                    // status values leave MemListLoad as it was.
                    if (packet.status == 1)
                        CInventoryManager.GetInstance.MemListLoad = CHAR_WORLD_TYPE.TYPE_CHAR_IN_LIST;

                    // Set after equipment loads; LogOutRelease resets it to false.
                    CLoadCharacterManager.GetInstace.MemEquipDataFlag = true;
                }
                return true;
            case PACKET.X2G_CH_LEVEL_UP_ACK:
            case PACKET.X2G_CH_LEVEL_UP_NTF:
                {
                }
                return true;
            case PACKET.X2G_IT_USE_ITEM_ACK:
                {
                }
                return true;
            case PACKET.X2G_WD_TIMEOUT_MISSION_NTF:
                {

                }
                return true;
            case PACKET.X2G_BONUSCARD_CHEKCOUNT_ACK:
                {
                    X2G_BONUSCARD_CHEKCOUNT_ACK packet = message_.GetData<X2G_BONUSCARD_CHEKCOUNT_ACK>();
                    CPlayerManager.GetInstance.Mem30BonusCardState = packet.isreward;
                    CPlayerManager.GetInstance.Mem30BonusCardCheckCount = packet.checkCount;
                    CPlayerManager.GetInstance.Mem30BonusCardExpireTime = packet.expireTime;

                    CGUIMainTopRight mainTopRight = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (null != mainTopRight)
                    {
                        mainTopRight.Update30BonusCardRemainDay();
                    }

                    CGUI30BonusCard bonusCard = CNGUIMngr.GetInstance.GetClassAtOpen<CGUI30BonusCard>("30BonusCardWin");

                    if (null != bonusCard)
                    {
                        bonusCard.UpdateRender();
                        // When the bonus card window is open, the state from the packet is shown
                        // and then reset to 0. For example, isreward 1 renders as 1 and is then
                        // stored as 0.
                        CPlayerManager.GetInstance.Mem30BonusCardState = 0;
                    }

                }
                return true;
            case PACKET.X2G_BD_CHAT_ACK:
                return true;
            case PACKET.NONE:
                return true;

            case PACKET.MS2_CONNECT_SUCCESS_ACK:
                return true;

            case PACKET.X2G_ADMIN_MESSAGE_NTF:
                {
                    X2G_ADMIN_MESSAGE_NTF packet = message_.GetData<X2G_ADMIN_MESSAGE_NTF>();

                    // Admin messages are shown only when this frame is a CFrameGame, but the
                    // packet is reported as handled on every frame. Message types other than
                    // POP_UP and ACROSS are ignored.
                    if (!(this is CFrameGame)) return true;

                    switch (packet.type)
                    {
                        case MESSAGE_TYPE.POP_UP:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.ADMIN_MESSAGE), packet.message, COtherGameTextXml.GetInstance.GetGameTextData(1940), null);
                            }
                            break;

                        case MESSAGE_TYPE.ACROSS:                            
                            {
                                CChatManager.GetInstance.AddNotice(packet.message);
                                // ACROSS messages go both to the notice area and to the chat log,
                                // with the warning text prepended.
                                CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.WARNING) + packet.message, string.Empty, CHAT_TYPE.eChat_Type_Notice);
                            }
                            break;
                    }

                }
                return true;
            case PACKET.B2G_AC_DISCONNECT_NTF:
                {
                    FrmClient.GetInstance.Close();
                }
                return true;

            case PACKET.X2G_AC_MAINTENANCE_NTF:
                {
                    X2G_AC_MAINTENANCE_NTF packet = message_.GetData<X2G_AC_MAINTENANCE_NTF>();

                    // Type 0 announces an event. It runs only when the current frame is a game or
                    // dungeon frame and the LED manager's open check passes. The LED window is
                    // created on first use, and chat is re-rendered unless the whisper tab is
                    // active. Type 1 shows an emergency popup whose single button quits; any other
                    // type does nothing.
                    switch (packet.type)
                    {
                        //이벤트
                        case 0:
                            {
                                if (!(CFrameManager.GetInstance.CurrentFrame is CFrameGame) && !(CFrameManager.GetInstance.CurrentFrame is CFrameDungeon)) return true;
                                if (false == LED_Mngr.GetInstance.OpenCheck) return true;
                                if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LED_Win"))
                                {
                                    CNGUI_LED_Win DeleteChar = new CNGUI_LED_Win();
                                    CNGUIMngr.GetInstance.SetUIClass("LED_Win", DeleteChar, (int)CNGUIMngr.LayerNumber.FIFTH, UIAnchor.Side.Center);
                                }

                                string tempText = string.Format(COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.STR_EVENT_START), packet.minute);
                                LED_Mngr.GetInstance.EnqueueLedText(tempText);
                                CChatManager.GetInstance.AddChatting(tempText, string.Empty, CHAT_TYPE.eChat_Type_Notice);
                                if (eCurrentChat.Wisper != CChatManager.GetInstance.GetCurrentChat())
                                {
                                    CChatManager.GetInstance.RenderChatting();
                                }
                                CNGUIMngr.GetInstance.OpenGUI("LED_Win");
                            }
                            break;
                        //긴급점검
                        case 1:
                            {
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.STR_INDET_EMERGENCY_CHECK_TITLE),
                                                                    COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.STR_INDET_EMERGENCY_GAME_EXIT), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.QUIT_GAME), string.Empty,
                                                                    ePopUpWhere.NONE, null, QuitPopup);
                                // Set after the emergency popup has been opened.
                                CPopupManager.GetInstance.MemIsCanOpen = true;
                            }
                            break;
                    }
                }
                return true;
            case PACKET.X2C_ERR_SERVER_GAME_ACK:
                {
                    // Clearing the reconnect flag lets GameConnectOnChack get past its reconnect
                    // guard again.
                    CReconnectManager.GetInstance.MemisReconnet = false;
                }
                return true;

            case PACKET.X2G_AC_INIT_TIME_NTF:
                {
                    X2G_AC_INIT_TIME_NTF packet = message_.GetData<X2G_AC_INIT_TIME_NTF>();

                    // A failed time sync leaves the stored reset times and server offset
                    // unchanged.
                    if (RESULT_T.SUCCESS != packet.result)
                    {
                        return true;
                    }

                    CPlayerManager.GetInstance.MemDayInitTime = packet.day_init_time;
                    CPlayerManager.GetInstance.MemWeekInitTime = packet.week_init_time;

                    // Stores the server clock minus the local clock in seconds. For example,
                    // server 12:00:30 against local 12:00:00 gives 30; a negative value means the
                    // server is behind.
                    TimeSpan timespan = packet.server_time - System.DateTime.Now;
                    CPlayerManager.GetInstance.MemServerTimeTotalSec = timespan.TotalSeconds;
                }
                return true;
        }

        return false;
    }

    /// <summary>
    /// The base accepts every frame event, returning true without acting on it.
    /// </summary>
    public virtual bool ReciveEvent(eEventFRAME eventtype_, params object[] data)
    {
        return true;
    }

    /// <summary>
    /// Default target bound in the constructor, so an invocation with no subscribers does nothing.
    /// </summary>
    public virtual void UpdateEvent(object kind_, object data_) { }

    protected void ClosePopupWinDelegate(GameObject obj_, object data_)
    {
        (CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).Close();
    }

    /// <summary>
    /// Sets MemOpenPopUp so a later disconnect can prompt again, then closes the client. With no
    /// network, it closes the popup and shows a notice. The battle frames use the dungeon
    /// reconnect; all others reconnect through the balance path and then refresh game data.
    /// </summary>
    protected void ReConnectDelegate(GameObject obj_, object data_)
    {
        CReconnectManager.GetInstance.MemOpenPopUp = true;

        FrmClient.GetInstance.Close();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            (CNGUIMngr.GetInstance.MemGUIList["PopupWin"] as CGUIPopUp).Close();
            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.CAN_NOT_CONNECT));
            return;
        }

        if (this is CFrameNormalDungeon || this is CFrameWorldBoss || this is CFrameRankBattle)
        {
            CReconnectManager.GetInstance.DungeonReconnect();
            return;
        }

        CReconnectManager.GetInstance.ReconnectBalance();
        CReconnectManager.GetInstance.GameDateRenewal();
    }

    /// <summary>
    /// Turns off BGM and releases the notice windows, then destroys the GUI and clears its close
    /// delegates. It sets MemisLogout, which silences GameConnectOnChack, and switches to the login
    /// frame. Only after that does it clear the data held by the player, inventory, mercenary,
    /// quest, chat and collection managers. Finally it closes the client and calls ConnectMyServer
    /// with the arguments shown.
    /// </summary>
    public void LogOutRelease()
    {
        Soundmanager soundManager = CSoundPlayerManager.GetInstance.GetSoundManager();
        if (null != soundManager)
        {
            soundManager.OffBGMSnd();
        }

        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NoticeWin"))
        {
            (CNGUIMngr.GetInstance.MemGUIList["NoticeWin"] as CNGUI_Notice).Release();
        }

        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("BattleNoticeWin"))
        {
            (CNGUIMngr.GetInstance.MemGUIList["BattleNoticeWin"] as CNGUI_Notice).Release();
        }

        CNGUIMngr.GetInstance.Destroy();
        CNGUIMngr.GetInstance.CloseDelegateClear();

        // Must be set before the client is closed below. Otherwise the next connection check would
        // treat the logout as a dropped connection.
        CReconnectManager.GetInstance.MemisLogout = true;
        CPopupManager.GetInstance.PopupClose();

        // The frame change is requested before the data resets below, which still run inside this
        // old frame's method.
        CFrameManager.GetInstance.ChangeFrame(new CFrameLogin());

        // 업적 데이터
        CAchievementManager.GetInstance.Release();
        CQuestDataManager.GetInstance.Release();
        // 일회성 캐릭터 리스트 삭제
        CLoadCharacterManager.GetInstace.MemPlayerList.Clear();
        CLoadCharacterManager.GetInstace.MemEquipChangeList.Clear();
        CLoadCharacterManager.GetInstace.MemPlayerID.Clear();
        AllObjectManager.GetInstance.SetTownModelCount(0);
        CLoadCharacterManager.GetInstace.MemDeleteList.Clear();

        // 인벤토리
        CInventoryManager.GetInstance.MemInven.MemInven.Clear();
        // 용병들
        SoldierBaseData.GetInstance.MemMercenaryData.Clear();
        CPlayerManager.GetInstance.MyPlayerData.equipData.Clear();        // 인벤에 있는 정보도 지워짐...
        CGUIInventoryRender.GetInstance.Init();

        // 용병들 화면 정리
        cRegistSoldier.GetInstance.AllDeleteData();
        CGUIInventoryMngr.GetInstance.SkillClear();

        CBuffManager.GetInstance.Release();

        CMessengerManager.GetInstance.ResetMessanger();

        CMercenaryCollectionDataManager.GetInstance.Release();
        CEquipCollectionDataManager.GetInstance.Release();

        CChatManager.GetInstance.Release();

        CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk = true;

        // Bonus card fields are returned to fixed defaults: check count 1, state 2, expiry 0.
        CPlayerManager.GetInstance.Mem30BonusCardCheckCount = 1;
        CPlayerManager.GetInstance.Mem30BonusCardState = 2;
        CPlayerManager.GetInstance.Mem30BonusCardExpireTime = 0;

        CUI_ConnectManager.Getinstance.MemPassLogOutPCCheck = true;

        CLoadCharacterManager.GetInstace.MemEquipDataFlag = false;

        // 기타
        FrmClient.GetInstance.Close();
        CGUILoginManager.Getinstance.ConnectMyServer("0", "0", "0");

        FrmClient.GetInstance.MemUIConnectionFrinedState = FrmClient.eUIConnectionFrinedState.NONE;
    }

    /// <summary>
    /// Matches the popup callback signature. It sets the shared MemLogout to false and removes all
    /// objects and NPCs, releases the battle UI effects, starts a fade-in and then runs the full
    /// LogOutRelease.
    /// </summary>
    public void MoveLogout(GameObject obj, object date_)
    {
        MemLogout = false;

        AllObjectManager.GetInstance.AllRemoveObject();
        AllObjectManager.GetInstance.AllRemoveNPC();

        CBattleUIEffectManager.GetInstance.Realese();

        CFadeInOutManager.GetInstance.FadeIn();
        LogOutRelease();
    }

    /// <summary>
    /// Quits immediately without closing the popup first, unlike OkDelegate.
    /// </summary>
    protected void QuitPopup(GameObject obj_, object data)
    {
        Application.Quit();
    }

}
