/*
 * Runs one normal dungeon run. It first loads the zone and battle UI over several calls of
 * PrevLoading. It then builds battle objects for the player and up to three mercenary slots, and
 * runs queued step functions in order: object setup, fade, a one-second ready wait, the start
 * effect, an optional start scenario, then moving into position and starting each wave. Battle-end
 * events from the battle manager queue either the next wave or the clear or fail flow. Reward and
 * quest packets update clear data and experience, and unlock the clear scenario check. A small
 * state value tracks the ten-second wait for the zone reward reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ServerModule;
using ServerNet.Protocol.Tcp;
using AsyncSocketSampleApp;
namespace ObleBex
{
	public class CFrameNormalDungeon : CFrameDungeon
	{
		/// <summary>
		/// Incremented for each object set up in one pass of ProgressCreateChar; reset to 0 in
		/// Initialize and at the end of that pass.
		/// </summary>
		int MemCreateCharCount = 0;
		/// <summary>
		/// Absolute Time.time deadline, set one second after object setup; ProgressReady holds the
		/// queue until it has passed.
		/// </summary>
		float MemReadyTime = 0.0f;
		/// <summary>
		/// A tutorial or normal battle manager, chosen in the constructor. Release and
		/// BattleImmediatelyEnd set it to null, so Update and NetRecivePacket check for null before
		/// using it.
		/// </summary>
		CBattleManager MemBattleManager = null;
		/// <summary>
		/// Each PopAutoData call returns the next set of positions, indexed by battle order (0 for
		/// the player, 1 to 3 for mercenary slots). CreateCharacter pops the first set and each
		/// ProgressStartMove pops the next.
		/// </summary>
		CDungeonAutoMove MemDungeonAutoMove = null;
		/// <summary>
		/// Holds one entry per monster wave; ProgressBattleStart pops the next wave, and on
		/// BattleEnd IsEmpty decides whether another wave follows.
		/// </summary>
		CDungeonMonsterPosList MemDungeonMonsterPosList = null;
		CUIDungeonStartEffect MemDungeonStartEffect = null;
		

		/// <summary>
		/// Quest code picked by ScenarioCheck or ClearScenarioCheck and passed to the talk UI in
		/// ScenarioSetting.
		/// </summary>
		int MemScenarioCode = 0;
		/// <summary>
		/// Running count of arrivals reported by UpdateDungeonMove; reset to 0 once it equals the
		/// number of objects.
		/// </summary>
		int MemMoveDestCnt = 0;
		

		/// <summary>
		/// Seconds to wait for the zone reward reply before the timeout popup opens.
		/// </summary>
		const float MemZoneRewordTimeMax = 10.0f;
		/// <summary>
		/// Seconds spent waiting in state 1, summed from frame time with the time scale divided
		/// out.
		/// </summary>
		float MemZoneRewordTime = 0.0f;
		/// <summary>
		/// 0 means not waiting, 1 means the reward request is sent and the timer runs, 2 means
		/// timed out (a later reply is ignored), 3 means the reply was handled.
		/// </summary>
		int MemCheckZoneRewordState = 0;

		/// <summary>
		/// Set when a zone reward reply or quest update reply arrives; ClearScenarioCheck waits on
		/// it so quest states are current before it looks for a clear scenario.
		/// </summary>
		bool MemIsCheckSinario = false;

		/// <summary>
		/// Players whose tutorial step is below 4 get the tutorial battle manager. For example, a
		/// step of 3 gives TutorialState 1 and a CTutorialBattleMgr, while 4 or more keeps 0 and a
		/// plain CBattleManager. Both report back through UpdateEvent.
		/// </summary>
		public CFrameNormalDungeon()
		{
			MemName = "Frame_Battle";
			MemCreateCharName = "-dg";
			MemDungeonAutoMove = new CDungeonAutoMove();
			MemDungeonMonsterPosList = new CDungeonMonsterPosList();

			int TutorialState = 0;

			if((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 4)
			{
				TutorialState = 1;
			}

			switch(TutorialState)
			{
			case 0:
				MemBattleManager = new CBattleManager(UpdateEvent);
				break;	
			case 1:
				MemBattleManager = new CTutorialBattleMgr(UpdateEvent);
				break;
			}

			MemDungeonStartEffect = new CUIDungeonStartEffect();
		}

		// 로딩전 처리
		public override bool PrevLoading()
		{
			// Four-stage loader driven by MemGamePrevState: fade in, zone bundle, battle UI
			// textures, then battle prefabs. It returns false until the last stage succeeds, then
			// resets the state to 0 so a later load starts from the fade again.
			switch(MemGamePrevState)
			{
			case 0:
				CFadeInOutManager.GetInstance.FadeIn();
				MemGamePrevState = 1;
				break;
			case 1:
				// Advances only when CreateZoneBundle returns exactly 1.0f; any other value
				// repeats this stage.
				if(CMapLoadManager.GetInstance.CreateZoneBundle() == 1.0f)
				{
					MemGamePrevState = 2;
				}
				break;
			case 2:
				if(CNGUIMngr.GetInstance.BattleUiLoadTexture() == true)
				{
					MemGamePrevState = 3;
				}
				break;
			case 3:
				if(CNGUIMngr.GetInstance.CreateBattlePrefab() == true)
				{
					MemGamePrevState = 0;
					return true;
				}
				break;
			}

			return false;
		}
		// 프레임 시작전 처리
		public override void Initialize()
		{
			// InitData must run before CreateCharacter, because CreateCharacter pops the first
			// position set from the freshly initialised auto move data.
			base.Initialize();

			InitData();

			MemBattleManager.Initialize();

			// Tower runs show only the zone name; other runs also show a wave counter, so a list
			// of 3 waves shows "1/3".
			if(true == CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
			{
				MemBattleManager.SetDungeonText(CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
			}
			else
			{
				MemBattleManager.SetDungeonText("1/" + MemDungeonMonsterPosList.GetMaxWaveText(),
				                                CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
			}

			MemDungeonStartEffect.Initialize();
			
			// Objects are built and registered here, while their game objects are set up later by
			// the queued ProgressCreateChar step.
			CreateCharacter();

			MemCreateCharCount = 0;

			// The queue order sets the start sequence: set up objects, finish the fade, wait the
			// ready second, play and wait out the start effect, then ScenarioCheck appends the
			// rest.
			MemFucActionList.AddNewFunList(ProgressCreateChar);
			MemFucActionList.AddNewFunList(FadeUpdate);
			MemFucActionList.AddNewFunList(ProgressReady);
			MemFucActionList.AddNewFunList(MemDungeonStartEffect.PlayAnimation);
			MemFucActionList.AddNewFunList(MemDungeonStartEffect.IsPlayAnimation);
			MemFucActionList.AddNewFunList(ScenarioCheck);

			// Ambient light is taken from the zone data, while the fog values flow the other way,
			// from RenderSettings into the zone record.
			RenderSettings.ambientLight = CMapDataManager.GetInstance.MemZone.FogAmbient;
			CClearItemData.GetInstance.SetMemDungeonClear(false);

			// Registers the clear window under "ClearWin"; DungeonClear later looks it up by that
			// key and casts it back.
			CUI_DungeonClear UIClear = new CUI_DungeonClear();
			CNGUIMngr.GetInstance.SetUIClass("ClearWin", UIClear);
			CSettingManager.GetInstance.SetFrameChange();

			CMapDataManager.GetInstance.MemZone.FogColor = RenderSettings.fogColor;
			CMapDataManager.GetInstance.MemZone.FogDensity = RenderSettings.fogDensity;
			CMapDataManager.GetInstance.MemZone.FogStartDistance = RenderSettings.fogStartDistance;
			CMapDataManager.GetInstance.MemZone.FogEndDistance = RenderSettings.fogEndDistance;
			
			// Clears any reward wait left from an earlier run, so the timer in Update stays off
			// until the last wave is won.
			MemCheckZoneRewordState = 0;
		}

		void InitData()
		{
			MemDungeonAutoMove.Initialize();
			MemDungeonMonsterPosList.Initialize();
		}

		/// <summary>
		/// Looks for a quest in Success state whose code has scenario data for the current zone
		/// with spot DGSTART. The first match in dictionary enumeration order is used. With a match
		/// it queues the talk, and ScenarioEnd queues the move and battle steps afterwards; without
		/// one those steps are queued directly. Either way it returns true at once.
		/// </summary>
		bool ScenarioCheck()
		{
	
				foreach(KeyValuePair<int, QuestState> data in CQuestDataManager.GetInstance.MemMyQuest)
				{
					if(data.Value.state == QuestState.QStateType.Success)
					{
						if(CScenarioManager.GetInstance.MemBaseData.ContainsKey(data.Value.code) == true)
						{
							if(CScenarioManager.GetInstance.MemBaseData[data.Value.code].MemDungeonNum == CMapDataManager.GetInstance.MemZone.ID)
							{
								if(CScenarioManager.GetInstance.MemBaseData[data.Value.code].MemScenarioSpot == CScenarioData.eScenarioSpot.DGSTART)
								{
									MemScenarioCode = data.Value.code;
									
									MemFucActionList.AddNewFunList(ScenarioSetting);
									MemFucActionList.AddNewFunList(ScenarioPlay);
									MemFucActionList.AddNewFunList(ScenarioEnd);
									return true;
								}
							}
						}
					}
				}

			
			MemFucActionList.AddNewFunList(ProgressStartMove);
			MemFucActionList.AddNewFunList(ProgressMove);
			MemFucActionList.AddNewFunList(ProgressBattleStart);
			return true;
		}
		
		/// <summary>
		/// Returns false and keeps waiting until a reward or quest reply has set MemIsCheckSinario.
		/// After that it either opens the clear window or queues a DGCLEAR scenario for the current
		/// zone, followed by ClearScenarioEnd.
		/// </summary>
		bool ClearScenarioCheck()
		{
			if(MemIsCheckSinario == false)
			{
				return false;
			}

			// The flag is set below when a clear scenario is chosen, so once it is true a later
			// check goes straight to the clear window.
			if(true == CScenarioManager.GetInstance.MemClientScenarioFlag)
			{
				DungeonClear(true);
				return true;
			}
			
			foreach(QuestState data in CQuestDataManager.GetInstance.MemMyQuest.Values)
			{
				if(data.state == QuestState.QStateType.Success)
				{
					if(CScenarioManager.GetInstance.MemBaseData.ContainsKey(data.code) == true)
					{
						if(CScenarioManager.GetInstance.MemBaseData[data.code].MemDungeonNum == CMapDataManager.GetInstance.MemZone.ID)
						{
							if(CScenarioManager.GetInstance.MemBaseData[data.code].MemScenarioSpot == CScenarioData.eScenarioSpot.DGCLEAR)
							{
								CScenarioManager.GetInstance.MemClientScenarioFlag = true;
								MemScenarioCode = data.code;
								
								MemFucActionList.AddNewFunList(ScenarioSetting);
								MemFucActionList.AddNewFunList(ScenarioPlay);
								MemFucActionList.AddNewFunList(ClearScenarioEnd);
								return true;
							}
						}
					}
				}
			}
			
			DungeonClear(true);
			return true;
		}

		/// <summary>
		/// Starts the talk UI for MemScenarioCode on the ScenarioTalk object under UI camera 0, and
		/// publishes it through CNGUIMngr so the scenario code can reach it.
		/// </summary>
		bool ScenarioSetting()
		{
			GameObject Scenariotalk = CNGUIMngr.GetInstance.GetUICamera(0).transform.FindChild("Anchor-Center/ScenarioTalk").gameObject;
			
			if(null != Scenariotalk)
			{
				CNGUIMngr.GetInstance.MemScenarioFlag = true;
				CGUIScenarioTalk Scenario = new CGUIScenarioTalk();
				CNGUIMngr.GetInstance.MemScenario = Scenario;
				Scenario.Init(Scenariotalk,MemScenarioCode);
				return true;
			}
			return false;
		}
		
		bool ScenarioPlay()
		{
			// Holds the queue until the scenario manager reports that the talk has ended.
			if(CScenarioManager.GetInstance.MemScenarioEndFlag == true)
			{
				return true;
			}//대화 끝났는지 체크
			return false;
		}
		
		/// <summary>
		/// Resumes the normal start by queuing the move and first battle steps that ScenarioCheck
		/// skipped when it chose a scenario.
		/// </summary>
		bool ScenarioEnd()
		{
			MemFucActionList.AddNewFunList(ProgressStartMove);
			MemFucActionList.AddNewFunList(ProgressMove);
			MemFucActionList.AddNewFunList(ProgressBattleStart);
			
			return true;
		}
		
		bool ClearScenarioEnd()
		{
			DungeonClear(true);
			return true;
		}

		/// <summary>
		/// Builds the player's battle object from player data, equipped items and chosen skills, at
		/// auto move entry 0. It then builds one mercenary per further entry from registered slots
		/// 1 to 3 and registers all of them with AllObjectManager. An empty slot gets only a bare
		/// placeholder object.
		/// </summary>
		public void CreateCharacter()
		{
			List<CDungeonAutoMoveData> AutoMoveData = MemDungeonAutoMove.PopAutoData();

			CZoneBattleMyChar Player = new CZoneBattleMyChar();
			
			CCharacterData PlayerCharData = COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
			
			if(null != PlayerCharData)
			{
				Player.MemObjectData = CPlayerManager.GetInstance.MyPlayerData;
				Player.MemTeam			= eBattleTeam.MY;
				Player.MemBattleOrder = 0;
				Player.MemJobCode		= (ushort)CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
				// Index 0 of the first position set is the player's start; mercenaries use the
				// index equal to their battle order.
				Player.MemCurrentPosition = AutoMoveData[0].MemStartPosition;
				Player.MemForward = AutoMoveData[0].MemStartForward;
				Player.SetAbilityData(PlayerCharData, Player.MemObjectData.GetLevel());

				// Each equipped item adds its ability values to the player on top of the base
				// stats set just above.
				int ItemCount = CGUIInventoryMngr.GetInstance.GetMyEquipItems().Count();
				for(int i = 0; i < ItemCount; ++i)
				{
					Player.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetMyEquipItem(i));
				}
				
				MemBattleManager.SetTeamUI(eBattleTeam.MY, 
				                           Player.MemBattleOrder,
				                           PlayerCharData.MemSmallUINumber,
				                           Player.MemObjectData.MemID,
				                           Player.MemObjectData.MemLevel,
				                           eMercenartRank.NONE,
				                           0,
				                           PlayerCharData.MemGeneralSkill,
				                           PlayerCharData.MemPuIncreaseAct);
				Player.MemGeneralAttack = PlayerCharData.MemGeneralSkill;
				Player.MemAttribute = PlayerCharData.MemAttribute;
				Player.MemAttributeValue = PlayerCharData.MemAttributeValue;
				// Two active skill slots, 0 and 1. An empty slot is skipped, so the UI slot index
				// follows i and may leave a gap.
				for(ushort i = 0; i < 2; ++i)
				{
					CSkillData skilldata = CGUIInventoryMngr.GetInstance.GetChoiceSkillData(i);
					
					if(null == skilldata)
					{
						continue;
					}
					
					Player.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)(skilldata.MemSkillCode),
					                                                               (ushort)(skilldata.MemProbSucesee),
					                                                               skilldata.MemIncreaseactTime));
					
					
					MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, 
					                                Player.MemBattleOrder,
					                                i,
					                                Player.MemObjectData.MemID,
					                                (ushort)skilldata.MemSkillCode,
					                                skilldata.MemIncreaseactTime,
					                                skilldata.MemImageNum);
				}
				
				// Two passive skill slots, with empty ones skipped in the same way.
				for(ushort i = 0; i < 2; ++i)
				{
					CPassiveSkill Passiveskill = CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(i);

					if(null == Passiveskill)
					{
						continue;
					}

					Player.MemMyPassiveSkillList.Add(Passiveskill);
				}

				CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(PlayerCharData.MemScaleType);

				if(null != effect)
				{
					// Final scale is the resolution ratio times the effect scale; for example 1.5
					// × 0.8 gives 1.2.
					Player.MemScaleSize = cResolution.GetInstance.GetComputRadio()*effect.MemScaleValue;
				}
			}
			
			
			// Registered mercenary slots 1, 2 and 3 go into array indexes 0 to 2, which is why the
			// loop below reads Mercenaries[i-1].
			CSoldierDataBase[] Mercenaries =  new CSoldierDataBase[3];
			Mercenaries[0] =  cRegistSoldier.GetInstance.GetData(1);
			Mercenaries[1] =  cRegistSoldier.GetInstance.GetData(2);
			Mercenaries[2] =  cRegistSoldier.GetInstance.GetData(3);
				
			AllObjectManager.GetInstance.UpdateObject(Player);
			
			int FriendMercenaryCode = -1;
			// Starts at 1 because entry 0 is the player; with four position entries, i runs 1 to
			// 3, one per mercenary slot.
			for(byte i = 1; i < AutoMoveData.Count; ++i)
			{
				CZoneBattleMercenary Mercenary = new CZoneBattleMercenary();
				
				// An empty slot still gets a placed game object so the move steps have something
				// to drive. It is stored under player ID + i; for example ID 1000 and i = 2 gives
				// key 1002.
				if(null == Mercenaries[i-1])
				{
					Mercenary.MemTeam			= eBattleTeam.MY;
					Mercenary.MemBattleOrder	= i;
					Mercenary.MemCurrentPosition = AutoMoveData[i].MemStartPosition;
					Mercenary.MemForward		= AutoMoveData[i].MemStartForward;
					Mercenary.MemCreateObjectState = CZoneObject.eCreatObjectState.None;
					Mercenary.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;
					Mercenary.MemGameObject = new GameObject("Player" + i);
					Mercenary.MemGameObject.transform.position = Mercenary.MemCurrentPosition;
					Mercenary.MemGameObject.transform.forward = Mercenary.MemForward;
					AllObjectManager.GetInstance.MemObjectList.Add((ulong)(Player.MemObjectData.MemID + i), Mercenary);
				}
				else
				{
					Mercenary.MemTeam				= eBattleTeam.MY;
					Mercenary.MemBattleOrder		= i;
					Mercenary.MemJobCode			= (ushort)Mercenaries[i-1].mercenaryBase_.MemJobCode;
					Mercenary.MemObjectData			= new CSummoner();
					
					CSummoner summoner = Mercenary.MemObjectData as CSummoner;
					
					// Mercenary IDs follow the same player ID + i scheme as the placeholders, so
					// each slot gets its own key next to the player.
					summoner.MemID					= Player.MemObjectData.MemID+i;
					summoner.MemObjectCode 			= (ushort)Mercenaries[i-1].mercenaryBase_.MemId;
					summoner.MemNickName 			= Mercenaries[i-1].mercenaryBase_.MemName;
					summoner.MemLevel 				= Mercenaries[i-1].level;
					summoner.MemEnchant 			= Mercenaries[i-1].enchant_;
					Mercenary.MemCurrentPosition	= AutoMoveData[i].MemStartPosition;
					Mercenary.MemForward			= AutoMoveData[i].MemStartForward;
					
					Mercenary.SetAbilityData(Mercenaries[i-1].mercenaryBase_, Mercenaries[i-1].level, Mercenaries[i-1].enchant_);
					
					
					
					CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(Mercenaries[i-1].mercenaryBase_.MemScaleType);
					
					if(null != effect)
					{
						Mercenary.MemScaleSize = cResolution.GetInstance.GetComputRadio()*effect.MemScaleValue;
					}
					
					// Equipment is chosen by the mercenary's slot value, not by its position i in
					// this loop.
					if(Mercenaries[i-1].slot_ == SoldierBaseData.eMercenaryPos.Slot1)
					{
						int itemcount = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
						for(int j = 0; j < itemcount; ++j)
						{
							Mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem((byte)j));
						}
					}
					else if(Mercenaries[i-1].slot_ == SoldierBaseData.eMercenaryPos.Slot2)
					{
						int itemcount = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
						for(int j = 0; j < itemcount; ++j)
						{
							Mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierTwoEquipItem((byte)j));
						}
					}
					else if(Mercenaries[i-1].slot_ == SoldierBaseData.eMercenaryPos.Slot3)
					{
						int itemcount = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
						for(int j = 0; j < itemcount; ++j)
						{
							Mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierThreeEquipItem((byte)j));
						}
					}
					
					AllObjectManager.GetInstance.UpdateObject(Mercenary);
					
					MemBattleManager.SetTeamUI(eBattleTeam.MY, 
					                           i,
					                           (int)Mercenaries[i-1].mercenaryBase_.MemTextureNumber, 
					                           summoner.MemID, 
					                           (byte)(Mercenaries[i-1].level), 
					                           Mercenaries[i-1].mercenaryBase_.MemRank, 
					                           (byte)Mercenaries[i-1].enchant_,
					                           Mercenaries[i-1].mercenaryBase_.MemGeneralAttack,
					                           Mercenaries[i-1].mercenaryBase_.MemIncreaseAct);
					
					Mercenary.MemGeneralAttack = Mercenaries[i-1].mercenaryBase_.MemGeneralAttack;
					Mercenary.MemAttribute = Mercenaries[i-1].mercenaryBase_.MemAttribute;
					Mercenary.MemAttributeValue = Mercenaries[i-1].mercenaryBase_.MemAttributeValue;
					// Skill codes come from the mercenary's base data; codes without skill data
					// are skipped, and j is the UI slot index.
					for(ushort j = 0; j < Mercenaries[i-1].mercenaryBase_.MemSkillList.Count; ++j)
					{
						CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(Mercenaries[i-1].mercenaryBase_.MemSkillList[j]);
						
						if(null == skilldata)
						{
							continue;
						}
						
						Mercenary.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)(skilldata.MemSkillCode),
						                                                                  (ushort)(skilldata.MemProbSucesee),
						                                                                  skilldata.MemIncreaseactTime));
						
						
						MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, 
						                                Mercenary.MemBattleOrder,
						                                j,
						                                (ulong)(summoner.MemID),
						                                (ushort)(Mercenaries[i-1].mercenaryBase_.MemSkillList[j]),
						                                skilldata.MemIncreaseactTime,
						                                skilldata.MemImageNum);
					}
					
					for(ushort j = 0; j < Mercenaries[i-1].mercenaryBase_.MemPassiveSkill.Count; ++j)
					{
						CPassiveSkill PassiveSkillData = COtherXMLParser.GetInstance.GetPassiveSkill(Mercenaries[i-1].mercenaryBase_.MemPassiveSkill[j]);
						
						if(null == PassiveSkillData)
						{
							continue;
						}
						
						Mercenary.MemMyPassiveSkillList.Add(PassiveSkillData);
					}

					Mercenary.MemPlayerData = summoner;
				}
				
				// When a rental user is set and rental info has an entry at i - 1, that entry is
				// attached as friend data with ID i. Its HP fills both the base and the max friend
				// HP; for example, i = 1 reads MemMercenaryInfo[0].
				if(CSoldierRentalManager.GetInstance.MemUserData.nickname != string.Empty)
				{
					if(null != CSoldierRentalManager.GetInstance.MemRentalMercenaryData)
					{
						if(null != CSoldierRentalManager.GetInstance.MemRentalMercenaryData.MemMercenaryInfo)
						{
							if(CSoldierRentalManager.GetInstance.MemRentalMercenaryData.MemMercenaryInfo.Count > (i-1))
							{
								CMercenaryData.MercenaryInfo RentalMercenary = CSoldierRentalManager.GetInstance.MemRentalMercenaryData.MemMercenaryInfo[i-1];

								Mercenary.MemFriendData = new CSummoner();
								Mercenary.MemFriendData.MemID					= i;
								Mercenary.MemFriendData.MemObjectCode 			= (ushort)RentalMercenary.GetMercenaryInfo().MemId;
								Mercenary.MemFriendData.MemNickName 			= RentalMercenary.GetMercenaryInfo().MemName;
								Mercenary.MemFriendBaseHP = RentalMercenary.GetMercenaryInfo().MemHp;
								Mercenary.MemFriendBaseMaxHP = RentalMercenary.GetMercenaryInfo().MemHp;
							}
						}
					}
				}
			}
			
			// FriendMercenaryCode is still -1 after the loop, so it only becomes set from the
			// rented friend mercenary's texture number.
			if(-1 == FriendMercenaryCode &&
			   null != SoldierBaseData.GetInstance.GetRentalFriendMercenary())
			{
				FriendMercenaryCode = (int)(SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemTextureNumber);
			}
			
			// With a rented friend mercenary, the soldier change UI opens and the friend's
			// equipped items are applied to a new mercenary object.
			if(-1 != FriendMercenaryCode)
			{
				CFriendMercenary FriendMercenary = SoldierBaseData.GetInstance.GetRentalFriendMercenary();
				
				MemBattleManager.OpenUISoldierChange(FriendMercenary);
				
				CZoneBattleMercenary FriendCharacter = new CZoneBattleMercenary();
				int itemcount = CGUIInventoryMngr.GetInstance.GetFriendSoldierEquipItem().Length;
				for(int j = 0; j < itemcount; ++j)
				{
					FriendCharacter.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetFriendSoldierEquipItem(j));
				}
			}
			
		}
		
		bool LoadTexture()
		{
			return true;
		}
		
		/// <summary>
		/// Makes one pass over all registered objects. Each object whose CreateObject returns true
		/// gets camera setup (player only), a trigger sphere, the Player layer, its dummy
		/// transforms and its battle UI. The step then arms the ready timer, sets the time scale
		/// and returns true.
		/// </summary>
		bool ProgressCreateChar()
		{
			Dictionary<ulong, CZoneObject> CreateCharacter = AllObjectManager.GetInstance.MemObjectList;
			
			foreach(CZoneBattle Data in CreateCharacter.Values)
			{
				if(false == Data.CreateObject())
				{
					continue;
				}

				if(Data is CZoneBattleMyChar)
				{
					CCameraZoom CameraZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<CCameraZoom>();

					if(true == CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
					{
						// Tower runs use a fixed camera pose; other runs attach the zoom camera to
						// the player with an offset and angle.
						CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = 35.0f;
						CGameCameraManager.GetInstance.MemCurrentCamera.transform.position = new Vector3(-10.3f, 7.911154f, 12.6f);
						CGameCameraManager.GetInstance.MemCurrentCamera.transform.localRotation = Quaternion.Euler(20.9f, 140.0f, 4.569522e-07f);
						CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = 0.3f;
						CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane = 2000.0f;
					}
					else
					{
						CameraZoom.InitDungeon(Data.MemGameObject, new Vector3(0.0f, 2.5f, 6.5f), new Vector3(0.0f, 180.0f, 0.0f), 55.0f);
					}
				}

				// Trigger sphere of radius 0.8, centred one unit above the object's origin.
				SphereCollider SC = Data.MemGameObject.AddComponent<SphereCollider>();
				SC.center = new Vector3(0.0f,1.0f,0.0f);
				SC.radius = 0.8f;
				SC.isTrigger = true;
				
				Data.MemGameObject.layer = LayerMask.NameToLayer("Player");

				// Each dummy transform is looked up by child name only when it is not already set,
				// and a failed lookup leaves it null.
				if(null == Data.MemDummyID)
				{
					Transform DummyID = CGUIPrefabManager.GetInstance.FindChildALL(Data.MemGameObject.transform, "Dummy_ID");
					if(null != DummyID)
					{
						Data.MemDummyID = DummyID;
					}
				}
				
				if(null == Data.MemDummyBody)
				{
					Transform DummyBody = CGUIPrefabManager.GetInstance.FindChildALL(Data.MemGameObject.transform, "Bip01 Spine");
					if(null != DummyBody)
					{
						Data.MemDummyBody = DummyBody;
					}
				}
				
				if(null == Data.MemDummyDamage)
				{
					Transform DummyBody = CGUIPrefabManager.GetInstance.FindChildALL(Data.MemGameObject.transform, "Dummy_DAMAGE");
					if(null != DummyBody)
					{
						Data.MemDummyDamage = DummyBody;
					}
				}
				
				if(null == Data.MemDummyAttack)
				{
					Transform DummyBody = CGUIPrefabManager.GetInstance.FindChildALL(Data.MemGameObject.transform, "Dummy_ATTACK");
					if(null != DummyBody)
					{
						Data.MemDummyAttack = DummyBody;
					}
				}
				
				// The model's own box collider is cached but turned off and its object hidden.
				if(Data.MemBoxCollider == null)
				{
					Transform Collider = CGUIPrefabManager.GetInstance.FindChildALL(Data.MemGameObject.transform, "Box_collider");
					if(Collider != null)
					{
						Data.MemBoxCollider = Collider.collider;
						Data.MemBoxCollider.enabled = false;
						Data.MemBoxCollider.isTrigger = false;
						Collider.gameObject.SetActive(false);
					}
				}
				
				Data.AddTargetArrow();
				Data.AddBattleHpBarObj();
				
				Data.AddUIBattleOrder();
				
				MemCreateCharCount++;
			}
			
			MemCreateCharCount = 0;
			
			MemReadyTime = Time.time + 1.0f;


			List<CPassiveSkill> MemIncreaseactDamageList = CBuffManager.GetInstance.GetMyItemBuff();
			// Base battle speed is 1.2; any of the player's item buffs with passive type 9 raises
			// it to 1.6. DungeonClear sets it back to 1.0.
			Time.timeScale = 1.2f;
			if(null != MemIncreaseactDamageList)
			{
				for(int i = 0; i < MemIncreaseactDamageList.Count; ++i)
				{
					CPassiveSkill MemIncreaseactDamage = MemIncreaseactDamageList[i];
					if(null != MemIncreaseactDamage)
					{
						if(MemIncreaseactDamage.MemPassiveType == 9)
						{
							Time.timeScale = 1.6f;
							break;
						}
					}
				}
			}

			return true;
		}
		
		
		
		/// <summary>
		/// Returns false while the fade manager is still fading. When the fade ends it shows UI
		/// cameras 3 and 2 and starts the battle manager's auto setting.
		/// </summary>
		bool FadeUpdate()
		{
			if(CFadeInOutManager.GetInstance.Update() == true)
			{
				Camera UICamera = CNGUIMngr.GetInstance.GetUICamera(3);
				if(null != UICamera)
				{
					UICamera.gameObject.SetActive(true);
				}
				Camera UICamera2 = CNGUIMngr.GetInstance.GetUICamera(2);
				if(null != UICamera2)
				{
					UICamera2.gameObject.SetActive(true);
				}
				MemBattleManager.InitAuto();
				return true;
			}
			return false;
		}
		
		bool ProgressReady()
		{
			// True once the deadline set in ProgressCreateChar has passed, about one second of
			// game time after setup.
			return ( MemReadyTime < Time.time);
		}
		
		/// <summary>
		/// Pops the next position set and sends every object running toward the entry at its battle
		/// order. For example, the mercenary with order 2 goes to AutoMoveData[2].
		/// </summary>
		bool ProgressStartMove()
		{
			List<CDungeonAutoMoveData> AutoMoveData = MemDungeonAutoMove.PopAutoData();
			
			foreach(CZoneBattle Data in AllObjectManager.GetInstance.MemObjectList.Values)
			{
				Data.PlayAnimation("Run");
				Data.StartMove(AutoMoveData[Data.MemBattleOrder].MemStartPosition);
			}
			
			return true;
		}
		
		/// <summary>
		/// Each call adds the objects whose UpdateDungeonMove reports true. The step finishes when
		/// the count equals the object count, and then resets it for the next leg.
		/// </summary>
		bool ProgressMove()
		{
			foreach(CZoneBattle Data in AllObjectManager.GetInstance.MemObjectList.Values)
			{
				
				if(false == Data.UpdateDungeonMove())
				{
					continue;
				}
				
				MemMoveDestCnt++;
			}
			
			if(AllObjectManager.GetInstance.MemObjectList.Count == MemMoveDestCnt)
			{
				MemMoveDestCnt = 0;
				return true;
			}
			
			return false;
		}

		bool ProgressBattleStart()
		{
			// Passes the next wave and whether the auto move list is now empty, which marks the
			// last leg, plus the wave text for the counter.
			MemBattleManager.Start(MemDungeonMonsterPosList.PopAutoData(), MemDungeonAutoMove.IsEmpty(), MemDungeonMonsterPosList.GetCurrentWaveText());
			
			return true;
		}
		
		bool ProgressBattleEnd()
		{
			MemBattleManager.Clear();
			
			return true;
		}
		
		/// <summary>
		/// Releases the battle helpers, then, unless logging out, tears down the zone one child per
		/// call. While the zone root still has children it destroys the first one and returns
		/// false. The null checks above then skip the helpers already released on later calls. With
		/// no children left it hides the zone, destroys every map object and runs the base release.
		/// </summary>
		public override bool Release()
		{
			CLoadCharacterManager.GetInstace.MercenaryAssetClear();
			CLoadCharacterManager.GetInstace.MemPlayerID.Clear();
			
			if(null != MemBattleManager)
			{
				MemBattleManager.Release();
				MemBattleManager = null;
			}
			
			if(null != MemDungeonAutoMove)
			{
				MemDungeonAutoMove.Release();
				MemDungeonAutoMove = null;
			}
			
			if(null != MemDungeonMonsterPosList)
			{
				MemDungeonMonsterPosList.Release();
				MemDungeonMonsterPosList = null;
			}
			
			if(null != MemDungeonStartEffect)
			{
				MemDungeonStartEffect.Release();
				MemDungeonStartEffect = null;
			}

			if(false == MemLogout)
			{
				if(null != CMapDataManager.GetInstance.MemZone.Zone)
				{
					if(0 == CMapDataManager.GetInstance.MemZone.Zone.transform.childCount)
					{
						CMapDataManager.GetInstance.MemZone.Zone.SetActive(false);
					}
					else
					{
						UnityEngine.Object.Destroy(CMapDataManager.GetInstance.MemZone.Zone.transform.GetChild(0).gameObject);
						return false;
					}
				}
				
				foreach(KeyValuePair<string, List<IMapObject>> Data in CMapDataManager.GetInstance.MemObjDB)
				{
					foreach(IMapObject obj in Data.Value)
					{
						if(null != obj.MyObj)
						{
							UnityEngine.Object.Destroy(obj.MyObj);
							obj.MyObj = null;
						}
					}
				}
				
			}
			
			
			return base.Release();
		}
		
		/// <summary>
		/// Popup callback for the reward timeout. It resets the item sub buff, drops every queued
		/// step and queues BattleImmediatelyEnd in their place.
		/// </summary>
		public void ExitDungeon(GameObject go, object data_)
		{
			CBuffManager.GetInstance.DefaultBuff((UInt32)CBuffManager.BUFF_TYPE.ITEM_BUFF_SUB);
			this.MemFucActionList.Clear();
			this.MemFucActionList.AddNewFirstFucList(BattleImmediatelyEnd);
		}
		
		static Dictionary<string, int> sb = null;
		public override void Update()
		{
			// Reward timer: deltaTime is scaled by timeScale, so dividing recovers real seconds.
			// For example, 0.032 at timeScale 1.6 adds 0.02. Skipping when timeScale is 0 avoids
			// dividing by zero.
			if(MemCheckZoneRewordState == 1
			   && 0.0f < Time.timeScale)
			{
				MemZoneRewordTime += Time.deltaTime/Time.timeScale;
				
				if(MemZoneRewordTimeMax < MemZoneRewordTime)
				{
					// State 2 opens the timeout popup once, and makes NetRecivePacket ignore a
					// reward reply that arrives later.
					MemCheckZoneRewordState = 2;
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1690),
					                                    COtherGameTextXml.GetInstance.GetGameTextData(896),
					                                    COtherGameTextXml.GetInstance.GetGameTextData(1630),
					                                    string.Empty,
					                                    ePopUpWhere.NONE,
					                                    null,
					                                    ExitDungeon);
				}
				
			}
			
			
			base.Update();

			AllObjectManager.GetInstance.Update();
			
			// The battle manager may already be released by BattleImmediatelyEnd while frames keep
			// running.
			if(null == MemBattleManager)
			{
				return ;
			}
			
			MemBattleManager.Update();

			// X, C and V swap the talk portraits; for example X shows Character_2 on the left and
			// Character_3 on the right.
			if(Input.GetKeyDown(KeyCode.X))
			{
				SetScenarioTalkImage(1, 2);
			}

			if(Input.GetKeyDown(KeyCode.C))
			{
				SetScenarioTalkImage(2, 3);
			}

			if(Input.GetKeyDown(KeyCode.V))
			{
				SetScenarioTalkImage(0, 3);
			}
		}

		void SetScenarioTalkImage(int LeftIndex, int RightIndex)
		{
			// Loads Texture/Character_1 to Character_4 into indexes 0 to 3, so an index here is
			// the texture number minus one.
			Texture[] Textures = new Texture[4];
			for(int i = 0; i < Textures.Length; ++i)
			{
				Textures[i] = Resources.Load("Texture/Character_" + (i + 1)) as Texture;
			}

			GameObject Talk = GameObject.Find("UI Root/Camera_1/Anchor-Center/ScenarioTalk");
			Talk.transform.FindChild("Win/MainText/LeftImage").GetComponent<UITexture>().mainTexture = Textures[LeftIndex];
			Talk.transform.FindChild("Win/MainText/RightImage").GetComponent<UITexture>().mainTexture = Textures[RightIndex];
		}
		
		public override void LateUpdate()
		{
			base.LateUpdate();
			
			AllObjectManager.GetInstance.LateUpdate();
		}
		
		/// <summary>
		/// Leaves the world on the server, releases the battle manager and clears the tower flag
		/// and random skill. It returns true so the queue can move on.
		/// </summary>
		public bool BattleImmediatelyEnd()
		{
			AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldLeave();
			
			if( MemBattleManager != null )
			{
				MemBattleManager.Release();
				MemBattleManager = null;
			}
			
			CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts = false;
			
			if(CBuffManager.GetInstance.MemNormalRandomSkill != null)
				CBuffManager.GetInstance.MemNormalRandomSkill = null;

				
			return true;
		}

		public override void UpdateEvent(object kind_, object data_)
		{
			// The battle manager reports here through the callback given in the constructor.
			switch(kind_ as string)
			{
			case "BattleEnd":
				CBuffManager.GetInstance.DefaultBuff((UInt32)CBuffManager.BUFF_TYPE.ITEM_BUFF_SUB);
				// The data is the win flag; Convert.ToBoolean turns a null payload into false,
				// which counts as a loss.
				bool kindd = Convert.ToBoolean(data_);
				// Battle cleanup always comes first, so the follow-up steps queued below run after
				// it.
				MemFucActionList.AddNewFunList(ProgressBattleEnd);
				
				if(false == kindd)
				{
					MemFucActionList.AddNewFunList(ProgressDungeonNoClear);
					break;
					
				}
				
				// A won wave with waves left repeats the move and battle steps for the next wave.
				if(false == MemDungeonMonsterPosList.IsEmpty())
				{
					MemFucActionList.AddNewFunList(ProgressStartMove);
					MemFucActionList.AddNewFunList(ProgressMove);
					MemFucActionList.AddNewFunList(ProgressBattleStart);
					break;
				}
				
				if(kindd == true)
				{
					// After the last wave is won, the client asks for the zone reward and starts
					// the ten-second reply timer. ClearScenarioCheck then waits until the reply or
					// a quest update arrives.
					AsyncSocketSampleApp.FrmClient.GetInstance.SendBattleReward(0, OBJECTSLOT_TYPE.OBJECTSLOT_CHAR);
					MemFucActionList.AddNewFunList(ClearScenarioCheck);
				}
				else
				{
					DungeonClear(false);
				}
				
				if(MemCheckZoneRewordState == 0)
				{
					MemCheckZoneRewordState = 1;
				}
				
				break;
			// Same handling as the timeout popup's ExitDungeon callback.
			case "BattleImmediatelyEnd":
				CBuffManager.GetInstance.DefaultBuff((UInt32)CBuffManager.BUFF_TYPE.ITEM_BUFF_SUB);
				this.MemFucActionList.Clear();
				this.MemFucActionList.AddNewFirstFucList(BattleImmediatelyEnd);
				break;
			default:
				base.UpdateEvent(kind_, data_);
				break;
			}
		}
		
		public override bool NetRecivePacket(CNewMassage message_)
        {
			// The battle manager sees every packet first, and one it handles is not processed
			// here.
			if (MemBattleManager != null &&
				MemBattleManager.NetRecivePacket(message_) == true)
			{
				return true;
			}

			switch(message_.MemPacket)
			{
			case PACKET.X2G_WD_ENTER_OBJECT_NTF:
			case PACKET.X2G_WD_ALL_OBJECT_NTF:			
				CLog.LogA("Dungeon : " + message_.MemPacket);
				return true;
			case PACKET.X2G_WD_WORLD_LEAVE_ACK:
					CLog.LogA("Dungeon : " + message_.MemPacket);
				return true;
				
			case PACKET.X2G_BT_ZONEREWARD_ACK:
			{
				CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 0");
				ServerNet.Protocol.Tcp.X2G_BT_ZONEREWARD_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_BT_ZONEREWARD_ACK>();
				
				// Set before the timeout check, so ClearScenarioCheck is unlocked even when a late
				// reply is otherwise ignored.
				MemIsCheckSinario = true;
				
				if(MemCheckZoneRewordState == 2)
				{
					CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 0-1");
					return true;
				}
				
				CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 1 : "+CMapDataManager.GetInstance.MemZone.ID);
				// Marks the reward as handled, which stops the timer in Update.
				MemCheckZoneRewordState = 3;

				// Zone 1000 leaves MemClearZone unchanged and records no clear or achievement.
				if(CMapDataManager.GetInstance.MemZone.ID != 1000)
				{
					CMapDataManager.GetInstance.MemClearZone = CMapDataManager.GetInstance.MemZone.ID;

					// Each achievement is sent only for its zone when the best difficulty is below
					// the matching threshold, and at most one is sent per reply.
					if( CMapDataManager.GetInstance.MemClearZone == 21814u 
					   && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 3 )
					{
						Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f);
					}
					else if( CMapDataManager.GetInstance.MemClearZone == 11814u 
					   && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 2 )
					{
						Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0f);
					}
					else if( CMapDataManager.GetInstance.MemClearZone == 1814u
					         && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 1 )
					{
						Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0f);
					}



					CClearItemData.GetInstance.SetMemDungeonClear(true, CMapDataManager.GetInstance.MemZone.ID);
					
					bool find = false;
					CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 2 : "+(CMapDataManager.GetInstance.MemOpenMapList == null));
					// Checks whether the cleared zone is a key of the open map list; a tower run
					// whose zone is not there resets the cleared zone to 0.
					foreach(uint zoneid in CMapDataManager.GetInstance.MemOpenMapList.Keys)
					{
						if(zoneid == CMapDataManager.GetInstance.MemClearZone)
						{
							find = true;
						}
					}				
					CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 3 find: "+find);
					if(find == false
					   && CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts == true)
					{
						CMapDataManager.GetInstance.MemClearZone = 0;
					}
				}

				CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 4 ack.data.Count: "+ack.data.Count);
				// Each drop entry is passed to the clear item data for the clear window to show.
				for(int i=0; i<ack.data.Count; ++i)
				{
					_successZoneDrop clearinfo = ack.data[i];
					CLog.LogA("============================");
					CLog.LogA("clearinfo.gamemoney_ : "+ clearinfo.gamemoney_);
					CLog.LogA("clearinfo.count : "+ clearinfo.count);
					CLog.LogA("clearinfo.droptype : "+ clearinfo.droptype);
					CLog.LogA("clearinfo.dropitemcode : "+ clearinfo.dropitemcode);
					CLog.LogA("clearinfo.dropslot : "+ clearinfo.dropslot);
					CLog.LogA("clearinfo.buymoney : "+ clearinfo.buymoney);
					CLog.LogA("clearinfo.selectdrop : "+ clearinfo.selectdrop);
					CLog.LogA("-----------------------------------------------------");
					
					CClearItemData.GetInstance.SetClearData(clearinfo);
				}
				
				CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK 5 ack.zonereward.Count: "+ack.zonereward.Count);
				for(int i=0; i<ack.zonereward.Count; ++i)
				{
					_stRewardTarget rewardexp = ack.zonereward[i];
					
					CLog.LogA("============================");
					CLog.LogA("rewardexp.attackerslot : "+ rewardexp.attackerslot);
					CLog.LogA("rewardexp.exp : "+ rewardexp.exp_);
					CLog.LogA("-----------------------------------------------------");
					
					// Attacker slot 0 is the player and slots 1 to 3 are mercenary slots; any
					// other slot value is ignored.
					if(rewardexp.attackerslot == 0)
					{
						CPlayerManager.GetInstance.MyPlayerData.SetExp(rewardexp.exp_);
					}
					
					if(rewardexp.attackerslot == 1)
					{
						CSoldierDataBase data = cRegistSoldier.GetInstance.GetData((int)MERCENARY_SLOT.SLOT1);
						data.exp = rewardexp.exp_;
					}
					if(rewardexp.attackerslot == 2)
					{
						CSoldierDataBase data = cRegistSoldier.GetInstance.GetData((int)MERCENARY_SLOT.SLOT2);
						data.exp = rewardexp.exp_;
					}
					if(rewardexp.attackerslot == 3)
					{
						CSoldierDataBase data = cRegistSoldier.GetInstance.GetData((int)MERCENARY_SLOT.SLOT3);
						data.exp = rewardexp.exp_;
					}
					
				}
				
				CClearItemData.GetInstance.MemClearExp = ack.zoneexp;
				CClearItemData.GetInstance.MemClearMoney = ack.zonemoney;
				
				
				CLog.LogA("PACKET.X2G_BT_ZONEREWARD_ACK End");
				
				CNGUIMngr.GetInstance.CloseSmallLoad();
				
				return true;
			}
			// Unlocks ClearScenarioCheck, then breaks to the base handler instead of returning, so
			// the base class still processes this reply.
			case PACKET.X2G_QT_CHAR_QUEST_UPDATE_ACK:
				MemIsCheckSinario = true;
				break;
			case PACKET.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK:
				ServerNet.Protocol.Tcp.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK ack2 = message_.GetData<ServerNet.Protocol.Tcp.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK>();
				
				// Applies each progress entry to the quest data so quest states are current for
				// scenario checks.
				for(int i=0; i<ack2.progressdata.Count; ++i)
				{
					_stQuestProgressUpdate questProgress = ack2.progressdata[i];
					
					CQuestDataManager.GetInstance.UpdateQuestNumber(questProgress.questcode_, questProgress.order_, questProgress.currentvalue_, true);
				}

				CNGUIMngr.GetInstance.CloseSmallLoad();
				
				return true;
			case PACKET.X2G_AC_LOGIN_ACK:
				{
					ServerNet.Protocol.Tcp.X2G_AC_LOGIN_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_AC_LOGIN_ACK>();
					// A login result rejected by CheckLoginEff still counts as handled, and skips
					// the rest.
					if ( FrmClient.GetInstance.CheckLoginEff( (ushort)ack.result ) == false )
					{
						return true;
					}

					FrmClient.GetInstance.MemAccountPK = ack.accountpk;
					
					// On reconnect, cached items are cleared before the reconnect packets are
					// resent.
					if (CReconnectManager.GetInstance.MemisReconnet)
					{
						CReconnectManager.GetInstance.ItemAllClear();
						CReconnectManager.GetInstance.CReconnectPaket();
					} 

				CNGUIMngr.GetInstance.CloseSmallLoad();
				return true;
				}
			case PACKET.X2G_FR_NPC_RENT_ACK:
				{
					ServerNet.Protocol.Tcp.X2G_FR_NPC_RENT_ACK ack = message_.GetData<ServerNet.Protocol.Tcp.X2G_FR_NPC_RENT_ACK>();
					if (ack.result != eERR_TYPE.ERROR_CODE_NONE)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
															"Error",
															COtherXMLParser.GetInstance.GetErrCodeExplain(ack.result),
															COtherGameTextXml.GetInstance.GetGameTextData(1630));
					}
					// The rent check resets to 0 whether the rent succeeded or failed.
					CPlayerManager.GetInstance.MyPlayerData.SetNpcMerrentCheck(0);
				}
				return true;
			}
			// Packets not handled above fall through to the base frame.
			return base.NetRecivePacket(message_);
		}

		bool ProgressDungeonNoClear()
		{
			DungeonClear(false);
			return true;
		}
		
		/// <summary>
		/// Fills the clear window registered in Initialize with the win flag and tower flag, opens
		/// it, ends the battle UI and sets the time scale back to 1.0 from the 1.2 or 1.6 used in
		/// battle.
		/// </summary>
		void DungeonClear(bool battlewin_)
		{
			bool towerofghosts = CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts;
			
			SDungeonClearInputData MemData = new SDungeonClearInputData(false,
			                                                            battlewin_,
			                                                            towerofghosts,
			                                                            false);
		
		
			(CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = MemData;
			CNGUIMngr.GetInstance.OpenGUI("ClearWin");
			MemBattleManager.EndUIBattle();
			Time.timeScale = 1.0f;
		}
	}
}
