/*
 * Runs a dungeon battle frame. Initialize registers the battle UI windows and turns on the shared
 * battle flags, Update drives the camera manager each frame, and Release turns the flags off and
 * saves the auto-play setting. Pausing works by storing Time.timeScale in MemOldTimeScale, setting
 * it to zero and opening the stop window. GameContinue, the stop window's buttons and application
 * resume use that stored value and MemPauseFalg to enter or leave the pause. Initialize must run
 * before any pause path, because it binds the stop window's button handler.
 */
using UnityEngine;
using System;
using ServerModule;


using System.Net.Sockets;
using System.Xml.Serialization;


using ObleBex;


using AsyncSocketSampleApp;

public class CFrameDungeon : CFrameGame
{
    /// <summary>
    /// Holds the time scale from just before the last pause, so resuming can put it back.
    /// </summary>
    float MemOldTimeScale;

    public bool MemInitCheck = false;

    CUIBattleStopWindow MemBattleStopWindow = null;

    /// <summary>
    /// True while this frame has the game paused. GameContinue checks it to decide whether to
    /// resume or to pause.
    /// </summary>
    bool MemPauseFalg = false;

    public CFrameDungeon()
    {
        MemName = "Frame_Battle";

        MemBattleStopWindow = new CUIBattleStopWindow();
    }

    public override bool PrevLoading()
    {
        return base.PrevLoading();
    }

    public override void Initialize()
    {
        CNGUIMngr.GetInstance.Init();

        base.Initialize();

        // Empties the shared object registry, so SetTeamBuff only sees objects added after this
        // frame starts.
        AllObjectManager.GetInstance.MemObjectList.Clear();

        {
            CNGUIMngr.GetInstance.SetUIClass("Battle_Stop", MemBattleStopWindow);
            CNGUIMngr.GetInstance.InitSubGUI("Battle_Stop");

            // Binds EvtUIMenuClick as the handler for the stop window's buttons.
            MemBattleStopWindow.InitData(EvtUIMenuClick);
        }

        // Marks a dungeon as active for other managers. Release clears the network and battle GUI
        // flags again.
        LED_Mngr.GetInstance.OpenCheck = true;
        AsyncSocketSampleApp.FrmClient.GetInstance.MemDungeonOn = true;
        CNGUIMngr.GetInstance.MemOpenBattleGUI = true;

        CGameCameraManager.GetInstance.Clear();

        {
            // The window is opened and initialized only when SetUIClass returns true.
            if (CNGUIMngr.GetInstance.SetUIClass("MainTopLeftWin", new CGUIMainLeft()))
            {
                CGUIMainLeft Class_ = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainLeft>("MainTopLeftWin");
                Class_.Init();
            }
        }

        {
            if (CNGUIMngr.GetInstance.SetUIClass("Chat_OneLineWin", new CUI_Chatting_OneLine()))
            {
                CUI_Chatting_OneLine Class1_ = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Chatting_OneLine>("Chat_OneLineWin");
                Class1_.Init();
            }

            CNGUIMngr.GetInstance.SetUIClass("ChattingWin", new CNGUIChatPanel_New(), 2, UIAnchor.Side.Center);

            //// 유저 정보 그룹 윈도우
            CNGUIMngr.GetInstance.SetUIClass("UserInfoGroupWin", new CGUI_UserInfoGroupWin(), 1, UIAnchor.Side.Center);
        }

        CNGUIMngr.GetInstance.SetUIClass("InfoPopupWin", new CGUIInfoPopup(), 1, UIAnchor.Side.Center); // 정보 표시(보석 등)
    }
    public override bool Release()
    {
        //드래곤일때 카메라 nearclip 원래대로
        CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = 0.3f;

        {
            if (MemBattleStopWindow != null)
            {
                MemBattleStopWindow = null;
            }
        }

        // Saves auto-play as 1 or 0 under the key "Auto".
        if (CPlayerManager.GetInstance.MemIsAuto)
        {
            PlayerPrefs.SetInt("Auto", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("Auto", 0);
            PlayerPrefs.Save();
        }

        CNGUIMngr.GetInstance.MemOpenBattleGUI = false;
        AsyncSocketSampleApp.FrmClient.GetInstance.MemDungeonOn = false;

        CGameCameraManager.GetInstance.Clear();

        return base.Release();
    }

    public override void Update()
    {
        base.Update();

        CGameCameraManager.GetInstance.Update();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();

    }

    public override void UpdateEvent(object kind_, object data_)
    {
        switch (kind_.ToString())
        {
            case "DungeonPause":
                {
                    // Skips the pause if the stop window is already open. Otherwise a second pause
                    // would save 0 into MemOldTimeScale, and resuming would leave the game frozen.
                    if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("Battle_Stop") == false)
                    {
                        MemOldTimeScale = Time.timeScale;
                        Time.timeScale = 0.0f;

                        MemBattleStopWindow.Open();
                        MemPauseFalg = true;
                    }
                }
                break;
        }

        // The base class still gets every event, DungeonPause included.
        base.UpdateEvent(kind_, data_);
    }

    public override bool NetRecivePacket(CNewMassage message_)
    {
        switch (message_.MemPacket)
        {
            // These three object notifications are taken here and return true without reaching the
            // base handler.
            case PACKET.X2G_WD_ENTER_OBJECT_NTF:
            case PACKET.X2G_WD_ALL_OBJECT_NTF:
            case PACKET.X2G_WD_LEAVE_OBJECT_NTF:
                return true;
        }

        return base.NetRecivePacket(message_);
    }

    public void GameContinue()
    {
        // When paused, this restores the saved time scale and closes the window. When not paused,
        // it raises a DungeonPause event instead.
        if (MemPauseFalg == true)
        {
            Time.timeScale = MemOldTimeScale;
            MemBattleStopWindow.Close();
            MemPauseFalg = false;
        }
        else
        {
            MemFucUpdateEvent("DungeonPause", null);
            MemPauseFalg = true;
        }
    }

    void EvtUIMenuClick(GameObject obj_, object data_)
    {
        if (obj_.gameObject.name.Equals("Btn_Play"))
        {
            Time.timeScale = MemOldTimeScale;
            MemBattleStopWindow.Close();
            MemPauseFalg = false;
        }
        else if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < eTutorial.GOTO_OPTION)
        {
            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(936));
        }
        else if (obj_.gameObject.name.Equals("Btn_X"))
        {
            MemBattleStopWindow.Close();
            Time.timeScale = MemOldTimeScale;

            // Restores time before ending the battle, so the end sequence does not run at a time
            // scale of zero.
            UpdateEvent("BattleImmediatelyEnd", null);
        }
        else if (obj_.gameObject.name.Equals("Btn_System"))
        {
            // 설정 창 액티브
            CNGUI_Setting Class_ = new CNGUI_Setting();
            CNGUIMngr.GetInstance.SetUIClass("GUI_SettingWin", Class_);
            Class_.Init();

            CNGUIMngr.GetInstance.OpenGUI("GUI_SettingWin");
        }
    }

    protected void SetTeamBuff()
    {
        // Gives every passive in the team buff list to each live object on team 0 that has object
        // data. For example, 2 passives and 3 such objects make 6 AddPassiveSkill calls.
        for (int i = 0; i < CTeamBuffManager.GetInstance.MemMyPassiveList.Count; i++)
        {
            CPassiveSkill PassiveSkillData = CTeamBuffManager.GetInstance.MemMyPassiveList[i];
            if (null == PassiveSkillData)
                continue;

            foreach (CZoneBattle ZoneBattle in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                if (null == ZoneBattle)
                    continue;

                if (ZoneBattle.GetTotalHP() <= 0.0f)
                    continue;

                if (ZoneBattle.MemObjectData == null)
                    continue;

                if (ZoneBattle.MemTeam != 0)
                    continue;

                ZoneBattle.AddPassiveSkill(10000, PassiveSkillData);
            }
        }
    }

    public override bool ReciveEvent(eEventFRAME eventtype_, params object[] data)
    {
        switch (eventtype_)
        {
            // An application pause is only acknowledged. On resume, the battle is paused behind
            // the stop window, using the same guard as DungeonPause.
            case eEventFRAME.APPLICATION_PAUSE_ON: return true;
            case eEventFRAME.APPLICATION_PAUSE_OFF:
                {
                    if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("Battle_Stop") == false)
                    {
                        MemOldTimeScale = Time.timeScale;
                        Time.timeScale = 0.0f;

                        MemBattleStopWindow.Open();
                        MemPauseFalg = true;
                    }

                    return true;
                }
        }

        // Any other event is reported as not handled.
        return false;
    }
}
