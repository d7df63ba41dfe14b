/*
 * Handles zone changes for the game frame. It registers characters sent by the server as zone
 * players and wraps the fade manager in steps that return a bool. It also clears the map, sound,
 * speech bubbles and status panel before switching to a loading frame. EnterFrameRankBattle queues
 * fade-out, fade-update and load steps on MemFucActionList. MemMoveZone guards that queue, so a
 * second call while a move is pending queues nothing, and the load step clears the flag again.
 * Release resets camera components, calls base release, removes all objects and NPCs, and releases
 * the notice windows.
 */
using UnityEngine;
using AsyncSocketSampleApp;
using ObleBex;
using System.Collections.Generic;

public partial class CFrameGame : CFrameBase 
{
	/// <summary>
	/// Builds one CZonePlayer per entry, filling a new CPlayerCharacter from the packet's ID,
	/// nickname, title, code, action and level. Every entry goes to AllObjectManager, but an entry
	/// reaches CLoadCharacterManager only when its ID is new.
	/// </summary>
	protected void SetWorldEnterObject(List<_stZoneCharData> objlist_)
	{
		for(int i = 0; i < objlist_.Count; ++i)
		{
			_stZoneCharData _data = objlist_[i];

			CZonePlayer player = new CZonePlayer();
			player.MemObjectData = new CPlayerCharacter();
			player.MemObjectData.MemID = _data.charpk;
			player.MemObjectData.MemNickName = _data.nickname_;
			player.MemObjectData.MemTitleCode = _data.titlecode;
			player.MemObjectData.MemObjectCode = _data.charcode_;
			player.MemObjectData.MemAction = (eACTION_STATE)_data.action_;
			player.MemObjectData.SetLevel( _data.level_);

			// The as-cast gets back the CPlayerCharacter created above, so playerdata is not null
			// here.
			CPlayerCharacter playerdata = player.MemObjectData as CPlayerCharacter;
			playerdata.equipitemdata_ = _data.equipitemdata_;

			player.MemCurrentPosition = CConvertVector.VectorToServer( _data.currentpos_.x_ , _data.currentpos_.y_ , _data.currentpos_.z_ );
			// Position goes through CConvertVector.VectorToServer, while the forward vector is
			// built directly with its z component negated.
			player.MemForward = new Vector3(_data.forward_.x_, _data.forward_.y_, -_data.forward_.z_); 

			AllObjectManager.GetInstance.UpdateObject( player );
			// The ID is cast to ulong to match MemPlayerID. If the same charpk appears twice, in
			// one list or across calls, the player is added to the loader only once.
			if( false == CLoadCharacterManager.GetInstace.MemPlayerID.Contains( (ulong)player.MemObjectData.MemID))
			{
				CLoadCharacterManager.GetInstace.PlayerAdd(player);
				CLoadCharacterManager.GetInstace.MemPlayerID.Add((ulong)player.MemObjectData.MemID);
			}
				
		}
	}

	protected bool FadeInStart( )
	{
		CFadeInOutManager.GetInstance.FadeIn( );

		return true;
	}

	protected bool FadeOutStart( )
	{
		CFadeInOutManager.GetInstance.SetFadeOut( );

		return true;
	}
	protected bool FadeUpdate( )
	{
		return CFadeInOutManager.GetInstance.Update( );
	}

	protected bool FadeDellete( )
	{
		CFadeInOutManager.GetInstance.Delete();

		return true;
	}

	/// <summary>
	/// Only the map, bubbles, sound and status panel are cleared before the frame change. Objects
	/// are removed later in Release.
	/// </summary>
	protected bool LoadFrameZone( )
	{
		CMapDataManager.GetInstance.DeleteMap();
		CspeechBubbleManager.Getinstance.SpeechbubbleClear();
		
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().DeleteSoundData();

		if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
		{
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClearPanel();
		}

		// The default CFrameLoad constructor is used here, while the world boss and rank battle
		// paths pass an eLOAD_KIND.
		CFrameManager.GetInstance.ChangeFrame( new CFrameLoad() );

		MemMoveZone = false;
		
		return true;
	}

	/// <summary>
	/// Adds frame time to a timer and returns true once it reaches 2 seconds, then resets it. At 60
	/// fps this takes about 120 calls.
	/// </summary>
	bool BattleOpen()
	{
		MemBattleOpenTime +=Time.deltaTime;
		
		if(2.0f <= MemBattleOpenTime)
		{
			MemBattleOpenTime = 0.0f;
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Unlike the other load steps, this one changes no frame, clears no UI or speech bubbles, and
	/// leaves MemMoveZone unchanged.
	/// </summary>
	bool LoadFrameZoneBattle()
	{
		CMapDataManager.GetInstance.DeleteMap();

		GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().DeleteSoundData();

		return true;
	}

	bool LoadFrameWorldBoss()
	{
		CMapDataManager.GetInstance.DeleteMap();
		CspeechBubbleManager.Getinstance.SpeechbubbleClear();

		GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().DeleteSoundData();

		if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
		{
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClearPanel();
		}

		CFrameManager.GetInstance.ChangeFrame( new CFrameLoad(CFrameLoad.eLOAD_KIND.WORLDBOSS) );

		MemMoveZone = false;
		
		return true;
	}

	public void EnterFrameRankBattle()
	{
		if(MemMoveZone == false)
		{
			MemMoveZone = true;
			
			MemFucActionList.AddNewFunList( new CFucActionList.FUC_ACTION(this.FadeOutStart) );
			MemFucActionList.AddNewFunList( new CFucActionList.FUC_ACTION(this.FadeUpdate) );
			MemFucActionList.AddNewFunList( new CFucActionList.FUC_ACTION(this.LoadFrameRankBattle) );
		}
		
		// This runs on every call, even when a move was already pending and nothing was queued.
		FrmClient.GetInstance.MemBreakMessage = false;
	}

	bool LoadFrameRankBattle()
	{
		CMapDataManager.GetInstance.DeleteMap();
		CspeechBubbleManager.Getinstance.SpeechbubbleClear();
		
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);
		GameObject.Find("SoundManager").GetComponent<Soundmanager>().DeleteSoundData();
		
		if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
		{
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClearPanel();
		}

		CFrameManager.GetInstance.ChangeFrame( new CFrameLoad(CFrameLoad.eLOAD_KIND.RANKBATTLE) );
		
		MemMoveZone = false;
		
		return true;
	}

	public override bool Release()
	{
		CTownCameraSetting stTown = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<CTownCameraSetting>();
		if(null != stTown)
		{
			GameObject.Destroy(stTown);
		}

		// Whether or not one already existed, the camera ends up with a newly added CCameraZoom.
		// An existing component is destroyed through Unity's deferred Destroy before the new one
		// is added.
		CCameraZoom stZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<CCameraZoom>();
		if(null == stZoom)
		{
			stZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent<CCameraZoom>();
		}
		else
		{
			GameObject.Destroy(stZoom);
			stZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent<CCameraZoom>();
		}

		base.Release();

		AllObjectManager.GetInstance.AllRemoveObject();
		AllObjectManager.GetInstance.AllRemoveNPC();

		CBattleUIEffectManager.GetInstance.Realese();

		if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NoticeWin"))
		{
			(CNGUIMngr.GetInstance.MemGUIList["NoticeWin"] as CNGUI_Notice).Release();
		}

		if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("BattleNoticeWin"))
		{
			(CNGUIMngr.GetInstance.MemGUIList["BattleNoticeWin"] as CNGUI_Notice).Release();
		}

		return true;
	}
}
