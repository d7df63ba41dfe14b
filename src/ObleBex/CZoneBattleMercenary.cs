/*
 * A mercenary battle unit: stats are derived from table data plus level and enchant, and its model
 * is loaded from the mercenary table. It can be swapped out mid-fight. StartMyChangeMove or
 * StartFriendChangeMove sets the swap state to 1. Each UpdateDungeonMove frame then pulls the unit
 * back, destroys the old model, installs MemFriendData through ChangeRentalObject, and advances it
 * back into place. Listeners are told through EvtRecvMessage with the new unit or with null.
 */
using UnityEngine;

namespace ObleBex {
    public class CZoneBattleMercenary : CZoneBattle {
        public byte MemEnchant;
        public CBaseObject MemPlayerData;

        #region - Mercenary : change data
        public float MemFriendBaseHP;
        public float MemFriendBaseMaxHP;
        /// <summary>
        /// Data that replaces MemObjectData at the swap midpoint. When null, the slot is left empty
        /// and the UI change event carries null.
        /// </summary>
        public CBaseObject MemFriendData;
        /// <summary>
        /// Swap phase: 0 idle, 1 pulling back, 2 loading the replacement model, 3 coming forward
        /// again.
        /// </summary>
        private int MemChangState;
        /// <summary>
        /// Both the swap distance and the swap timer are in movement units. The timer grows 16 per
        /// second, so a distance of 8 takes half a second per leg.
        /// </summary>
        private float MemChangeDistance;
        private float MemChangTime;
        #endregion

        public CZoneBattleMercenary()
        {
            MemEnchant = 0;
        }

        /// <summary>
        /// Level growth applies level - 1 times, and a limit bonus is added only from level 31 up.
        /// Example: level 35, enchant 2 gives MemHp + LevelHP*34 + LimitHp*5 + EnchantHP*2. Level 0
        /// gives nextlevel -1 and subtracts one growth step.
        /// </summary>
        public void SetAbilityData(CMercenaryBase data_, byte beforelevel_, byte enchant_)
        {
            float hp_ = data_.MemHp;
            int nextlevel_ = beforelevel_ - 1;
            hp_ += (data_.MemLevelHP * nextlevel_);
            hp_ += ((beforelevel_ < 31) ? 0 : data_.MemLimitHp * (beforelevel_ - 30));
            hp_ += (data_.MemEnchantHP * enchant_);

            // Current and max HP get the same value, so the mercenary starts at full health.
            SetTotalHP(hp_);
            SetTotalMaxHP(hp_);

            MemAttack.Base = data_.MemAttack;
            MemAttack.Base += (data_.MemLevelAttack * nextlevel_);
            MemAttack.Base += (beforelevel_ < 31) ? 0 : data_.MemLimitAttack * (beforelevel_ - 30);
            // Enchant values are cast to int before multiplying, so any fraction in the table is
            // dropped.
            MemAttack.Base += ((int)data_.MemEnchantAttack * enchant_);

            MemDefence.Base = data_.MemDefense;
            MemDefence.Base += ((int)data_.MemLevelDefense * nextlevel_);
            MemDefence.Base += (beforelevel_ < 31) ? 0 : data_.MemLimitDefence * (beforelevel_ - 30);
            MemDefence.Base += ((int)data_.MemEnchantDefense * enchant_);

            MemMissProb.Base = data_.MemMissProb;
            MemAction.Base = data_.MemIncreaseAct;

            StartAggro(data_.MemJobCode);
        }
        /// <summary>
        /// Requires object data and the Ready creation state. It looks up the mercenary row by
        /// object code, loads its dungeon model, lets CreateSettingObj attach it, then scales it by
        /// the row's scale.
        /// </summary>
        public override bool CreateObject()
        {
            CBaseObject pData_ = MemObjectData;
            if (pData_ == null)
                return false;

            if (MemCreateObjectState != CZoneObject.eCreatObjectState.Ready)
                return false;

            GameObject ob_ = null;
            CMercenaryBase pBase_ = COtherXMLParser.GetInstance.GetMercenaryData(MemObjectData.MemObjectCode);
            if (pBase_ == null)
                return false;
            ob_ = CLoadCharacterManager.GetInstace.GetAnotherCharacter(pBase_.MemId, eWorldType.DUNGEON);
            if (!CreateSettingObj(ref ob_))
                return false;
            ob_.transform.localScale = ob_.transform.localScale * pBase_.MemScale;
            return true;
        }
        /// <summary>
        /// Same checks as CreateObject, but the model is parented directly under the existing
        /// MemGameObject as MemModeling instead of going through CreateSettingObj. It also wires
        /// events, animation, shadow and bone references itself. createName_ is not read.
        /// </summary>
        public bool ChangeRentalObject(string createName_)
        {
            CBaseObject pData_ = MemObjectData;
            if (pData_ == null)
                return false;

            if (MemCreateObjectState != CZoneObject.eCreatObjectState.Ready)
                return false;

            CMercenaryBase pBase_ = COtherXMLParser.GetInstance.GetMercenaryData(MemObjectData.MemObjectCode);
            if (pBase_ == null)
                return false;

            MemModeling = CLoadCharacterManager.GetInstace.GetAnotherCharacter(pBase_.MemId, eWorldType.DUNGEON);
            if (MemModeling == null)
                return false;

            // The animation event relay is pointed back at this unit so model animation events
            // reach it.
            AnimationEventKey ref_ = MemModeling.GetComponent<AnimationEventKey>();
            if (ref_ == null)
                ref_ = MemModeling.AddComponent<AnimationEventKey>();

            ref_.MemData = this;
            MemModeling.transform.parent = MemGameObject.transform;
            MemModeling.transform.localPosition = Vector3.zero;
            MemModeling.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Marking End keeps a later CreateObject or ChangeRentalObject from loading the model
            // again.
            MemCreateObjectState = CZoneObject.eCreatObjectState.End;

            MemAnimationSupport = MemModeling.GetComponent<AnimationSupport>();
            if (MemAnimationSupport == null)
                MemAnimationSupport = MemModeling.AddComponent<AnimationSupport>();

            // The shadow lives on MemGameObject, which survives the swap, so it is created only
            // once.
            if (null == MemShadow)
                MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);
            PlayAnimation("Wait");

            // Only missing references are looked up. Unity's overloaded null check treats
            // references into the destroyed previous model as null, so those are looked up again
            // in the new model.
            if (MemDummyID == null) {
                Transform dummy_ = CGUIPrefabManager.GetInstance.FindChildALL(MemModeling.transform, "Dummy_ID");
                if (dummy_ != null)
                    MemDummyID = dummy_;
            }

            if (MemDummyBody == null) {
                Transform dummy_ = CGUIPrefabManager.GetInstance.FindChildALL(MemModeling.transform, "Bip01 Spine");
                if (dummy_ != null)
                    MemDummyBody = dummy_;
            }

            if (MemDummyC == null) {
                Transform dummy_ = CGUIPrefabManager.GetInstance.FindChildALL(MemModeling.transform, "Dummy_C");
                if (dummy_ != null)
                    MemDummyC = dummy_;
            }

            if (MemDummyDamage == null) {
                Transform dummy_ = CGUIPrefabManager.GetInstance.FindChildALL(MemModeling.transform, "Dummy_DAMAGE");
                if (dummy_ != null)
                    MemDummyDamage = dummy_;
            }

            if (MemDummyAttack == null) {
                // Unlike the other bone lookups, this one searches MemGameObject rather than the
                // model.
                Transform dummy_ = CGUIPrefabManager.GetInstance.FindChildALL(MemGameObject.transform, "Dummy_ATTACK");
                if (dummy_ != null)
                    MemDummyAttack = dummy_;
            }

            // The model's box collider is kept but fully switched off: disabled, not a trigger,
            // and its object deactivated.
            if (MemBoxCollider == null) {
                Transform boxcollider_ = CGUIPrefabManager.GetInstance.FindChildALL(MemModeling.transform, "Box_collider");
                if (boxcollider_ != null) {
                    MemBoxCollider = boxcollider_.collider;
                    MemBoxCollider.enabled = false;
                    MemBoxCollider.isTrigger = false;
                    boxcollider_.gameObject.SetActive(false);
                }
            }
            return true;
        }
        /// <summary>
        /// Begins a swap for the player's own mercenary: turns it around, runs it back, and hides
        /// its HP bar and order UI for the swap. If the current unit has no HP left, its model and
        /// shadow are hidden first.
        /// </summary>
        public void StartMyChangeMove()
        {
            MemChangeDistance = 8.0f;
            MemChangTime = 0.0f;
            MemChangState = 1;
            MemGameObject.transform.forward = -MemGameObject.transform.forward;
            PlayAnimation("Run");
            if (MemObjectData != null && GetTotalHP() <= 0) {
                MemModeling.SetActive(false);
                if (MemShadow != null)
                    MemShadow.SetActive(false);
            }
            if (MemHpBarObject != null) {
                SetHpBarObjForFill(GetTotalHP());
                MemHpBarObject.SetHide(true);
            }
            if (null != MemUIBattleOrder)
                MemUIBattleOrder.gameObject.SetActive(false);
        }
        /// <summary>
        /// Only primes the swap counters. Unlike StartMyChangeMove, it does not turn the unit, play
        /// an animation or hide UI.
        /// </summary>
        public void StartFriendChangeMove()
        {
            MemChangeDistance = 8.0f;
            MemChangTime = 0.0f;
            MemChangState = 1;
        }
        /// <summary>
        /// Per-frame move along the XZ line from MemStartPosition to MemDestPosition. The unit is
        /// placed at distance diff_ along that line, which the offset and swap phases below adjust.
        /// It returns true only on the frame the move and any swap both finish.
        /// </summary>
        public override bool UpdateDungeonMove()
        {
            if (MemMoveState == eState.None)
                return false;

            Vector2 start_ = new Vector2(MemStartPosition.x, MemStartPosition.z);
            Vector2 dest_ = new Vector2(MemDestPosition.x, MemDestPosition.z);
            Vector2 direction_ = dest_ - start_;
            direction_.Normalize();

            // Run distance grows 28 units per second and stops growing once the straight move has
            // ended.
            if (MemMoveState != eState.StraightMove_End)
                MemRunDistance += Time.deltaTime * 28;
            
            float diff_ = MemRunDistance;
            // While MemIsA is set, the start point is shifted along world Z by MemA. An extra
            // distance growing 16 per second is also added until it reaches MemA; the offset is
            // then cleared and the HP bar and order UI are shown again.
            if (MemIsA) {
                MemATime += Time.deltaTime * 16;
                diff_ += MemATime;
                start_ = new Vector2(start_.x, start_.y + MemA);

                if (MemA <= MemATime) {
                    MemIsA = false;
                    MemATime = 0.0f;
                    MemA = 0.0f;
                    diff_ = MemRunDistance;
                    start_ = new Vector2(MemStartPosition.x, MemStartPosition.z);
                    if (MemObjectData != null) {
                        if (MemHpBarObject != null) {
                            SetHpBarObjForFill(GetTotalHP());
                            MemHpBarObject.SetHide(false);
                        }
                        if (null != MemUIBattleOrder) {
                            MemUIBattleOrder.gameObject.SetActive(true);
                            TurnOffUIBattleOrder();
                        }
                    }
                }
            }
            // Pulling back: subtracting the timer moves the unit behind its run point. Example:
            // after 0.25 s the timer is 4, so the unit sits 4 units back. When the timer reaches
            // the swap distance, the old model is destroyed.
            if (MemChangState == 1) {
                MemChangTime += Time.deltaTime * 16.0f;
                diff_ -= MemChangTime;
                if (MemChangeDistance <= MemChangTime) {
                    MemChangTime = 0.0f;
                    diff_ = MemRunDistance - MemChangeDistance;
                    if (MemModeling != null) {
                        UnityEngine.Object.Destroy(MemModeling);
                        MemModeling = null;
                    }
                    // With no replacement, the swap skips loading and goes straight to the return
                    // leg. Otherwise the creation and load states are reset so ChangeRentalObject
                    // passes its Ready check next frame.
                    if (MemFriendData == null) {
                        MemChangState = 3;
                        EvtRecvMessage(eEVT_BATTLE.UI_MERCENARY_DATA_CHANAGE, MemBattleOrder, null);
                    }
                    else {
                        MemChangState = 2;
                        MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
                        MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;
                    }
                    // Assigned even when null, which leaves the slot without object data.
                    MemObjectData = MemFriendData;
                    if (MemHpBarObject != null) {
                        MemHpBarObject.SetHide(true);
                    }
                    if (null != MemUIBattleOrder)
                        MemUIBattleOrder.gameObject.SetActive(false);
                }
            }
            // If loading fails, the state stays 2 and the frame returns before positioning, so the
            // load is retried next frame. On success, the -8 offset matches the start of the
            // return leg.
            if (MemChangState == 2) {
                if (!ChangeRentalObject("-dg"))
                    return false;
                MemChangState = 3;
                diff_ -= MemChangeDistance;
                PlayAnimation("Run");
                EvtRecvMessage(eEVT_BATTLE.UI_MERCENARY_DATA_CHANAGE, MemBattleOrder, this);
            }
            else if (MemChangState == 3) {
                // Return leg: the offset goes from -distance to 0 as the timer climbs back to the
                // swap distance, then the swap ends and the UI is restored.
                MemChangTime += Time.deltaTime * 16.0f;
                diff_ = diff_ + MemChangTime - MemChangeDistance;
                if (MemChangeDistance <= MemChangTime) {
                    MemChangState = 0;
                    MemChangTime = 0.0f;
                    diff_ = MemRunDistance + MemChangeDistance;
                    if (MemObjectData != null) {
                        if (MemHpBarObject != null) {
                            SetHpBarObjForFill(GetTotalHP());
                            MemHpBarObject.SetHide(false);
                        }
                        if (null != MemUIBattleOrder) {
                            MemUIBattleOrder.gameObject.SetActive(true);
                            TurnOffUIBattleOrder();
                        }
                    }
                }
            }

            Vector2 move_ = start_ + (direction_ * diff_);
            RaycastHit hitobj_;
            // The ray is cast from height 500, 1000 units down, against the TerrainB layer only,
            // to snap the unit onto the ground. On a miss, the current height is kept.
            Ray ray_ = new Ray(new Vector3(move_.x, 500.0f, move_.y), Vector3.down);
            if (Physics.Raycast(ray_, out hitobj_, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB"))) {
                MemGameObject.transform.position = hitobj_.point;
            }
            else {
                MemGameObject.transform.position = new Vector3(move_.x,
                    MemGameObject.transform.position.y, move_.y);
            }
            
            // Compares against start_, which may still include the MemA offset this frame.
            if (Vector2.Distance(dest_, start_) <= MemRunDistance) {
                MemMoveState = eState.StraightMove_End;
            }

            // A swap in progress keeps the unit moving past the end of the straight move, so
            // arrival waits until the swap state is back to 0.
            if (MemMoveState == eState.StraightMove_End && MemChangState == 0) {
                MemMoveState = eState.None;
                MemRunDistance = 0.0f;
                PlayAnimation("Wait01");
                MemCurrentPosition = MemDestPosition;
                MemGameObject.transform.position = MemDestPosition;
                if (MemIsA) {
                    MemIsA = false;
                    MemATime = 0.0f;
                    MemA = 0.0f;
                    if (MemHpBarObject != null) {
                        SetHpBarObjForFill(GetTotalHP());
                        MemHpBarObject.SetHide(false);
                    }
                    if (null != MemUIBattleOrder) {
                        MemUIBattleOrder.gameObject.SetActive(true);
                        TurnOffUIBattleOrder();
                    }
                }
                return true;
            }
            return false;
        }
    }
}
