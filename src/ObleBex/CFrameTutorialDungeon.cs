/*
 * Runs a scripted tutorial dungeon battle, from asset loading through the last wave to handing off
 * to the zone frame. PrevLoading loads assets in four polled stages. Initialize builds the
 * player's party and queues steps on MemFucActionList; each step returns false while it waits and
 * true when it is done. Steps add more steps as they finish, and the battle manager reports back
 * through UpdateEvent, so waves and scenario scenes chain together at run time. Scenario codes,
 * the touch flag and the move counter are fields shared between steps that run in order.
 */
using AsyncSocketSampleApp;
using ServerModule;
using ServerNet;
using ServerNet.Protocol.Tcp;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace ObleBex
{
	public class CFrameTutorialDungeon : CFrameDungeon
	{
		/// <summary>
		/// Incremented once for each object set up in ProgressCreateChar and set back to 0 when
		/// that step ends.
		/// </summary>
		private int MemCreateCharCount;

		/// <summary>
		/// Time.time at which ProgressReady lets the queue go on; ProgressCreateChar sets it to one
		/// second ahead.
		/// </summary>
		private float MemReadyTime;

		private CBattleManager MemBattleManager;

		private CDungeonAutoMove MemDungeonAutoMove;

		private CDungeonMonsterPosList MemDungeonMonsterPosList;

		private CUIDungeonStartEffect MemDungeonStartEffect;

		private GameObject MemTutorialScenario;

		private GameObject MemTutorialScenarioBG00;

		private GameObject MemTutorialScenarioBG01;

		private UISprite MemTutorialScenarioBlack;

		private GameObject MemTutorialScenarioBtn;

		private UILabel MemTutorialScenarioText;

		/// <summary>
		/// Scenario id handed to the next ScenarioSetting call. Initialize picks a base from the
		/// player's object code, and each ScenarioSetting call moves it to the next id.
		/// </summary>
		private int MemScenarioCode;

		/// <summary>
		/// Set by a click on either scenario background. The opening-text steps clear it before
		/// they show their text and then wait until it is true.
		/// </summary>
		private bool MemIsCheckTutorialTextToutch;

		/// <summary>
		/// Time gathered by TutorialOpeningFadeOutEndSetting while the black overlay fades in. It
		/// is reset to 0 once the fade is full.
		/// </summary>
		private float tutorialtextTime;

		/// <summary>
		/// Running count of objects that report arrival in ProgressMove. It is reset only after the
		/// count matches the object count.
		/// </summary>
		private int MemMoveDestCnt;

		private static Dictionary<string, int> sc;

		public CFrameTutorialDungeon()
		{
			this.MemName = "Frame_Battle";
			this.MemCreateCharName = "-dg";
			this.MemDungeonAutoMove = new CDungeonAutoMove();
			this.MemDungeonMonsterPosList = new CDungeonMonsterPosList();
			// The battle manager is given UpdateEvent as its callback, so its "BattleEnd" events
			// come back to this frame and queue the next wave or the ending.
			this.MemBattleManager = new CTutorialOpeningBattleMgr(new CFrameBase.FucUpdateEvent(this.UpdateEvent));
			this.MemDungeonStartEffect = new CUIDungeonStartEffect();
			CPlayerManager.GetInstance.MemIsAuto = true;
		}

		/// <summary>
		/// Each call moves one loading stage forward: fade-in, zone bundle, battle UI textures,
		/// battle prefab. It returns true only after the last stage, and it puts the state back to
		/// 0 so a later load starts from the beginning.
		/// </summary>
		public override bool PrevLoading()
		{
			bool result;
			switch (this.MemGamePrevState)
			{
			case 0:
				CFadeInOutManager.GetInstance.FadeIn();
				this.MemGamePrevState = 1;
				result = false;
				break;
			case 1:
			{
				float progress = CMapLoadManager.GetInstance.CreateZoneBundle();
				// The zone bundle progress must equal 1f exactly. Any smaller value keeps the
				// loader in this stage for the next call.
				if (progress == 1f)
				{
					this.MemGamePrevState = 2;
				}
				result = false;
				break;
			}
			case 2:
				if (CNGUIMngr.GetInstance.BattleUiLoadTexture())
				{
					this.MemGamePrevState = 3;
				}
				result = false;
				break;
			case 3:
				if (CNGUIMngr.GetInstance.CreateBattlePrefab())
				{
					this.MemGamePrevState = 0;
					result = true;
				}
				else
				{
					result = false;
				}
				break;
			default:
				result = false;
				break;
			}
			return result;
		}

		public override void Initialize()
		{
			base.Initialize();
			// InitData has to run before CreateCharacter, because CreateCharacter pops the first
			// auto-move entry to place the party at its start positions.
			this.InitData();
			this.MemBattleManager.Initialize();
			if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
			{
				// The wave label begins as "1/" plus the max wave text, e.g. "1/3" when that text
				// is "3". Tower runs show only the zone name.
				this.MemBattleManager.SetDungeonText("1/" + this.MemDungeonMonsterPosList.GetMaxWaveText(), CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
			}
			else
			{
				this.MemBattleManager.SetDungeonText(CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
			}
			this.MemDungeonStartEffect.Initialize();
			this.CreateCharacter();
			this.MemCreateCharCount = 0;
			// Opening order: create objects, finish the fade-in, show and wait for the first
			// tutorial text, wait out the ready delay, play the start effect, then ScenarioCheck
			// queues the first scenario, the move and the first battle.
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressCreateChar));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.FadeUpdate));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.TutorialOpeningSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.TutorialOpeningEndSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressReady));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.MemDungeonStartEffect.PlayAnimation));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.MemDungeonStartEffect.IsPlayAnimation));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioCheck));
			RenderSettings.ambientLight = CMapDataManager.GetInstance.MemZone.FogAmbient;
			CClearItemData.GetInstance.SetMemDungeonClear(false);
			CUI_DungeonClear clearWin = new CUI_DungeonClear();
			CNGUIMngr.GetInstance.SetUIClass("ClearWin", clearWin);
			CSettingManager.GetInstance.SetFrameChange();
			// The zone's fog values are read back from the current RenderSettings, so the zone
			// data matches what the scene already uses.
			CMapDataManager.GetInstance.MemZone.FogColor = RenderSettings.fogColor;
			CMapDataManager.GetInstance.MemZone.FogDensity = RenderSettings.fogDensity;
			CMapDataManager.GetInstance.MemZone.FogStartDistance = RenderSettings.fogStartDistance;
			CMapDataManager.GetInstance.MemZone.FogEndDistance = RenderSettings.fogEndDistance;
			this.MemTutorialScenario = CNGUIMngr.GetInstance.GetUICamera(0).transform.FindChild("Anchor-Center/TutorialScenario").gameObject;
			this.MemTutorialScenario.SetActive(true);
			this.MemTutorialScenarioBG00 = this.MemTutorialScenario.transform.FindChild("BG00").gameObject;
			// Both backgrounds use the same handler. A click on either one only sets the touch
			// flag that the text steps poll.
			UIEventListener.Get(this.MemTutorialScenarioBG00).onClick = new UIEventListener.VoidDelegate(this.EventClickSkipBtn);
			this.MemTutorialScenarioBG00.SetActive(true);
			this.MemTutorialScenarioBG01 = this.MemTutorialScenario.transform.FindChild("BG01").gameObject;
			UIEventListener.Get(this.MemTutorialScenarioBG01).onClick = new UIEventListener.VoidDelegate(this.EventClickSkipBtn);
			this.MemTutorialScenarioBG01.SetActive(false);
			this.MemTutorialScenarioBlack = this.MemTutorialScenario.transform.FindChild("Black").GetComponent<UISprite>();
			this.MemTutorialScenarioBlack.alpha = 0f;
			this.MemTutorialScenarioText = this.MemTutorialScenario.transform.FindChild("Text").GetComponent<UILabel>();
			this.MemTutorialScenarioBtn = this.MemTutorialScenario.transform.FindChild("Btn").gameObject;
			this.MemTutorialScenarioBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(280);
			UIEventListener.Get(this.MemTutorialScenarioBtn).onClick = new UIEventListener.VoidDelegate(this.EventClickExitBtn);
			this.MemTutorialScenarioBtn.SetActive(false);
			// Object code 2 maps to base 11000, 3 to 12000 and 4 to 13000. Any other code uses
			// 10000.
			switch (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
			{
			case 2:
				this.MemScenarioCode = 11000;
				break;
			case 3:
				this.MemScenarioCode = 12000;
				break;
			case 4:
				this.MemScenarioCode = 13000;
				break;
			default:
				this.MemScenarioCode = 10000;
				break;
			}
			this.MemIsCheckTutorialTextToutch = false;
		}

		private void EventClickSkipBtn(GameObject go, object state)
		{
			this.MemIsCheckTutorialTextToutch = true;
		}

		/// <summary>
		/// Drops every queued step and replaces them with an immediate ending: release the battle,
		/// mark the tutorial state, fade out, then load the zone frame. Any waves and scenarios
		/// still waiting are skipped.
		/// </summary>
		private void EventClickExitBtn(GameObject go, object state)
		{
			this.MemFucActionList.Clear();
			this.MemFucActionList.AddNewFirstFucList(new CFucActionList.FUC_ACTION(this.BattleImmediatelyEnd));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ClearScenarioEnd));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.FadeOutStart));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.FadeUpdate));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.LoadFrameZone));
		}

		/// <summary>
		/// Sets the manager to null after releasing it. Update and NetRecivePacket both check for
		/// null, so frames that follow keep running without a battle.
		/// </summary>
		public bool BattleImmediatelyEnd()
		{
			if (this.MemBattleManager != null)
			{
				this.MemBattleManager.Release();
				this.MemBattleManager = null;
			}
			return true;
		}

		private void InitData()
		{
			this.MemDungeonAutoMove.Initialize();
			this.MemDungeonMonsterPosList.Initialize();
		}

		/// <summary>
		/// Called once, as the last opening step. It queues the first scenario scene, the run to
		/// the first position and the first battle.
		/// </summary>
		private bool ScenarioCheck()
		{
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioPlay));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressStartMove));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressMove));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressBattleStart));
			return true;
		}

		/// <summary>
		/// Queued after the last wave ends. It plays a scenario, fades to black, plays a second
		/// scenario, shows the second tutorial text and waits for a touch, then marks the tutorial
		/// state, fades out and loads the zone frame.
		/// </summary>
		private bool ClearScenarioCheck()
		{
			this.MemTutorialScenarioText.text = string.Empty;
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioPlay));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.TutorialOpeningFadeOutEndSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ScenarioPlay));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.TutorialOpeningTwoSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.TutorialOpeningTwoEndSetting));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ClearScenarioEnd));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.FadeOutStart));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.FadeUpdate));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.LoadFrameZone));
			return true;
		}

		/// <summary>
		/// Points the shared NGUI manager at a new talk UI set up with the current code, then moves
		/// the code forward. For object code 3 the ids run 12000, then 12004, then 12005, then
		/// 12004 again. The code only alternates between its two ending ids after the first call.
		/// </summary>
		private bool ScenarioSetting()
		{
			GameObject gameObject = CNGUIMngr.GetInstance.GetUICamera(0).transform.FindChild("Anchor-Center/ScenarioTalk").gameObject;
			bool result;
			if (gameObject != null)
			{
				CNGUIMngr.GetInstance.MemScenarioFlag = true;
				CGUIScenarioTalk cGUIScenarioTalk = new CGUIScenarioTalk();
				CNGUIMngr.GetInstance.MemScenario = cGUIScenarioTalk;
				cGUIScenarioTalk.Init(gameObject, this.MemScenarioCode);
				switch (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
				{
				case 2:
					// Any code other than 11004 becomes 11004, and 11004 becomes 11005. The three
					// cases below follow the same pattern for their own ids.
					this.MemScenarioCode = ((this.MemScenarioCode != 11004) ? 11004 : 11005);
					break;
				case 3:
					this.MemScenarioCode = ((this.MemScenarioCode != 12004) ? 12004 : 12005);
					break;
				case 4:
					this.MemScenarioCode = ((this.MemScenarioCode != 13004) ? 13004 : 13005);
					break;
				default:
					this.MemScenarioCode = ((this.MemScenarioCode != 10004) ? 10004 : 10005);
					break;
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Waits, one poll per call, until the scenario manager raises its end flag.
		/// </summary>
		private bool ScenarioPlay()
		{
			bool result;
			if (CScenarioManager.GetInstance.MemScenarioEndFlag)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Queues the same move-and-battle sequence that ScenarioCheck queues, with no scenario
		/// scene before it.
		/// </summary>
		private bool ScenarioEnd()
		{
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressStartMove));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressMove));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressBattleStart));
			return true;
		}

		/// <summary>
		/// Both the exit-button path and the full-clear path run this before fading out, so the
		/// player's tutorial state is set either way.
		/// </summary>
		private bool ClearScenarioEnd()
		{
			CPlayerManager.GetInstance.MyPlayerData.MemTutorial = eTutorialState.OPENING_BATTLE_END;
			return true;
		}

		/// <summary>
		/// Builds the player's character from inventory data and companions from character data,
		/// then registers all of them with AllObjectManager. Slot 0 of the popped auto-move list
		/// places the player; each later slot places one companion. The object is registered even
		/// when its character data is missing, though its stats are left unset.
		/// </summary>
		public void CreateCharacter()
		{
			List<CDungeonAutoMoveData> autoMoveList = this.MemDungeonAutoMove.PopAutoData();
			CZoneBattleMyChar cZoneBattleMyChar = new CZoneBattleMyChar();
			CCharacterData characterData = COtherXMLParser.GetInstance.GetCharacterData((int)CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
			if (characterData != null)
			{
				cZoneBattleMyChar.MemObjectData = CPlayerManager.GetInstance.MyPlayerData;
				cZoneBattleMyChar.MemTeam = eBattleTeam.MY;
				cZoneBattleMyChar.MemBattleOrder = 0;
				cZoneBattleMyChar.MemJobCode = (uint)CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
				cZoneBattleMyChar.MemCurrentPosition = autoMoveList[0].MemStartPosition;
				cZoneBattleMyChar.MemForward = autoMoveList[0].MemStartForward;
				// 200 is passed to SetAbilityData here and for each companion.
				cZoneBattleMyChar.SetAbilityData(characterData, 200);
				// Each equipped item adds its ability data to the player, in inventory index
				// order.
				int equipCount = CGUIInventoryMngr.GetInstance.GetMyEquipItems().Count<COwnItem>();
				for (int i = 0; i < equipCount; i++)
				{
					cZoneBattleMyChar.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetMyEquipItem(i));
				}
				this.MemBattleManager.SetTeamUI(eBattleTeam.MY, cZoneBattleMyChar.MemBattleOrder, characterData.MemSmallUINumber, cZoneBattleMyChar.MemObjectData.MemID, 60, eMercenartRank.NONE, 0, characterData.MemGeneralSkill, characterData.MemPuIncreaseAct);
				cZoneBattleMyChar.MemGeneralAttack = characterData.MemGeneralSkill;
				cZoneBattleMyChar.MemAttribute = characterData.MemAttribute;
				cZoneBattleMyChar.MemAttributeValue = characterData.MemAttributeValue;
				// Only skill slots 0 and 1 are read. An empty choice slot adds neither a skill nor
				// its skill UI.
				for (ushort skillSlot = 0; skillSlot < 2; skillSlot += 1)
				{
					CSkillData choiceSkillData = CGUIInventoryMngr.GetInstance.GetChoiceSkillData((int)skillSlot);
					if (choiceSkillData != null)
					{
						cZoneBattleMyChar.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)choiceSkillData.MemSkillCode, (ushort)choiceSkillData.MemProbSucesee, choiceSkillData.MemIncreaseactTime));
						this.MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, cZoneBattleMyChar.MemBattleOrder, skillSlot, cZoneBattleMyChar.MemObjectData.MemID, (ushort)choiceSkillData.MemSkillCode, choiceSkillData.MemIncreaseactTime, choiceSkillData.MemImageNum);
					}
				}
				for (ushort passiveSlot = 0; passiveSlot < 2; passiveSlot += 1)
				{
					CPassiveSkill ps_ChoiceSkillData = CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData((int)passiveSlot);
					if (ps_ChoiceSkillData != null)
					{
						cZoneBattleMyChar.MemMyPassiveSkillList.Add(ps_ChoiceSkillData);
					}
				}
				CEffectSizeData effectSizeData = COtherXMLParser.GetInstance.GetEffectSizeData(characterData.MemScaleType);
				if (effectSizeData != null)
				{
					// The displayed scale is the resolution ratio times the table scale value; for
					// example, 1.2 × 0.9 gives 1.08.
					cZoneBattleMyChar.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effectSizeData.MemScaleValue;
				}
			}
			AllObjectManager.GetInstance.UpdateObject(cZoneBattleMyChar);
			ushort[] partyJobCodes = null;
			// Each array holds the three job codes 1 to 4 that are not the player's own. For code
			// 3, the default order 2, 3, 4 becomes 2, 1, 4.
			switch (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
			{
			case 2:
				partyJobCodes = new ushort[]
				{
					1,
					3,
					4
				};
				break;
			case 3:
				partyJobCodes = new ushort[]
				{
					2,
					1,
					4
				};
				break;
			case 4:
				partyJobCodes = new ushort[]
				{
					2,
					3,
					1
				};
				break;
			default:
				partyJobCodes = new ushort[]
				{
					2,
					3,
					4
				};
				break;
			}
			// Slot order 1, 2, 3 takes job partyJobCodes[order - 1], so companions fill up to
			// three slots after the player's, with one auto-move start entry each.
			for (byte order = 1; (int)order < autoMoveList.Count; order += 1)
			{
				CZoneBattleMyChar partyChar = new CZoneBattleMyChar();
				CCharacterData partyCharData = COtherXMLParser.GetInstance.GetCharacterData(partyJobCodes[(int)(order - 1)]);
				if (partyCharData != null)
				{
					partyChar.MemObjectData = new CMyCharacter();
					// Companion IDs follow the player's ID: player 500 gives companions 501, 502
					// and 503. Every companion is set to level 60.
					partyChar.MemObjectData.MemID = cZoneBattleMyChar.MemObjectData.MemID + (uint)order;
					partyChar.MemObjectData.MemObjectCode = partyJobCodes[(int)(order - 1)];
					partyChar.MemObjectData.MemNickName = partyCharData.MemFileName;
					partyChar.MemObjectData.MemLevel = 60;
					partyChar.MemTeam = eBattleTeam.MY;
					partyChar.MemBattleOrder = (ushort)order;
					partyChar.MemJobCode = partyJobCodes[(int)(order - 1)];
					partyChar.MemCurrentPosition = autoMoveList[(int)order].MemStartPosition;
					partyChar.MemForward = autoMoveList[(int)order].MemStartForward;
					partyChar.SetAbilityData(partyCharData, 200);
					this.MemBattleManager.SetTeamUI(eBattleTeam.MY, partyChar.MemBattleOrder, partyCharData.MemSmallUINumber, partyChar.MemObjectData.MemID, 60, eMercenartRank.NONE, 0, partyCharData.MemGeneralSkill, partyCharData.MemPuIncreaseAct);
					partyChar.MemGeneralAttack = partyCharData.MemGeneralSkill;
					partyChar.MemAttribute = partyCharData.MemAttribute;
					partyChar.MemAttributeValue = partyCharData.MemAttributeValue;
					for (ushort skillSlot = 0; skillSlot < 2; skillSlot += 1)
					{
						// Companion skills and passives are the first two entries of that
						// character's own data lists, not the player's inventory choices.
						CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData((int)partyCharData.MemSkillList[(int)skillSlot]);
						if (skillData != null)
						{
							partyChar.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skillData.MemSkillCode, (ushort)skillData.MemProbSucesee, skillData.MemIncreaseactTime));
							this.MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, partyChar.MemBattleOrder, skillSlot, partyChar.MemObjectData.MemID, (ushort)skillData.MemSkillCode, skillData.MemIncreaseactTime, skillData.MemImageNum);
						}
					}
					for (ushort passiveSlot = 0; passiveSlot < 2; passiveSlot += 1)
					{
						CPassiveSkill passiveSkill = COtherXMLParser.GetInstance.GetPassiveSkill((uint)partyCharData.MemPassiveList[(int)passiveSlot]);
						if (passiveSkill != null)
						{
							partyChar.MemMyPassiveSkillList.Add(passiveSkill);
						}
					}
					CEffectSizeData partyEffectSizeData = COtherXMLParser.GetInstance.GetEffectSizeData(partyCharData.MemScaleType);
					if (partyEffectSizeData != null)
					{
						partyChar.MemScaleSize = cResolution.GetInstance.GetComputRadio() * partyEffectSizeData.MemScaleValue;
					}
				}
				AllObjectManager.GetInstance.UpdateObject(partyChar);
			}
		}

		/// <summary>
		/// Shows the first tutorial text and clears the touch flag, so only a click made after this
		/// point ends the next step.
		/// </summary>
		private bool TutorialOpeningSetting()
		{
			this.MemTutorialScenarioText.text = COtherGameTextXml.GetInstance.GetGameTextData(493);
			this.MemIsCheckTutorialTextToutch = false;
			return true;
		}

		private bool TutorialOpeningTwoSetting()
		{
			// Hides the black overlay that the fade step left fully opaque and brings back the
			// text label that TutorialOpeningEndSetting hid.
			this.MemTutorialScenarioBlack.gameObject.SetActive(false);
			this.MemTutorialScenarioBG01.SetActive(true);
			this.MemTutorialScenarioText.gameObject.SetActive(true);
			this.MemTutorialScenarioText.text = COtherGameTextXml.GetInstance.GetGameTextData(494);
			this.MemIsCheckTutorialTextToutch = false;
			return true;
		}

		/// <summary>
		/// Polled until the player touches. It then hides the first text and background and shows
		/// the exit button, which stays available through the battles until the fade step hides it.
		/// </summary>
		private bool TutorialOpeningEndSetting()
		{
			bool result;
			if (this.MemIsCheckTutorialTextToutch)
			{
				this.MemTutorialScenarioBtn.SetActive(true);
				this.MemTutorialScenarioText.text = string.Empty;
				this.MemTutorialScenarioText.gameObject.SetActive(false);
				this.MemTutorialScenarioBG00.SetActive(false);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Polled until the player touches after the second text. This ends the last scene before
		/// the tutorial state is marked.
		/// </summary>
		private bool TutorialOpeningTwoEndSetting()
		{
			bool result;
			if (this.MemIsCheckTutorialTextToutch)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Alpha is 0.75 × the gathered deltaTime, so it reaches 1 after about 1.33 scaled seconds.
		/// At the 1.4 time scale set earlier, that is roughly 0.95 real seconds. The alpha is then
		/// clamped to 1 and the timer reset.
		/// </summary>
		private bool TutorialOpeningFadeOutEndSetting()
		{
			this.tutorialtextTime += Time.deltaTime;
			this.MemTutorialScenarioBlack.alpha = this.tutorialtextTime * 0.75f;
			bool result;
			if (1f <= this.MemTutorialScenarioBlack.alpha)
			{
				this.tutorialtextTime = 0f;
				this.MemTutorialScenarioBlack.alpha = 1f;
				this.MemTutorialScenarioBtn.SetActive(false);
				this.MemTutorialScenarioBG01.SetActive(true);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Finishes in one call. Each registered object whose CreateObject reports true gets a
		/// trigger sphere, the Player layer, cached bone and dummy transforms, and its battle UI.
		/// After that the camera and the game speed are set.
		/// </summary>
		private bool ProgressCreateChar()
		{
			Dictionary<ulong, CZoneObject> memObjectList = AllObjectManager.GetInstance.MemObjectList;
			// The foreach casts every CZoneObject in the list to CZoneBattle.
			foreach (CZoneBattle zoneObject in memObjectList.Values)
			{
				if (!zoneObject.CreateObject())
				{
					continue;
				}
				SphereCollider sphereCollider = zoneObject.MemGameObject.AddComponent<SphereCollider>();
				// Trigger sphere of radius 0.8, centred one unit above the object's origin.
				sphereCollider.center = new Vector3(0f, 1f, 0f);
				sphereCollider.radius = 0.8f;
				sphereCollider.isTrigger = true;
				zoneObject.MemGameObject.layer = LayerMask.NameToLayer("Player");
				// Each transform is looked up only while its field is unset, so an object that is
				// set up again keeps the references it already has.
				if (zoneObject.MemDummyID == null)
				{
					Transform dummyId = CGUIPrefabManager.GetInstance.FindChildALL(zoneObject.MemGameObject.transform, "Dummy_ID");
					if (dummyId != null)
					{
						zoneObject.MemDummyID = dummyId;
					}
				}
				if (zoneObject.MemDummyBody == null)
				{
					Transform dummyBody = CGUIPrefabManager.GetInstance.FindChildALL(zoneObject.MemGameObject.transform, "Bip01 Spine");
					if (dummyBody != null)
					{
						zoneObject.MemDummyBody = dummyBody;
					}
				}
				if (zoneObject.MemDummyDamage == null)
				{
					Transform dummyDamage = CGUIPrefabManager.GetInstance.FindChildALL(zoneObject.MemGameObject.transform, "Dummy_DAMAGE");
					if (dummyDamage != null)
					{
						zoneObject.MemDummyDamage = dummyDamage;
					}
				}
				if (zoneObject.MemDummyAttack == null)
				{
					Transform dummyAttack = CGUIPrefabManager.GetInstance.FindChildALL(zoneObject.MemGameObject.transform, "Dummy_ATTACK");
					if (dummyAttack != null)
					{
						zoneObject.MemDummyAttack = dummyAttack;
					}
				}
				if (zoneObject.MemBoxCollider == null)
				{
					Transform boxCollider = CGUIPrefabManager.GetInstance.FindChildALL(zoneObject.MemGameObject.transform, "Box_collider");
					if (boxCollider != null)
					{
						// The box collider found under the model is stored but disabled and
						// hidden, so it takes no part in the collisions handled here.
						zoneObject.MemBoxCollider = boxCollider.collider;
						zoneObject.MemBoxCollider.enabled = false;
						zoneObject.MemBoxCollider.isTrigger = false;
						boxCollider.gameObject.SetActive(false);
					}
				}
				zoneObject.AddTargetArrow();
				zoneObject.AddBattleHpBarObj();
				zoneObject.AddUIBattleOrder();
				this.MemCreateCharCount++;
			}
			this.MemCreateCharCount = 0;
			// Gives the scene one second before ProgressReady lets the start effect play.
			this.MemReadyTime = Time.time + 1f;
			List<CPassiveSkill> itemBuff = CBuffManager.GetInstance.GetMyItemBuff();
			// Speeds game time up to 1.4. Time.time and deltaTime are scaled, so every later timed
			// step runs faster in real time.
			Time.timeScale = 1.4f;
			CCameraZoom cCameraZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<CCameraZoom>();
			if (null == cCameraZoom)
			{
				// A zoom component is added only if the camera has none, so it is never added
				// twice when the frame is entered again.
				cCameraZoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent<CCameraZoom>();
			}
			cCameraZoom.InitDungeon(AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID).MemGameObject, new Vector3(0f, 2.5f, 6.5f), new Vector3(0f, 180f, 0f), 55f);
			return true;
		}

		/// <summary>
		/// Shared by the fade-in at the start and each fade-out before the zone loads. Once the
		/// fade manager reports it is done, UI cameras 3 and 2 are switched on.
		/// </summary>
		private bool FadeUpdate()
		{
			bool result;
			if (CFadeInOutManager.GetInstance.Update())
			{
				Camera uICamera = CNGUIMngr.GetInstance.GetUICamera(3);
				if (null != uICamera)
				{
					uICamera.gameObject.SetActive(true);
				}
				Camera uICamera2 = CNGUIMngr.GetInstance.GetUICamera(2);
				if (null != uICamera2)
				{
					uICamera2.gameObject.SetActive(true);
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Strict comparison: the step finishes on the first frame after MemReadyTime.
		/// </summary>
		private bool ProgressReady()
		{
			return this.MemReadyTime < Time.time;
		}

		/// <summary>
		/// Pops the next auto-move entry, which describes one leg of the run. Each object runs to
		/// the start position stored at its battle order, so the entry needs a slot for every order
		/// in use.
		/// </summary>
		private bool ProgressStartMove()
		{
			List<CDungeonAutoMoveData> autoMoveList = this.MemDungeonAutoMove.PopAutoData();
			foreach (CZoneBattle zoneObject in AllObjectManager.GetInstance.MemObjectList.Values)
			{
				zoneObject.PlayAnimation("Run");
				zoneObject.StartMove(autoMoveList[(int)zoneObject.MemBattleOrder].MemStartPosition);
			}
			return true;
		}

		/// <summary>
		/// Adds one for each object whose UpdateDungeonMove returns true. The step finishes when
		/// the running count equals the number of registered objects, then clears the count for the
		/// next leg.
		/// </summary>
		private bool ProgressMove()
		{
			foreach (CZoneBattle zoneObject in AllObjectManager.GetInstance.MemObjectList.Values)
			{
				if (!zoneObject.UpdateDungeonMove())
				{
					continue;
				}
				this.MemMoveDestCnt++;
			}
			bool result;
			if (AllObjectManager.GetInstance.MemObjectList.Count == this.MemMoveDestCnt)
			{
				this.MemMoveDestCnt = 0;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Starts the next wave with the monster positions popped here. IsEmpty on the auto-move
		/// list is true once the last leg has been popped, and the current wave text updates the
		/// label.
		/// </summary>
		private bool ProgressBattleStart()
		{
			this.MemBattleManager.Start(this.MemDungeonMonsterPosList.PopAutoData(), this.MemDungeonAutoMove.IsEmpty(), this.MemDungeonMonsterPosList.GetCurrentWaveText());
			return true;
		}

		/// <summary>
		/// Clears the finished wave. UpdateEvent queues this before any next move.
		/// </summary>
		private bool ProgressBattleEnd()
		{
			this.MemBattleManager.Clear();
			return true;
		}

		/// <summary>
		/// Returns false after destroying one child of the zone, so it has to be called again until
		/// the zone has no children left. Only then is the zone deactivated, every map object
		/// destroyed and the base release run. Managers set to null on an earlier pass are skipped
		/// on later passes. On logout the zone cleanup is skipped.
		/// </summary>
		public override bool Release()
		{
			CLoadCharacterManager.GetInstace.MercenaryAssetClear();
			CLoadCharacterManager.GetInstace.MemPlayerID.Clear();
			if (this.MemBattleManager != null)
			{
				this.MemBattleManager.Release();
				this.MemBattleManager = null;
			}
			if (this.MemDungeonAutoMove != null)
			{
				this.MemDungeonAutoMove.Release();
				this.MemDungeonAutoMove = null;
			}
			if (this.MemDungeonMonsterPosList != null)
			{
				this.MemDungeonMonsterPosList.Release();
				this.MemDungeonMonsterPosList = null;
			}
			if (this.MemDungeonStartEffect != null)
			{
				this.MemDungeonStartEffect.Release();
				this.MemDungeonStartEffect = null;
			}
			if (!CFrameBase.MemLogout)
			{
				if (null != CMapDataManager.GetInstance.MemZone.Zone)
				{
					if (CMapDataManager.GetInstance.MemZone.Zone.transform.childCount == 0)
					{
						CMapDataManager.GetInstance.MemZone.Zone.SetActive(false);
					}
					else
					{
						UnityEngine.Object.Destroy(CMapDataManager.GetInstance.MemZone.Zone.transform.GetChild(0).gameObject);
						return false;
					}
				}
				foreach (KeyValuePair<string, List<IMapObject>> mapObjects in CMapDataManager.GetInstance.MemObjDB)
				{
					foreach (IMapObject mapObject in mapObjects.Value)
					{
						if (null != mapObject.MyObj)
						{
							UnityEngine.Object.Destroy(mapObject.MyObj);
							mapObject.MyObj = null;
						}
					}
				}
			}
			return base.Release();
		}

		public override void Update()
		{
			base.Update();
			AllObjectManager.GetInstance.Update();
			// The manager is null after BattleImmediatelyEnd or Release; objects keep updating
			// without it.
			if (this.MemBattleManager == null)
			{
				return;
			}
			this.MemBattleManager.Update();
		}

		public override void LateUpdate()
		{
			base.LateUpdate();
			AllObjectManager.GetInstance.LateUpdate();
		}

		/// <summary>
		/// On "BattleEnd" the wave is cleared. If monster waves remain, a move and the next battle
		/// are queued; otherwise the ending scenes are. With three waves, the first two ends lead
		/// to another move and the third leads to ClearScenarioCheck. Any other event goes to the
		/// base frame.
		/// </summary>
		public override void UpdateEvent(object kind_, object data_)
		{
			string text = kind_ as string;
			if (text != null && text == "BattleEnd")
			{
				CBuffManager.GetInstance.DefaultBuff(1);
				// data_ is expected to convert to a bool through Convert.ToBoolean.
				bool isWin = Convert.ToBoolean(data_);
				this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressBattleEnd));
				if (!this.MemDungeonMonsterPosList.IsEmpty())
				{
					this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressStartMove));
					this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressMove));
					this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressBattleStart));
					return;
				}
				this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ClearScenarioCheck));
				return;
			}
			base.UpdateEvent(kind_, data_);
		}

		public override bool NetRecivePacket(CNewMassage message_)
		{
			bool result;
			// The battle manager sees each packet first. Only packets it does not handle go on to
			// the checks below.
			if (this.MemBattleManager != null && this.MemBattleManager.NetRecivePacket(message_))
			{
				result = true;
			}
			else
			{
				switch (message_.MemPacket)
				{
				// World-enter acks return false here without being passed to the base handler.
				case PACKET.X2G_WD_WORLD_ENTER_ACK:
					result = false;
					return result;
				case PACKET.X2G_WD_ENTER_OBJECT_NTF:
				case PACKET.X2G_WD_ALL_OBJECT_NTF:
				// These world packets are treated as handled and dropped while this frame is
				// active.
				case PACKET.X2G_WD_WORLD_LEAVE_ACK:
					result = true;
					return result;
				case PACKET.X2G_AC_LOGIN_ACK:
				{
					X2G_AC_LOGIN_ACK loginAck = message_.GetData<X2G_AC_LOGIN_ACK>();
					// When CheckLoginEff rejects the result code, the packet still counts as
					// handled, and neither the account key nor the reconnect state is touched.
					if (!FrmClient.GetInstance.CheckLoginEff((ushort)loginAck.result))
					{
						result = true;
						return result;
					}
					FrmClient.GetInstance.MemAccountPK = loginAck.accountpk;
					// During a reconnect, items are cleared before the reconnect packet is sent
					// again.
					if (CReconnectManager.GetInstance.MemisReconnet)
					{
						CReconnectManager.GetInstance.ItemAllClear();
						CReconnectManager.GetInstance.CReconnectPaket();
					}
					CNGUIMngr.GetInstance.CloseSmallLoad();
					result = true;
					return result;
				}
				}
				result = base.NetRecivePacket(message_);
			}
			return result;
		}
	}
}
