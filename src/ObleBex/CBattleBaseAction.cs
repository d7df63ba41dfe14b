/*
 * Runs one battle skill action from start to finish. Initialize checks and stores the skill code,
 * the acting object and the target list. Update then runs the queued action callbacks each frame
 * until they report completion, and at that point it calls Release. The constructor subscribes
 * EvtMessageEventKey to CEvtMsgManager, so animation and effect text keys reach ProcessEventKey
 * for each target. ProcessEventKey decides misses, damage, heals, debuff clearing, buffs and
 * camera shakes, and SetAttackResult applies damage, plays sounds and effects, and raises the
 * static MemEvtRecvMessage event. Release fires ATTACK_END, marks the skill unusable on the actor,
 * clears the shared target list and unsubscribes.
 */
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    class CBattleBaseAction
    {
        /// <summary>
        /// Queue of action-component callbacks. Update runs it through ActionMain, subclasses fill
        /// it with AddIndexAction, and callers can push a callback to the front with
        /// AddOnlyFirstAction.
        /// </summary>
        protected CFucActionListEx MemFunActionList;
        /// <summary>
        /// The acting battle object. It is null before a successful Initialize and again after
        /// Release. Incoming events are matched against it so that each action reacts only to its
        /// own actor.
        /// </summary>
        protected CZoneBattle MemActionObject;
        /// <summary>
        /// The caller's list of CBattleTargetInfo entries, stored by reference rather than copied.
        /// Each entry keeps its miss flag, hit count and shake flag across successive event keys.
        /// </summary>
        protected ArrayList MemTargetObjectList;
        /// <summary>
        /// Skill code set by Initialize. Every event looks up skill, effect and text-key data by
        /// this code, and Release uses it to find the actor's matching skill entry.
        /// </summary>
        protected int MemSkillCode;

        /// <summary>
        /// Subscribes the handler as soon as the object exists. Release later passes
        /// DelFucEventEffect a new delegate built from the same instance and method, which compares
        /// equal to the registered one, so the same handler is removed.
        /// </summary>
        public CBattleBaseAction()
        {
            MemActionObject = null;
            MemFunActionList = new CFucActionListEx();
            MemSkillCode = 0;

            CEvtMsgManager.SetFucEventEffect(new CEvtMsgManager.FucEventEffect(EvtMessageEventKey));
        }
        /// <summary>
        /// Static, so it is shared by every action instance. Any subscriber receives TARGET_DIE,
        /// TARGET_DAMAGE and ATTACK_END from all running actions.
        /// </summary>
        public static event CBattleManager.FucEvtRecvMessage MemEvtRecvMessage;

        /// <summary>
        /// Returns false and leaves the fields unchanged if the skill data, the actor or its game
        /// object or animation support is null, or if the target list is null or empty. Example: a
        /// list with two good entries and one null entry fails the whole call.
        /// </summary>
        public virtual bool Initialize(CSkillData skillData_, CZoneBattle actionObject, ArrayList targetObjectList_)
        {
            if (null == skillData_)
            {
                return false;
            }

            if (null == actionObject)
            {
                return false;
            }

            if (null == actionObject.MemGameObject)
            {
                return false;
            }

            if (null == actionObject.MemAnimationSupport)
            {
                return false;
            }

            if (null == targetObjectList_)
            {
                return false;
            }

            if (0 >= targetObjectList_.Count)
            {
                return false;
            }

            // Checks each entry's battle object, object data and game object, because the event
            // handlers and effect placement dereference them later.
            foreach (CBattleTargetInfo tempData in targetObjectList_)
            {
                if (null == tempData)
                {
                    return false;
                }
                if (tempData.MemBattleObject == null)
                {
                    return false;
                }
                if (null == tempData.MemBattleObject.MemObjectData)
                {
                    return false;
                }
                if (null == tempData.MemBattleObject.MemGameObject)
                {
                    return false;
                }
            }
            // The fields are assigned only after every check has passed, so a failed call never
            // leaves the action half configured.
            MemSkillCode = skillData_.MemSkillCode;
            MemActionObject = actionObject;
            MemTargetObjectList = targetObjectList_;

            return true;
        }

        /// <summary>
        /// Returns true while the action list still has work. On the first false it calls Release,
        /// which clears the list, fires ATTACK_END and unsubscribes, so the instance is finished
        /// once this returns false.
        /// </summary>
        public virtual bool Update()
        {
            if (false == MemFunActionList.ActionMain())
            {
                Release();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps the component's UpdateAction as a callback stored at the given position in the
        /// action list.
        /// </summary>
        protected void AddIndexAction(int index_, IActionConponent addActonConponen_)
        {
            MemFunActionList.AddIndexFucList(index_, new CFucActionListEx.FUC_ACTION(addActonConponen_.UpdateAction));
        }

        /// <summary>
        /// Inserts the component's callback at position 0, ahead of every callback already queued.
        /// </summary>
        public void AddOnlyFirstAction(IActionConponent addActonConponen_)
        {
            MemFunActionList.InsertFucList(0, new CFucActionListEx.FUC_ACTION(addActonConponen_.UpdateAction));
        }

        /// <summary>
        /// parameter1_ carries the text key string for both event kinds. Every live action receives
        /// every event, so each branch first filters for this action's actor before touching its
        /// targets.
        /// </summary>
        public void EvtMessageEventKey(CEvtMsgManager.eEVENT_MEAAGE_ID eventID, object parameter0_, object parameter1_)
        {
            string textEventKey = parameter1_ as string;

            switch (eventID)
            {
                case CEvtMsgManager.eEVENT_MEAAGE_ID.ANIMATION_TEXT_KEY:
                    {
                        CZoneBattle battleObj = parameter0_ as CZoneBattle;
                        if (null == battleObj) return;

                        if (null == MemActionObject) return;
                        // Animation keys from other actors' animations are ignored by comparing
                        // the sender with the stored actor.
                        if (false == MemActionObject.Equals(parameter0_)) return;

                        foreach (CBattleTargetInfo tempTargetInfo in MemTargetObjectList)
                        {
                            if (tempTargetInfo.MemBattleObject == null)
                            {
                                continue;
                            }

                            GameObject temptarget = tempTargetInfo.MemBattleObject.MemGameObject;


                            // A "prjt" key plays one moving effect, named from the skill's effect
                            // name plus "_prjt", from the actor to the first target that has a
                            // battle object. The break then ends the loop, so no other target gets
                            // it and ProcessEventKey is not called for this key.
                            if (true == textEventKey.Equals("prjt"))
                            {
                                CEffectData effectdatqa = COtherXMLParser.GetInstance.GetEffectData(MemSkillCode);

                                string EffectMovename = effectdatqa.MemEffectName + "_prjt";
                                CBaseSingleTon<EffectManager>.GetInstance.PlayEffectMove(EffectMovename, MemActionObject.MemGameObject, temptarget);

                                break;
                            }
                            ProcessEventKey(tempTargetInfo, textEventKey);

                        }
                    }
                    break;

                case CEvtMsgManager.eEVENT_MEAAGE_ID.EFFECT_TEXT_KEY:
                    {
                        // Effect keys are matched by comparing the effect's game object ID with
                        // the actor's MemID. MemManagementID is passed on so that
                        // EffectForEventkey can find the running effect that launches the
                        // projectile.
                        CEffectKeyData effectKeyData = parameter0_ as CEffectKeyData;
                        if (null == effectKeyData) return;

                        if (effectKeyData.MemGameObjectID != MemActionObject.MemObjectData.MemID) return;

                        foreach (CBattleTargetInfo tempTarget in MemTargetObjectList)
                        {
                            if (tempTarget.MemBattleObject == null)
                            {
                                continue;
                            }

                            ProcessEventKey(tempTarget, textEventKey);

                            EffectForEventkey(tempTarget.MemBattleObject, effectKeyData.MemManagementID, textEventKey);

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks the key by substring in a fixed order: "miss" (only for skills aimed at enemies),
        /// then "shit", "hit" and "shake01". Because the tests form an else-if chain and "shit"
        /// contains "hit", a "shit" key never reaches the "hit" branch. A "miss" key on a skill not
        /// aimed at enemies falls through to the rest of the chain.
        /// </summary>
        protected void ProcessEventKey(CBattleTargetInfo targetInfo_, string evetKey_)
        {
            CZoneBattle tarketObj_ = targetInfo_.MemBattleObject;
            if (null == tarketObj_) return;
            if (null == tarketObj_.MemGameObject) return;

            CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(MemSkillCode);
            if (null == skillData) return;

            if (true == evetKey_.Contains("miss") && skillData.MemTargetTeam == CSkillData.eTargetTeam.ENEMY)
            {
                if (tarketObj_.GetTotalHP() <= 0f) return;

                // Clears the flag before each roll so that every miss key decides again. Later
                // "hit" and "shake01" keys read this flag and skip the target when it is set.
                targetInfo_.MemIsMiss = false;

                // Worked example: a target miss value of 3000 and an actor accuracy of 1000 give
                // 2000. The result is clamped to 0..8000, and the integer Random.Range(1, 10000)
                // returns 1..9999, so a roll at or below 2000 misses. A negative difference clamps
                // to 0, which can never miss.
                double missProb = System.Math.Max(tarketObj_.MemMissProb.TotalDate - MemActionObject.TotalAccracyProb(skillData.MemAccuracyProb), (long)0);
                missProb = System.Math.Min(missProb, (long)8000);
                if (Random.Range(1, 10000) <= missProb)
                {
                    tarketObj_.MemAnimationSupport.Push("Miss");
                    // On a miss the target plays its "Miss" animation and shows the Miss UI text,
                    // and no damage is applied for this key.
                    CBattleUIEffectManager.GetInstance.Play(eDamageState.Miss, tarketObj_.MemDummyDamage, string.Empty);

                    targetInfo_.MemIsMiss = true;
                }

                return;
            }

            long damage = 0;
            int hit = 0;

            // Rolled once per call, even in branches that ignore it. A value of 2 makes GetDamage
            // compute a critical hit and makes SetAttackResult show the Critical state.
            int critical = (Random.Range(1, 10000) <= MemActionObject.TotalCriticalProb(skillData.MemCriticalProb)) ? 2 : 1;

            if (true == evetKey_.Contains("shit"))
            {
                if (tarketObj_.GetTotalHP() <= 0f) return;
                // CPaserEX.StringToInt parses the number that follows "shit" in the key, and a
                // failed parse falls back to 1. This branch neither counts hits nor checks the
                // miss flag.
                hit = (false == CPaserEX.StringToInt(evetKey_, "shit", ref hit)) ? 1 : hit;

                damage = skillData.GetDamage(MemActionObject, tarketObj_, MemActionObject.MemSpeicialDamageMinMax, hit, true, (critical == 2) ? true : false);

                if (critical == 1)
                {
                    SetAttackResult(MemActionObject, evetKey_, tarketObj_, "Damage", eDamageState.Damage, (long)damage, skillData.MemSpecialPoint);
                }
                else if (critical == 2)
                {
                    SetAttackResult(MemActionObject, evetKey_, tarketObj_, "Damage", eDamageState.Critical, (long)damage, skillData.MemSpecialPoint);
                }

                // The shared hit effect is parented to the target's dummy body only when the
                // actor's MemBattleOrder is 0.
                if (0 == MemActionObject.MemBattleOrder)
                {
                    GameObject effectParent = tarketObj_.MemDummyBody.gameObject;

                    CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayParent, tarketObj_, MemActionObject, "hfx-common-shit01", ref effectParent, 0, EffectManager.EffectType.Hit);

                }
            }
            else if (true == evetKey_.Contains("hit"))
            {
                if (tarketObj_.GetTotalHP() <= 0f) return;
                // Counts every "hit" key on this target, including missed ones, because the
                // increment comes before the miss check. The count is compared with the parsed hit
                // total to find the final hit.
                targetInfo_.MemHitCount++;

                if (targetInfo_.MemIsMiss) return;

                // Segment 0 of the key split on '#' holds the hit total, which falls back to 1 if
                // it cannot be parsed. The remaining segments become "Dummy_T" child-name suffixes
                // in the effect placement code.
                string[] hitdata = evetKey_.Split('#');
                hit = (false == CPaserEX.StringToInt(hitdata[0], "hit", ref hit)) ? 1 : hit;

                switch (skillData.MemSkillKind)
                {
                    case (int)eSKILL_KIND.DAMAGE:

                        // The actor's general attack passes 0 as the min-max argument. Every other
                        // damage skill uses MemSkillDamageMinMax.
                        if (MemActionObject.MemGeneralAttack == skillData.MemSkillCode)
                        {
                            damage = skillData.GetDamage(MemActionObject, tarketObj_, 0, hit, true, (critical == 2) ? true : false);
                        }
                        else
                        {
                            damage = skillData.GetDamage(MemActionObject, tarketObj_, MemActionObject.MemSkillDamageMinMax, hit, true, (critical == 2) ? true : false);
                        }

                        if (critical == 1)
                        {
                            SetAttackResult(MemActionObject, evetKey_, tarketObj_, "Damage", eDamageState.Damage, (long)damage, skillData.MemSpecialPoint);
                        }
                        else if (critical == 2)
                        {
                            SetAttackResult(MemActionObject, evetKey_, tarketObj_, "Damage", eDamageState.Critical, (long)damage, skillData.MemSpecialPoint);
                        }

                        if (0 < skillData.MemBuffCode)
                        {
                            // The buff is added once, either on the final hit (count equal to the
                            // parsed total) or as soon as the target's HP has reached 0. The
                            // damage just dealt is passed along with the base damage.
                            if (targetInfo_.MemHitCount == hit || tarketObj_.GetTotalHP() <= 0f)
                            {
                                CBattleBuffManager.GetInstance.Add(MemActionObject, tarketObj_, skillData.MemBuffCode, skillData.GetBaseDamage(MemActionObject.MemObjectData.GetLevel(), MemActionObject.MemAttack.TotalDate), (long)damage);
                            }
                        }

                        break;


                    case (int)eSKILL_KIND.HEAL:
                        // A heal applies only on the final hit, so a heal spread over several hits
                        // restores HP once.
                        if (targetInfo_.MemHitCount != hit) break;

                        damage = skillData.GetDamage(MemActionObject, tarketObj_, MemActionObject.MemHealMinMax, hit, false, (critical == 2) ? true : false);

                        // Worked example: HP 800, a heal of 300 and a max HP of 1000 give 1100,
                        // which is clamped to 1000. The HP bar is then refilled and the HealHP
                        // text shows the full 300.
                        float tempHP = tarketObj_.GetTotalHP() + damage;
                        tempHP = Mathf.Min(tempHP, tarketObj_.GetTotalMaxHP());
                        tarketObj_.SetTotalHP(tempHP);
                        tarketObj_.SetHpBarObjForFill(tempHP);
                        CGameCameraManager.GetInstance.HitSkillCamera(MemActionObject.MemObjectData.MemID, tarketObj_.MemDummyBody);
                        CBattleUIEffectManager.GetInstance.Play(eDamageState.HealHP, tarketObj_.MemDummyDamage, damage.ToString());

                        CEffectTextKeyData effecttextdataheal = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);

                        if (null != effecttextdataheal)
                        {
                            // Plays the skill's text-key sound on the object named "SoundManager"
                            // when sound data exists for its sound ID.
                            Soundmanager soundma = GameObject.Find("SoundManager").GetComponent<Soundmanager>();

                            if (soundma != null)
                            {
                                CGameSoundData teampsounddata = CGameSoundXMLParser.GetInstance.GetSoundData(effecttextdataheal.MemSoundID);

                                if (null != teampsounddata)
                                {
                                    soundma.OneShotPlay(teampsounddata.MemUseSoundName);
                                }
                            }
                        }

                        string[] healdata = evetKey_.Split('#');
                      
                        CEffectData actordatqa = null;
                        CEffectTextKeyData effecttextdata = null;
                        GameObject target = null;

                        actordatqa = COtherXMLParser.GetInstance.GetEffectData(MemSkillCode);
                        // Missing effect data or text-key data ends the call here, after the heal
                        // has already been applied.
                        if (null == actordatqa) return;

                        effecttextdata = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);
                        if (null == effecttextdata) return;

                        Vector3 targetpos = (null != tarketObj_.MemDummyBody) ? tarketObj_.MemDummyBody.position : tarketObj_.MemGameObject.transform.position;
                        int hitdatacount = healdata.Length;

                        // With a single key segment, the effect plays on the target's child named
                        // MemHitDummyName. The break that follows leaves the switch case.
                        if (1 == hitdatacount)
                        {
                            target = tarketObj_.MemGameObject;

                            foreach (Transform childTr in tarketObj_.MemGameObject.GetComponentsInChildren<Transform>())
                            {
                                if (childTr.name == actordatqa.MemHitDummyName)
                                {
                                    target = childTr.gameObject;

                                    CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effecttextdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);

                                    break;
                                }
                            }

                            break;
                        }

                        // Segment 1 names a "Dummy_T" child that is searched under the actor's
                        // hierarchy, not the target's. If it is found, the effect plays there.
                        string targetdummyname = "Dummy_T" + healdata[1];
                        Transform childtransform = CGUIPrefabManager.GetInstance.FindChildALL(MemActionObject.MemGameObject.transform, targetdummyname);
                        if (childtransform == null)
                        {
                            target = tarketObj_.MemGameObject;
                            foreach (Transform childTr in tarketObj_.MemGameObject.GetComponentsInChildren<Transform>())
                            {
                                if (childTr.name == actordatqa.MemHitDummyName)
                                {
                                    target = childTr.gameObject;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            target = childtransform.gameObject;
                            CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effecttextdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);
                        }

                        // Segments 2 and later each play one more effect at a matching actor
                        // child, and any name with no matching child is skipped.
                        for (int index = 2; index < healdata.Length; index++)
                        {
                            string tempdummyname = "Dummy_T" + healdata[index];
                            Transform tempcontainer = CGUIPrefabManager.GetInstance.FindChildALL(MemActionObject.MemGameObject.transform, tempdummyname);
                            
                            if (tempcontainer == null)
                            {
                                continue;
                            }
                            else
                            {
                                target = tempcontainer.gameObject;

                                CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effecttextdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);
                            }

                        }

                        break;

                    case (int)eSKILL_KIND.CLEAN_DEBUF:

                        // Runs once, on the final hit. It removes every debuff from the target and
                        // shows BUFF_CLEAN. The text shown is damage.ToString(), and damage is
                        // still 0 on this path.
                        if (targetInfo_.MemHitCount != hit) break;

                        CBattleBuffManager.GetInstance.AllDebuffDelete(tarketObj_);
                        CBattleUIEffectManager.GetInstance.Play(eDamageState.BUFF_CLEAN, tarketObj_.MemDummyDamage, damage.ToString());

                        CGameCameraManager.GetInstance.HitSkillCamera(MemActionObject.MemObjectData.MemID, tarketObj_.MemDummyBody);
                        PlayEffect(evetKey_, tarketObj_);

                        break;

                    case (int)eSKILL_KIND.BUF:

                        // The buff is added only on the final hit, while the skill camera runs on
                        // every hit. This kind applies no damage.
                        if (0 < skillData.MemBuffCode)
                        {
                            if (targetInfo_.MemHitCount == hit)
                            {
                                CBattleBuffManager.GetInstance.Add(MemActionObject, tarketObj_, skillData.MemBuffCode, skillData.GetBaseDamage(MemActionObject.MemObjectData.GetLevel(), MemActionObject.MemAttack.TotalDate));
                            }
                        }

                        CGameCameraManager.GetInstance.HitSkillCamera(MemActionObject.MemObjectData.MemID, tarketObj_.MemDummyBody);

                        break;

                    default:
                        // Any other skill kind only logs a warning and has no battle effect.
                        Debug.LogWarning("skilldata.MemSkillKind");
                        break;
                }
            }

            else if (true == evetKey_.Contains("shake01"))
            {
                // Missed targets never shake the camera.
                if (targetInfo_.MemIsMiss) return;
                if (targetInfo_.MemDiedCheckForCameraShake) return;

                // Once the target's HP is at or below 0, the flag is set but this key still
                // shakes. Only later shake keys for that target are skipped.
                if (tarketObj_.GetTotalHP() <= 0f)
                {
                    targetInfo_.MemDiedCheckForCameraShake = true;
                }

                string[] cameraData = evetKey_.Split('#');

                // The key must split into exactly four '#' segments. Segment 1 is a percent
                // compared with Random.Range(1, 100), which returns 1..99, and segments 2 and 3 go
                // to StartCameraShake. Example: "shake01#50#3#10" shakes when the roll is 50 or
                // less. short.Parse throws on any segment that is not numeric.
                if (4 == cameraData.Length)
                {
                    if (Random.Range(1, 100) <= short.Parse(cameraData[1]))
                    {
                        CGameCameraManager.GetInstance.StartCameraShake(MemActionObject.MemObjectData.MemID, short.Parse(cameraData[2]), short.Parse(cameraData[3]));
                    }
                }

            }

        }

        /// <summary>
        /// The damage passes through SetBarrierDamage, and its return value is subtracted from HP.
        /// diedCheck is true only when this hit takes HP from above 0 to 0 or below, so TARGET_DIE
        /// and the Die animation fire only on the killing hit. Example: HP 50 and a returned value
        /// of 80 give -30, diedCheck becomes true, and HP is stored as 0.
        /// </summary>
        private void SetAttackResult(CZoneBattle MyObj_, string eventkey_, CZoneBattle tarketObj_, string aniName_, eDamageState effectState, float damage_, ushort specialpoint_)
        {
            if (null == tarketObj_.MemAnimationSupport)
            {
                return;
            }

            string playAni = aniName_;

            float barrierdamage = tarketObj_.SetBarrierDamage(damage_);
            float temphp = tarketObj_.GetTotalHP() - barrierdamage;
            bool diedCheck = ((tarketObj_.GetTotalHP() > 0f) && (temphp <= 0f));
            temphp = Mathf.Max(0f, temphp);
            tarketObj_.SetTotalHP(temphp);


            if (tarketObj_.GetTotalHP() <= 0f)
            {
                // Chooses the death sound by type: player-character data, a mercenary battle
                // object, or monster data. For any other type, sound code 0 is looked up.
                int diedsoundcode = 0;

                if (tarketObj_.MemObjectData is CPlayerCharacter)
                {
                    CPlayerCharacter diedCharacter = tarketObj_.MemObjectData as CPlayerCharacter;
                    CCharacterData diedCharacterData = COtherXMLParser.GetInstance.GetCharacterData(diedCharacter.MemObjectCode);

                    if (null != diedCharacterData)
                    {
                        diedsoundcode = diedCharacterData.MemDieSnd;
                    }
                }
                else if (tarketObj_ is CZoneBattleMercenary)
                {
                    CMercenaryBase diedMercenary = COtherXMLParser.GetInstance.GetMercenaryData(tarketObj_.MemObjectData.MemObjectCode);

                    if (null != diedMercenary)
                    {
                        diedsoundcode = diedMercenary.MemDieSnd;
                    }
                }
                else if (tarketObj_.MemObjectData is CMonster)
                {
                    CMonster diedMonster = tarketObj_.MemObjectData as CMonster;
                    CMonsterData diedMonsterData = COtherXMLParser.GetInstance.GetMonsterData(diedMonster.MemObjectCode); ;

                    if (null != diedMonsterData)
                    {
                        diedsoundcode = diedMonsterData.MemDieSnd;
                    }
                }

                Soundmanager soundma = GameObject.Find("SoundManager").GetComponent<Soundmanager>();

                if (soundma != null)
                {
                    CGameSoundData teampsounddata = CGameSoundXMLParser.GetInstance.GetSoundData(diedsoundcode);

                    if (null != teampsounddata)
                    {

                        soundma.OneShotPlay(teampsounddata.MemUseSoundName);
                    }
                }

                playAni = "Die";
                if (diedCheck)
                {
                    // Handlers run synchronously inside the invoke, and the event data is released
                    // right after. Subscribers must therefore not keep the data past the call.
                    CEvtBattleTargetDieData eventsendData = new CEvtBattleTargetDieData(MemActionObject, tarketObj_, damage_, specialpoint_);

                    if (MemEvtRecvMessage != null)
                    {
                        MemEvtRecvMessage(eEVT_BATTLE.TARGET_DIE, eventsendData, 0, null);
                    }

                    eventsendData.Release();
                    eventsendData = null;

                    tarketObj_.MemAnimationSupport.Push(playAni);
                }
            }
            else
            {
                // For a target that survives: a white flash for 0.2, a TARGET_DAMAGE event
                // carrying the barrier-adjusted amount, the hit camera, an HP bar refresh and the
                // Damage animation.
                tarketObj_.StartShiny(0.2f, Color.white);

                if (MemEvtRecvMessage != null)
                {
                    MemEvtRecvMessage(eEVT_BATTLE.TARGET_DAMAGE, new CEvtBattleTargetDamageData(MemActionObject, tarketObj_, barrierdamage, specialpoint_), null, null);
                }

                CGameCameraManager.GetInstance.HitSkillCamera(MemActionObject.MemObjectData.MemID, tarketObj_.MemDummyBody);

                tarketObj_.SetHpBarObjForFill(tarketObj_.GetTotalHP());

                tarketObj_.MemAnimationSupport.Push(playAni);
            }

            // The skill's hit sound plays on every call, whether or not the target died.
            CEffectTextKeyData effecttextdataa = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);

            if (null != effecttextdataa)
            {
                Soundmanager soundma = GameObject.Find("SoundManager").GetComponent<Soundmanager>();

                if (soundma != null)
                {
                    CGameSoundData teampsounddata = CGameSoundXMLParser.GetInstance.GetSoundData(effecttextdataa.MemSoundID);

                    if (null != teampsounddata)
                    {
                        soundma.OneShotPlay(teampsounddata.MemUseSoundName);
                    }
                }
            }

            string[] hitdata = eventkey_.Split('#');

            CEffectData actordata = null;
            CEffectTextKeyData effectdata = null;
            GameObject target = null;

            actordata = COtherXMLParser.GetInstance.GetEffectData(MemSkillCode);
            if (null == actordata) return;

            effectdata = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);
            if (null == effectdata) return;

            Vector3 targetpos = (null != tarketObj_.MemDummyBody) ? tarketObj_.MemDummyDamage.position : tarketObj_.MemGameObject.transform.position;

            // The UI number is the raw damage_ truncated to int, not the barrier-adjusted amount.
            // The state shown changes to BARRIER while the target has a barrier buff.
            CBattleUIEffectManager.GetInstance.Play(tarketObj_.GetBuffState(eBATTLE_BUFF.BARRIER) ? eDamageState.BARRIER : effectState, tarketObj_.MemDummyDamage, ((int)damage_).ToString());


            int hitdatacount = hitdata.Length;
            // Effect placement follows the same segment rules as the heal path. The "Dummy_T"
            // children are searched under MyObj_, and effects at named children use
            // EffectType.None, while the single-segment case uses Hit.
            if (1 == hitdatacount)
            {
                target = tarketObj_.MemGameObject;

                foreach (Transform childTr in tarketObj_.MemGameObject.GetComponentsInChildren<Transform>())
                {
                    if (childTr.name == actordata.MemHitDummyName)
                    {
                        target = childTr.gameObject;

                        CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);

                        break;
                    }
                }

                return;
            }


            string targetdummyname2 = "Dummy_T" + hitdata[1];
            Transform childtransform2 = CGUIPrefabManager.GetInstance.FindChildALL(MyObj_.MemGameObject.transform, targetdummyname2);
            if (childtransform2 == null)
            {
                target = tarketObj_.MemGameObject;
                foreach (Transform childTr in tarketObj_.MemGameObject.GetComponentsInChildren<Transform>())
                {
                    if (childTr.name == actordata.MemHitDummyName)
                    {
                        target = childTr.gameObject;
                        break;
                    }
                }
            }
            else
            {
                target = childtransform2.gameObject;

                CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.None);
            }


            for (int index = 2; index < hitdata.Length; index++)
            {
                string tempdummyname = "Dummy_T" + hitdata[index];
                Transform tempcontainer = CGUIPrefabManager.GetInstance.FindChildALL(MyObj_.MemGameObject.transform, tempdummyname);

                if (tempcontainer == null)
                {
                    continue;
                }
                else
                {
                    target = tempcontainer.gameObject;

                    CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, tarketObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.None);
                }

            }


        }
        /// <summary>
        /// Used by CLEAN_DEBUF. It plays the skill's text-key sound and then places effects with
        /// the same '#' segment rules as SetAttackResult, using EffectType.Hit throughout and
        /// searching the actor's hierarchy for "Dummy_T" children.
        /// </summary>
        private void PlayEffect(string eventkey_, CZoneBattle targetObj_)
        {
            CEffectTextKeyData effecttextdataa = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);

            if (null != effecttextdataa)
            {
                Soundmanager soundma = GameObject.Find("SoundManager").GetComponent<Soundmanager>();

                if (soundma != null)
                {
                    CGameSoundData teampsounddata = CGameSoundXMLParser.GetInstance.GetSoundData(effecttextdataa.MemSoundID);

                    if (null != teampsounddata)
                    {
                        soundma.OneShotPlay(teampsounddata.MemUseSoundName);
                    }
                }
            }

            string[] hitdata = eventkey_.Split('#');

            CEffectData actordata = null;
            CEffectTextKeyData effectdata = null;
            GameObject target = null;

            actordata = COtherXMLParser.GetInstance.GetEffectData(MemSkillCode);
            if (null == actordata) return;

            effectdata = COtherXMLParser.GetInstance.GetEffectTextKeyData(MemSkillCode);
            if (null == effectdata) return;

            Vector3 estimatedTargetLocation = (null != targetObj_.MemDummyBody) ? targetObj_.MemDummyBody.position : targetObj_.MemGameObject.transform.position;

            int hitdatacount = hitdata.Length;
            if (1 == hitdatacount)
            {
                target = targetObj_.MemGameObject;

                foreach (Transform childTr in targetObj_.MemGameObject.GetComponentsInChildren<Transform>())
                {
                    if (childTr.name == actordata.MemHitDummyName)
                    {
                        target = childTr.gameObject;
                        CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, targetObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);

                        break;
                    }
                }

                return;
            }


            string targetdummyname = "Dummy_T" + hitdata[1];
            Transform childtransform = CGUIPrefabManager.GetInstance.FindChildALL(MemActionObject.MemGameObject.transform, targetdummyname);
            if (childtransform == null)
            {
                target = targetObj_.MemGameObject;
                foreach (Transform childTr in targetObj_.MemGameObject.GetComponentsInChildren<Transform>())
                {
                    if (childTr.name == actordata.MemHitDummyName)
                    {
                        target = childTr.gameObject;
                        break;
                    }
                }
            }
            else
            {
                target = childtransform.gameObject;

                CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, targetObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);
            }


            for (int index = 2; index < hitdata.Length; index++)
            {
                string tempdummyname = "Dummy_T" + hitdata[index];
                Transform tempcontainer = CGUIPrefabManager.GetInstance.FindChildALL(MemActionObject.MemGameObject.transform, tempdummyname);

                if (tempcontainer == null)
                {
                    continue;
                }
                else
                {
                    target = tempcontainer.gameObject;

                    CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(EffectManager.eEffectPlayType.ePlayNormal, targetObj_, MemActionObject, effectdata.MemUseSkillName, ref target, 0, EffectManager.EffectType.Hit);
                }

            }
        }

        /// <summary>
        /// Acts only on the exact key "prjt". The projectile starts at the child named
        /// MemStartDummyName inside the running effect whose MemID equals effectID. It ends at the
        /// target's child named MemEndDummyName, or at the target's root object when no child has
        /// that name. The method returns without playing anything for effect types other than
        /// TEXTKEY_MOVE_ATTACK, when no running effect matches, or when the start child is missing.
        /// </summary>
        public virtual void EffectForEventkey(CZoneObject tarketObj_, int effectID, string evetKey_)
        {
            if (null == tarketObj_)
            {
                return;
            }

            if (null == tarketObj_.MemGameObject)
            {
                return;
            }

            if (true == evetKey_.Equals("prjt"))
            {
                CEffectData skillEeffectdataqa = COtherXMLParser.GetInstance.GetEffectData(MemSkillCode);

                if (null == skillEeffectdataqa) return;

                string EffectMovename = skillEeffectdataqa.MemEffectName + "_prjt";

                GameObject target = tarketObj_.MemGameObject;

                foreach (Transform childTr in tarketObj_.MemGameObject.GetComponentsInChildren<Transform>())
                {
                    if (childTr.name == skillEeffectdataqa.MemEndDummyName)
                    {
                        target = childTr.gameObject;
                        break;
                    }
                }

                GameObject startPos = null;

                switch (skillEeffectdataqa.MemEffectType)
                {
                    case CEffectData.eEffectType.TEXTKEY_MOVE_ATTACK:
                        {

                            // Searches the effects currently playing for the one this key refers
                            // to, which gives the launch point for the projectile.
                            EffectData EffectData1 = CBaseSingleTon<EffectManager>.GetInstance.MemCurrentEffect.Find(p => p.MemID == effectID);
                            if (null == EffectData1) break;
                            startPos = EffectData1.MemEffctObject;
                        }
                        break;
                    default:
                        break;
                }

                if (null == startPos)
                {
                    return;
                }

                Transform starttarget = null;
                foreach (Transform StartDummytr in startPos.GetComponentsInChildren<Transform>())
                {
                    if (false == StartDummytr.name.Equals(skillEeffectdataqa.MemStartDummyName))
                    {
                        continue;
                    }

                    starttarget = StartDummytr;
                    break;
                }

                if (null == starttarget) return;

                CBaseSingleTon<EffectManager>.GetInstance.PlayEffectMove(EffectMovename, starttarget.gameObject, target);
            }
        }

        /// <summary>
        /// ATTACK_END is raised before the actor and target fields are cleared, so subscribers
        /// still receive them. The target list is the same instance the caller passed to
        /// Initialize, so clearing it here empties the caller's list too.
        /// </summary>
        public virtual void Release()
        {
            if (MemFunActionList != null)
            {
                MemFunActionList.Clear();
            }
            if (MemEvtRecvMessage != null)
            {
                MemEvtRecvMessage(eEVT_BATTLE.ATTACK_END, MemActionObject, MemTargetObjectList, MemSkillCode);
            }

            if (MemActionObject != null)
            {
                // Only the first skill entry whose code matches is marked unusable.
                for (int index = 0; index < MemActionObject.MemSkillList.Count; index++)
                {
                    CZoneBattle.CBattleObjentSkillData skilldatas = MemActionObject.MemSkillList[index] as CZoneBattle.CBattleObjentSkillData;

                    if (skilldatas.MemCode != MemSkillCode)
                    {
                        continue;
                    }
                    skilldatas.MemIsCanUse = false;
                    break;

                }

                MemActionObject = null;
            }
            if (MemTargetObjectList != null)
            {
                MemTargetObjectList.Clear();
                MemTargetObjectList = null;
            }

            // Unsubscribes last, after which this instance no longer receives animation or effect
            // keys.
            CEvtMsgManager.DelFucEventEffect(new CEvtMsgManager.FucEventEffect(EvtMessageEventKey));
        }

        /// <summary>
        /// Heal skills map to Heal. Any other skill maps to BUFF_PROVOCATION when its buff data's
        /// base code is PROVOCATION. In every other case, including missing buff data, the result
        /// is NONE.
        /// </summary>
        protected eDamageState GetUITextEffect(CSkillData skillData_)
        {
            eDamageState ret = eDamageState.NONE;

            if (skillData_.MemSkillKind == (int)eSKILL_KIND.HEAL)
            {
                ret = eDamageState.Heal;
            }
            else
            {

                CBuffData buffdata = COtherXMLParser.GetInstance.GetBuffData(skillData_.MemBuffCode);
                if (null != buffdata)
                {
                    switch ((eBATTLE_BUFF)buffdata.BASEBUFFCODE)
                    {

                        case eBATTLE_BUFF.PROVOCATION:
                            ret = eDamageState.BUFF_PROVOCATION;
                            break;
                    }
                }
            }
            return ret;
        }
    }
}
