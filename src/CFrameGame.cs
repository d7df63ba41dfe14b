/*
 * The game frame loads a zone in steps, sets up the scene, then runs per-frame managers.
 * PrevLoading is a small state machine: it returns false until its last step, and each call
 * advances at most one step. Initialize resets sound, fade flags and the packet type. Update runs
 * input, UI and trigger managers on every call. It runs NPC sign work only while fading is idle.
 * Once MemFadeIn2 is set, it processes "Board" event objects on each later call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using ObleBex;
using AsyncSocketSampleApp;

public partial class CFrameGame : CFrameBase
{
	/// <summary>
	/// This initializer runs when the frame is constructed, so a "SoundManager" object must already
	/// exist in the scene. If it is absent, GetComponent is called on null and throws.
	/// </summary>
	ObleBex.Soundmanager MemSoundManager = GameObject.Find("SoundManager").GetComponent<ObleBex.Soundmanager>();
	private const int MemMaxGhostCount = 3;

	private bool MemFadeIn;
	private bool MemFadeIn2;

	private float MemTimeWorld;

	private bool MemMoveZone;
	private float MemBattleOpenTime;

	public CFrameGame()
	{
		MemName = "Frame_Game";
		MemCreateCharName = "-tw";
		MemGamePrevState = 0;
	}

	private int MemLevel = 1;

	/// <summary>
	/// This is the PrevLoading step index: 0 loads the zone bundle, 1 builds the main UI and 2
	/// waits for open UI windows to close.
	/// </summary>
	protected int MemGamePrevState;
	public override bool PrevLoading()
	{
		base.PrevLoading();
		switch (MemGamePrevState)
		{
		case 0:
			// The returned value must equal exactly 1.0f to move to step 1. Any other value, such
			// as 0.5f, keeps the state at 0, so the next call loads again.
			float MemAssetBundleTerm = CMapLoadManager.GetInstance.CreateZoneBundle();
			if (MemAssetBundleTerm == 1.0f)
				MemGamePrevState = 1;
			break;
		case 1:
			CNGUIMngr.GetInstance.InitMainUI();
			MemGamePrevState = 2;
			break;
		case 2:
			// Step 2 reports loading done only when no UI windows remain open. Until then it
			// updates the UI each call.
			if(CNGUIMngr.GetInstance.GetOpenUIListCnt() > 0)
				CNGUIMngr.GetInstance.Update();
			else
				return true;
			break;
		}
		return false;
	}

	public override void Initialize()
	{
		if (null != CWorldBossManager.GetInstance.MemMainCam)
		{
			CWorldBossManager.GetInstance.MemMainCam.enabled = true;
		}

		RenderSettings.ambientLight = CMapDataManager.GetInstance.MemZone.FogAmbient;

		// Sound data is cleared before CreateObjBundle and rebuilt after it.
		MemSoundManager.DeleteSoundData();

		CMapLoadManager.GetInstance.CreateObjBundle();

		MemSoundManager.SetSoundData();
		MemSoundManager.IntroSoundOff();
		MemSoundManager.AllSoundVolumeUp(4.0f);		
		CBattleUIEffectManager.GetInstance.Initialize();
		base.Initialize();

		CQuestDataManager.GetInstance.ZoneMoveInit();
			
		MemFadeIn= false;
		MemFadeIn2 = false;

		MemTimeWorld = 0.0f;
		FrmClient.GetInstance.MemBreakMessage = true;
		GameObject MageEffet = GameObject.Find("ObleBex_Effect");
		if (null != MageEffet)
			MageEffet.SetActive(false);

		CSettingManager.GetInstance.SetFrameChange();

		// The packet type is set only when it differs from the game packet type.
		if(FrmClient.GetInstance.GetPacketType() != (int)FrmClient.PACKET_TYPE.PT_GAMEPACKET)
			FrmClient.GetInstance.SetPacketType((int)FrmClient.PACKET_TYPE.PT_GAMEPACKET);		
	}

	public override void Update()
	{
		CBattleUIEffectManager.GetInstance.Update();
		CKeyDownManager.GetInsyance.KeyDownUpdate();
		if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
		{
			CGUIMainStatus MainStatus = CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus;
			if (MainStatus != null)
				(MainStatus).Update();
		}
		// This block runs only while the fade manager is idle. Zone types 3 and 4 skip the NPC
		// sign update.
		if (CFadeInOutManager.GetInstance.MemState == CFadeInOutManager.EState.EIdle)
		{
			if (CMapDataManager.GetInstance.MemZone.Type != 3 && CMapDataManager.GetInstance.MemZone.Type != 4)
			{
				CNpcSignManager.GetInstance.Update(); 
			}

			if (!MemFadeIn)
			{
				MemTimeWorld += Time.deltaTime;
				if (0.99f < MemTimeWorld)
				{
				}
			}

			if (!MemFadeIn2)
			{
				foreach (KeyValuePair<int, QuestState> arg in CQuestDataManager.GetInstance.MemMyQuest)
				{
					if (arg.Value.state == QuestState.QStateType.Success)
					{
						if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(arg.Key) == true)
						{
							if( CQuestDataManager.GetInstance.MemBaseData[arg.Key].Type == 3 )
								break;
						}
					}
				}
				// The flag is set on the first idle frame and never cleared here. From then on,
				// FadeInSuccess_Init runs every frame, even while fading.
				MemFadeIn2 = true;
			}
		}
		if (MemFadeIn2)
		{
			FadeInSuccess_Init();
		}

		base.Update();
		CTriggerManager.GetInstance.FrameMove();
	}	

	void FadeInSuccess_Init()	//페이드인 호출될때 실행, 호출될때마다 실행
	{
		List<IMapObject> findNpcInfo = CMapDataManager.GetInstance.FindNpcInfo();
		// A null NPC list skips all board handling for this frame.
		if (null == findNpcInfo)
		{
			return;
		}

		//해당Npc근처에 팻말오픈
		List<IMapObject> myNpcSignBoard = CMapDataManager.GetInstance.FindEventObj();
		foreach (IMapObject tempMapObject in myNpcSignBoard)
		{
			// MemNickOpen keeps each "Board" object from being handled again on later frames.
			if (tempMapObject.MemNickOpen == false)
			{
				if (null != tempMapObject.MyObj && "Board" == tempMapObject.MyObj.name)
				{
					BoardNickName(tempMapObject.MyObj);
					tempMapObject.MemNickOpen = true;
				}
			}
		}
	}

	void OpenInven(GameObject obj_, object data_)
	{
		(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
 		(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).Close();		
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

		CPopupManager.GetInstance.PopupClose();
	}

	protected void BoardNickName(GameObject gameObj_)
	{
	}
}
