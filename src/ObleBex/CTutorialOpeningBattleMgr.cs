#pragma warning disable 0618

using UnityEngine;

namespace ObleBex
{
    public class CTutorialOpeningBattleMgr : CBattleManager
    {
        /// <summary>
        /// Offset added to the scenario base code; ScenarioSetting increments it after each use, so
        /// successive calls on one instance yield base+1, base+2 and so on.
        /// </summary>
        private int MemScenariocode = 1;

        public CTutorialOpeningBattleMgr(CFrameBase.FucUpdateEvent fucEvent_)
            : base(fucEvent_)
        {
        }

        public override void Start(CBattleSettingData battlesettingdata_, bool isfinalwave_, string wavetext_)
        {
            // Turns, queued steps, the win/lose view and picking are cleared before rebuilding, so
            // nothing from an earlier battle or wave carries into this one.
            PauseTurnAll();
            MemState = eBattleState.READY;
            MemBattleTurnManager.Clear();
            MemFucActionList.Clear();
            MemWinLose.Close();
            MemPicking.Clear();

            MemBattleUI.BattleOpen();

            // The tower-of-ghosts flag picks the start effect: normal runs show the dungeon start
            // banner with wavetext_ and set the dungeon and zone name, while tower runs use the
            // plain battle-start effect and set no name.
            if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
            {
                MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.NORMAL_DUNGEON_BATTLESTART, wavetext_);
                MemBattleUI.SetDungeonName(wavetext_, CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
            }

            else
            {
                MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.BattleStart);
            }

            // is_boss records whether any slot is a boss; mon_num hands out keys 1, 2, 3 and so on
            // to non-boss monsters, because key 0 is kept for the boss.
            bool is_boss = false;
            int mon_num = 1;
            MemMonsterList.Clear();
            MemIsFinalWave = isfinalwave_;
            for (int i = 0; i < battlesettingdata_.MemMonsterPosList.Count; ++i)
            {
                CZoneBattleMonster monster = new CZoneBattleMonster();
                monster.MemTeam = eBattleTeam.ENEMY;
                monster.MemBattleOrder = battlesettingdata_.MemMonsterPosList[i].SLOT;
                monster.MemMonsterBooty = battlesettingdata_.MemMonsterPosList[i].MemMonsterBooty;
                monster.MemIsBoss = battlesettingdata_.MemMonsterPosList[i].MemIsBoss;
                monster.MemScale = battlesettingdata_.MemMonsterPosList[i].MemScale;
                monster.MemObjectData = new CMonster();
                // Enemy IDs are the local player's ID plus the slot plus 20; e.g. MyID 1000 and
                // slot 3 give 1023, so different slots get different IDs within one battle.
                monster.MemObjectData.MemID = CPlayerManager.GetInstance.MyID + monster.MemBattleOrder + 20;
                monster.MemObjectData.MemObjectCode = battlesettingdata_.MemMonsterPosList[i].MemMonsterCode;
                monster.MemObjectData.MemNickName = "Mon-" + monster.MemBattleOrder;

                // When this lookup returns null the monster is still added, but without ability
                // data, enemy-team UI entry, boss name, general attack, attribute, skills or
                // passives.
                CMonsterData monster_data = COtherXMLParser.GetInstance.GetMonsterData(monster.MemObjectData.MemObjectCode);

                if (monster_data != null)
                {
                    monster.SetAbilityData(battlesettingdata_.MemMonsterPosList[i], monster_data.MemJobCode);
                    MemBattleUI.SetEnemyTeamData(monster.MemBattleOrder, monster_data.MemIconNum, 0, 0);
                }

                if (monster.MemIsBoss == 1)
                {
                    // A boss is keyed 0 and its XML name becomes the battle UI's boss label; a
                    // non-boss takes the next key from mon_num.
                    MemMonsterList.Add(0, monster);
                    if (monster_data != null)
                    {
                        MemBattleUI.MemBoss = monster_data.MemName;
                    }
                    is_boss = true;
                }

                else
                {
                    MemMonsterList.Add(mon_num++, monster);
                }

                if (monster_data != null)
                {
                    monster.MemGeneralAttack = monster_data.MemGeneralSkill;
                    monster.MemAttribute = monster_data.MemAttribute;
                }
                monster.MemAttributeValue = battlesettingdata_.MemMonsterPosList[i].MemAttributeValue;

                // Both skill loops test monster_data in their conditions, so they run zero times
                // for an unknown monster; entries whose skill or passive data is missing are
                // skipped rather than ending the loop.
                for (ushort j = 0; monster_data != null && j < monster_data.MemSkillList.Count; ++j)
                {
                    CSkillData skill_data = COtherXMLParser.GetInstance.GetSkillData(monster_data.MemSkillList[j]);

                    if (skill_data == null)
                    {
                        continue;
                    }

                    // Skill code and success probability are narrowed to ushort for the battle
                    // skill record.
                    monster.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skill_data.MemSkillCode, (ushort)skill_data.MemProbSucesee, skill_data.MemIncreaseactTime));
                }

                for (ushort j = 0; monster_data != null && j < monster_data.MemPassiveList.Count; ++j)
                {
                    CPassiveSkill passive_skill = COtherXMLParser.GetInstance.GetPassiveSkill(monster_data.MemPassiveList[j]);

                    if (passive_skill == null)
                    {
                        continue;
                    }

                    monster.MemMyPassiveSkillList.Add(passive_skill);
                }

                monster.MemScaleType = battlesettingdata_.MemMonsterPosList[i].MemScaleType;

                // Scale size is the resolution ratio times the effect-size value for this slot's
                // scale type; e.g. ratio 1.5 and value 2 give 3. Without a matching entry
                // MemScaleSize keeps its initial value.
                CEffectSizeData effect_size = COtherXMLParser.GetInstance.GetEffectSizeData(battlesettingdata_.MemMonsterPosList[i].MemScaleType);
                if (effect_size != null)
                {
                    monster.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect_size.MemScaleValue;
                }

                monster.MemCurrentPosition = battlesettingdata_.MemMonsterPosList[i].MemStartPosition;
                monster.MemForward = battlesettingdata_.MemMonsterPosList[i].MemStartForward;
            }

            // AddUpdateMonster is called only after every slot is built, with the full list and
            // the boss flag.
            AddUpdateMonster(MemMonsterList, is_boss);

            MemEnemyCount = 0;
            // The maximum counts every slot, boss included, while the defeated counter restarts at
            // zero.
            MemEnemyCountMax = battlesettingdata_.MemMonsterPosList.Count;
            if (is_boss)
            {
                // Boss waves queue boss staging and boss creation first, then the camera steps if
                // the current camera has a CCameraZoom, then the ready direction and the regular
                // add and create steps.
                MemFucActionList.AddNewFunList(BossStartDirectAddComponent);
                MemFucActionList.AddNewFunList(ProgressCreateBossMonster);

                //보스와 함께 만든 뒤 시작
                CCameraZoom camera = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
                if (camera != null)
                {
                    camera.InitBattle();
                    MemFucActionList.AddNewFunList(camera.StartBattleCameraOn);
                    MemFucActionList.AddNewFunList(camera.UpdateBattleCameraOn);
                }
                MemFucActionList.AddNewFunList(StartDirectReady);
                MemFucActionList.AddNewFunList(ProgressAddMonster);
                MemFucActionList.AddNewFunList(ProgressCreateMonster);
            }

            else
            {
                //보스가 없을 경우에는 원래대로 진행한다.
                MemFucActionList.AddNewFunList(ProgressCreateMonster);
            }

            //보스가 있을 경우에는 위쪽에서 처리했음으로 아래는 실행할 필요가 없다.
            if (!is_boss)
            {
                // Without a boss the camera is set up here instead: normal runs call InitBattle
                // and queue the camera steps, tower runs call InitBattleTowerOfGhosts and queue
                // none. A camera without CCameraZoom gets no setup at all.
                CCameraZoom camera = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
                if (camera != null)
                {
                    if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
                    {
                        camera.InitBattle();
                        MemFucActionList.AddNewFunList(camera.StartBattleCameraOn);
                        MemFucActionList.AddNewFunList(camera.UpdateBattleCameraOn);
                    }

                    else
                    {
                        camera.InitBattleTowerOfGhosts();
                    }
                }
            }

            // Common tail for both paths, registered in this order: settings, scenario start and
            // wait, start-effect play and wait, passive buff and debuff steps around each team's
            // animation check, and finally ProgressStart.
            MemFucActionList.AddNewFunList(ProgressSetting);
            MemFucActionList.AddNewFunList(ScenarioSetting);
            MemFucActionList.AddNewFunList(ScenarioPlay);
            MemFucActionList.AddNewFunList(MemUIStartEffect.PlayAnimation);
            MemFucActionList.AddNewFunList(MemUIStartEffect.IsPlayAnimation);
            MemFucActionList.AddNewFunList(ProgressPassiveBuff);
            MemFucActionList.AddNewFunList(ProgressPassiveBuffUpdate);
            MemFucActionList.AddNewFunList(MyTeamAniCheck);
            MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
            MemFucActionList.AddNewFunList(ProgressPassiveDeBuffUpdate);
            MemFucActionList.AddNewFunList(EnemyTeamAniCheck);
            MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
            MemFucActionList.AddNewFunList(ProgressStart);

            // Picking starts for the "Monster" target once every step is queued, and the special
            // attacker count is reset for the new battle.
            MemPicking.StartPicking("Monster");

            MemSpecialAttackerCount = 0;
        }

        /// <summary>
        /// Creates the win/lose and battle UI only if absent and lets CNGUIMngr bind them by
        /// reference, so it may replace either instance, before their Init calls. It then registers
        /// the revival window under "RevivalWin" with OkRevivalBattle and CancleRevival as
        /// callbacks, and last switches the battle UI to its tutorial setup.
        /// </summary>
        public override void Initialize()
        {
            if (MemWinLose == null)
            {
                MemWinLose = new CUI_ShowWinLose();
            }

            if (MemBattleUI == null)
            {
                MemBattleUI = new CUIBattle();
            }

            CNGUIMngr.GetInstance.InitBattleUI(ref MemBattleUI, ref MemWinLose);

            MemBattleUI.Init();
            MemWinLose.Init();

            //부활 메세지 추가
            if (MemRevivalWin == null)
            {
                MemRevivalWin = new CUIBattleRevivalWin();
            }
            CNGUIMngr.GetInstance.SetUIClass("RevivalWin", MemRevivalWin);
            CNGUIMngr.GetInstance.InitSubGUI("RevivalWin");
            MemRevivalWin.InitData(OkRevivalBattle, CancleRevival);

            MemBattleUI.InitailizeTutorial();
        }

        /// <summary>
        /// Queued step that starts the scenario talk under the first UI camera's
        /// Anchor-Center/ScenarioTalk node. It raises the manager's scenario flag, stores the new
        /// CGUIScenarioTalk on CNGUIMngr and initializes it with a code chosen from the player's
        /// object code. Returns true once set up, and false only when the node lookup yields null.
        /// </summary>
        private bool ScenarioSetting()
        {
            GameObject scenario_talk_root = CNGUIMngr.GetInstance.GetUICamera(0).transform.FindChild("Anchor-Center/ScenarioTalk").gameObject;
            if (scenario_talk_root != null)
            {
                CNGUIMngr.GetInstance.MemScenarioFlag = true;
                CGUIScenarioTalk scenario = new CGUIScenarioTalk();
                CNGUIMngr.GetInstance.MemScenario = scenario;

                int scenario_code = 0;

                // Object codes 1 to 4 choose bases 10000, 11000, 12000 and 13000; any other code
                // falls back to 10000.
                switch (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
                {
                    case 1:
                        {
                            scenario_code = 10000;
                            break;
                        }
                    case 2:
                        {
                            scenario_code = 11000;
                            break;
                        }
                    case 3:
                        {
                            scenario_code = 12000;
                            break;
                        }
                    case 4:
                        {
                            scenario_code = 13000;
                            break;
                        }
                    default:
                        {
                            scenario_code = 10000;
                            break;
                        }

                }

                // Post-increment adds the current offset and then advances it; e.g. object code 2
                // on the first call gives 11000 + 1 = 11001, and a second call on the same
                // instance gives 11002.
                scenario_code += MemScenariocode++;

                scenario.Init(scenario_talk_root, scenario_code);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Polled step that returns true only once CScenarioManager sets its end flag, and false
        /// while the scenario is still running.
        /// </summary>
        private bool ScenarioPlay()
        {
            if (CScenarioManager.GetInstance.MemScenarioEndFlag)
            {
                return true;
            }

            return false;
        }
    }
}
