/*
 * Carries battle event data and applies passive-skill effects to a CZoneBattle. The two event
 * classes each hold an attacker, a target, a float damage and a ushort special point, and their
 * Release empties them. The passive subclasses change fields of the target in Add and undo the
 * change in Delete. The numeric ones apply the opposite operation with the same MemValue, so
 * Delete restores the object only after a matching Add with MemValue and MemCompare unchanged.
 * Stat passives choose a flat PlusData or a PercentData field by MemCompare, immunity passives set
 * and clear bool flags, and HP passives rescale current HP to keep its fraction of the maximum.
 */
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 対象にダメージを与えた
    /// </summary>
    public class CEvtBattleTargetDamageData
    {
        /// <summary>
        /// The constructor stores both references exactly as passed, with no null check, and
        /// Release sets them back to null.
        /// </summary>
        public CZoneBattle MemAttackObj;                                          //攻撃者
        public CZoneBattle MemTargetObj;                                          //対象者
        /// <summary>
        /// Kept as a float with no rounding or range check, and reset to 0 by Release.
        /// </summary>
        public float MemDamage;                                                              //ダメージ
        /// <summary>
        /// A ushort, so only values from 0 to 65535 fit; Release resets it to 0.
        /// </summary>
        public ushort MemSpecialPoint;

        /// <summary>
        /// Takes all four values in one call and assigns them in field order; nothing is validated
        /// or computed.
        /// </summary>
        public CEvtBattleTargetDamageData(CZoneBattle attackobj_,CZoneBattle targetobj_,float damage_,ushort specialpoint_)
        {
            this.MemAttackObj = attackobj_;
            this.MemTargetObj = targetobj_;
            this.MemDamage = damage_;
            this.MemSpecialPoint = specialpoint_;
        }

        /// <summary>
        /// Empties the instance: both references become null and both numbers become 0, so it no
        /// longer refers to either CZoneBattle.
        /// </summary>
        public void Release()
        {
            this.MemAttackObj = null;
            this.MemTargetObj = null;
            this.MemDamage = 0;
            this.MemSpecialPoint = 0;
        }
    }

    /// <summary>
    /// 対象の死亡
    /// </summary>
    public class CEvtBattleTargetDieData
    {
        /// <summary>
        /// Has the same four fields as CEvtBattleTargetDamageData; only the type tells a death
        /// event apart from a damage event.
        /// </summary>
        public CZoneBattle MemAttackObj;                                          //攻撃者
        public CZoneBattle MemTargetObj;                                          //対象者
        public float MemDamage;                                                              //ダメージ
        public ushort MemSpecialPoint;

        /// <summary>
        /// Stores the arguments as given, and a null attacker or target is accepted.
        /// </summary>
        public CEvtBattleTargetDieData(CZoneBattle attackobj_, CZoneBattle targetobj_, float damage_, ushort specialpoint_)
        {
            this.MemAttackObj = attackobj_;
            this.MemTargetObj = targetobj_;
            this.MemDamage = damage_;
            this.MemSpecialPoint = specialpoint_;
        }

        /// <summary>
        /// Resets every field the same way as the damage event's Release.
        /// </summary>
        public void Release()
        {
            this.MemAttackObj = null;
            this.MemTargetObj = null;
            this.MemDamage = 0;
            this.MemSpecialPoint = 0;
        }
    }

    /// <summary>
    /// 毒無効化ア
    /// </summary>
    class CBattlePassivePosionImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Passes everything to the base constructor. Add and Delete here only write a flag, so
        /// MemValue and MemCompare have no effect on this passive.
        /// </summary>
        public CBattlePassivePosionImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            // A null target is ignored: Add returns without doing anything and throws no
            // exception.
            if (obj_ == null) return;
            // Sets the flag to true whatever it held before, so a second Add changes nothing.
            obj_.MemIsPosionImmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            // Same null guard as Add.
            if (obj_ == null) return;
            // Writes false with no condition.
            obj_.MemIsPosionImmunity = false;
        }
    }

    /// <summary>
    /// 凍結無効化ア
    /// </summary>
    class CBattlePassiveFreezungImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Same shape as the poison passive, but it writes MemIsFreezingImmunity; MemValue and
        /// MemCompare are ignored.
        /// </summary>
        public CBattlePassiveFreezungImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Add sets the flag to true and Delete sets it to false; no count is kept.
            obj_.MemIsFreezingImmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            obj_.MemIsFreezingImmunity = false;
        }
    }

    /// <summary>
    /// 出血無効化ア
    /// </summary>
    class CBattlePassiveBleedingImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Writes MemIsBleedingImmunity the same way; the numeric fields of the base class are not
        /// read.
        /// </summary>
        public CBattlePassiveBleedingImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Sets the bleeding flag to true whatever it held before.
            obj_.MemIsBleedingImmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            obj_.MemIsBleedingImmunity = false;
        }
    }

    /// <summary>
    /// 沈黙無効化ア
    /// </summary>
    class CBattlePassiveSilenceImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Writes MemIsSilenceImmunity; MemValue and MemCompare are ignored.
        /// </summary>
        public CBattlePassiveSilenceImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Sets the silence flag to true; Delete sets it to false.
            obj_.MemIsSilenceImmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            obj_.MemIsSilenceImmunity = false;
        }
    }

    /// <summary>
    /// 気絶無効化ア
    /// </summary>
    class CBattlePassiveStunImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Writes MemIsSturnImmmunity; MemValue and MemCompare are ignored.
        /// </summary>
        public CBattlePassiveStunImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Sets the flag to true; Delete sets it to false.
            obj_.MemIsSturnImmmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            obj_.MemIsSturnImmmunity = false;
        }
    }

    /// <summary>
    /// 全状態異常無効化
    /// </summary>
    class CBattlePassiveAllImmunity : CBattlePassiveSkill
    {
        /// <summary>
        /// Writes only MemIsAllImmunity and leaves the per-ailment flags such as
        /// MemIsPosionImmunity as they are.
        /// </summary>
        public CBattlePassiveAllImmunity(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Sets the single combined flag; any use of it happens outside this class.
            obj_.MemIsAllImmunity = true;
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            obj_.MemIsAllImmunity = false;
        }
    }

    /// <summary>
    /// 全回避上下のパッシブ
    /// </summary>
    class CBattlePassiveMissProbUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Add and Delete branch on DMG_PERCENT here rather than on NORMAL as most of the stat
        /// passives below do.
        /// </summary>
        public CBattlePassiveMissProbUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Only DMG_PERCENT goes to PercentData, and any other compare value goes to PlusData.
            // For example, MemValue 15 with DMG_PERCENT adds 15 to MemMissProb.PercentData, and
            // Delete takes the same 15 back off.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.DMG_PERCENT)
            {
                obj_.MemMissProb.PercentData += MemValue;
            }
            else
            {
                obj_.MemMissProb.PlusData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Must take the same branch as Add, which holds while MemCompare is unchanged;
            // otherwise the amount is subtracted from the other field.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.DMG_PERCENT)
            {
                obj_.MemMissProb.PercentData -= MemValue;
            }
            else
            {
                obj_.MemMissProb.PlusData -= MemValue;
            }
        }
    }

    /// <summary>
    /// 全回避上下のパッシブ
    /// </summary>
    class CBattlePassiveMissProbDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Mirror of CBattlePassiveMissProbUp: Add subtracts, Delete adds, with the same
        /// DMG_PERCENT test.
        /// </summary>
        public CBattlePassiveMissProbDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // With MemValue 15 and any compare value other than DMG_PERCENT, MemMissProb.PlusData
            // drops by 15 here and rises by 15 in Delete.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.DMG_PERCENT)
            {
                obj_.MemMissProb.PercentData -= MemValue;
            }
            else
            {
                obj_.MemMissProb.PlusData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.DMG_PERCENT)
            {
                obj_.MemMissProb.PercentData += MemValue;
            }
            else
            {
                obj_.MemMissProb.PlusData += MemValue;
            }
        }
    }


    /// <summary>
    /// HP上下のパッシブ
    /// </summary>
    class CBattlePassiveHpUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Changes maximum HP and then moves current HP so it stays the same fraction of the new
        /// maximum.
        /// </summary>
        public CBattlePassiveHpUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // The current fraction is taken before the maximum changes. For example, with float
            // totals, HP 50 of 100 gives 0.5. NORMAL with MemValue 20 then raises MemPlusMaxHP by
            // 20, and if GetTotalMaxHP then reports 120, HP is set to 0.5 × 120 = 60.
            float memper = obj_.GetTotalHP() / obj_.GetTotalMaxHP();
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemPlusMaxHP += MemValue;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            else
            {
                // Percent mode scales the base maximum by MemValue / 10000. For example,
                // MemBaseMaxHP 1000 with MemValue 500 adds 1000 × 500 × 0.0001 = 50 to
                // MemPercentMaxHP.
                obj_.MemPercentMaxHP += obj_.MemBaseMaxHP * MemValue * 0.0001f;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            // Runs after both the maximum and current HP are updated, so the HP bar is filled from
            // the new values.
            obj_.SetHpBarObjForFill();
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // The fraction is taken again before the bonus is removed, so HP shrinks with the
            // maximum. For example, 60 of 120 gives 0.5, and if the maximum falls back to 100, HP
            // becomes 50.
            float memper = obj_.GetTotalHP() / obj_.GetTotalMaxHP();
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemPlusMaxHP -= MemValue;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            else
            {
                // Subtracts an amount computed from the current MemBaseMaxHP. It equals what Add
                // added only while MemBaseMaxHP and MemValue are unchanged since Add.
                obj_.MemPercentMaxHP -= obj_.MemBaseMaxHP * MemValue * 0.0001f;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            // Refreshes the bar after the rescale, as Add does.
            obj_.SetHpBarObjForFill();
        }
    }

    /// <summary>
    /// 全上下のパッシブ
    /// </summary>
    class CBattlePassiveAllUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Raises attack, defence and maximum HP together from one MemValue.
        /// </summary>
        public CBattlePassiveAllUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_,string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // The fraction is captured first, as in CBattlePassiveHpUp, because the maximum HP
            // change below would otherwise change the ratio of current HP.
            float memper = obj_.GetTotalHP() / obj_.GetTotalMaxHP();
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                // NORMAL adds MemValue flat to all three stats. For example, MemValue 10 gives +10
                // to MemAttack.PlusData, +10 to MemDefence.PlusData and +10 to MemPlusMaxHP.
                obj_.MemAttack.PlusData += MemValue;
                obj_.MemDefence.PlusData += MemValue;
                obj_.MemPlusMaxHP += MemValue;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            else
            {
                // In this branch attack and defence take MemValue directly into PercentData, while
                // HP uses MemBaseMaxHP × MemValue × 0.0001. For example, MemValue 500 with base HP
                // 1000 puts 500 into each PercentData and adds 50 to MemPercentMaxHP.
                obj_.MemAttack.PercentData += MemValue;
                obj_.MemDefence.PercentData += MemValue;
                obj_.MemPercentMaxHP += obj_.MemBaseMaxHP * MemValue * 0.0001f;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);

            }
            // Updates the HP bar once, after all three stats and current HP have changed.
            obj_.SetHpBarObjForFill();
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Delete reverses each of the three changes in the same branch Add used, then rescales
            // HP with the fraction taken before the removal.
            float memper = obj_.GetTotalHP() / obj_.GetTotalMaxHP();
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAttack.PlusData -= MemValue;
                obj_.MemDefence.PlusData -= MemValue;
                obj_.MemPlusMaxHP -= MemValue;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);
            }
            else
            {
                obj_.MemAttack.PercentData -= MemValue;
                obj_.MemDefence.PercentData -= MemValue;
                // The HP amount is recomputed from the current MemBaseMaxHP, so it matches Add's
                // only if that base has not changed.
                obj_.MemPercentMaxHP -= obj_.MemBaseMaxHP * MemValue * 0.0001f;
                obj_.SetTotalHP(obj_.GetTotalMaxHP() * memper);

            }
            obj_.SetHpBarObjForFill();
        }
    }

    /// <summary>
    /// 攻撃上下のパッシブ
    /// </summary>
    class CBattlePassiveAttackUp : CBattlePassiveSkill
    {
        /// <summary>
        /// NORMAL sends MemValue to MemAttack.PlusData, and any other compare value sends it to
        /// MemAttack.PercentData.
        /// </summary>
        public CBattlePassiveAttackUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 30 under NORMAL adds 30 to PlusData, and under any other mode
            // adds 30 to PercentData; how PercentData is turned into a stat is left to MemAttack's
            // own type.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAttack.PlusData += MemValue;
            }
            else
            {
                obj_.MemAttack.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Takes the same branch as Add so the amount leaves the field it went into.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAttack.PlusData -= MemValue;
            }
            else
            {
                obj_.MemAttack.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// 攻撃上下のパッシブ
    /// </summary>
    class CBattlePassiveAttackDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Inverse of CBattlePassiveAttackUp: Add lowers MemAttack and Delete raises it back by the
        /// same MemValue.
        /// </summary>
        public CBattlePassiveAttackDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // MemValue 30 under NORMAL takes 30 from MemAttack.PlusData, so a positive MemValue
            // lowers the field here; a negative MemValue would raise it.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAttack.PlusData -= MemValue;
            }
            else
            {
                obj_.MemAttack.PercentData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Adds back the exact amount Add removed, in the matching branch.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAttack.PlusData += MemValue;
            }
            else
            {
                obj_.MemAttack.PercentData += MemValue;
            }
        }
    }


    /// <summary>
    /// 防御上下のパッシブ
    /// </summary>
    class CBattlePassiveDefenceDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Lowers MemDefence in Add and restores it in Delete; CBattlePassiveDefeneeUp below does
        /// the reverse on the same fields.
        /// </summary>
        public CBattlePassiveDefenceDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // NORMAL takes MemValue from MemDefence.PlusData, and any other compare value takes it
            // from MemDefence.PercentData.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemDefence.PlusData -= MemValue;
            }
            else
            {
                obj_.MemDefence.PercentData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Restores the same field Add lowered, as long as MemCompare has not changed.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemDefence.PlusData += MemValue;
            }
            else
            {
                obj_.MemDefence.PercentData += MemValue;
            }
        }
    }

    /// <summary>
    /// 全与ダメージ上下のパッシブ
    /// </summary>
    class CBattlePassiveAllDamage : CBattlePassiveSkill
    {
        /// <summary>
        /// Both branches change MemAllDamagePercent by MemValue, so MemCompare makes no difference
        /// to this passive.
        /// </summary>
        public CBattlePassiveAllDamage(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Adds MemValue in either mode. For example, MemValue 10 raises MemAllDamagePercent by
            // 10 whether MemCompare is NORMAL or not.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAllDamagePercent += MemValue;
            }
            else
            {
                obj_.MemAllDamagePercent += MemValue;

            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Subtracts the same MemValue in either branch, so Add then Delete leaves
            // MemAllDamagePercent as it was.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAllDamagePercent -= MemValue;
            }
            else
            {
                obj_.MemAllDamagePercent -= MemValue;

            }
        }
    }

    /// <summary>
    /// 攻撃被ダメ上下のパッシブ
    /// </summary>
    class CBattlePassiveDefeneeUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Raises MemDefence: NORMAL adds MemValue to PlusData, and any other compare value adds it
        /// to PercentData.
        /// </summary>
        public CBattlePassiveDefeneeUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 25 under NORMAL adds 25 to MemDefence.PlusData, and Delete
            // removes those 25 again.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemDefence.PlusData += MemValue;
            }
            else
            {
                obj_.MemDefence.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Takes the same branch as Add, so Add then Delete leaves both defence fields as they
            // were.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemDefence.PlusData -= MemValue;
            }
            else
            {
                obj_.MemDefence.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// 命中確率上下
    /// </summary>
    class CBattlePassiveAccuracyProbUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Works on MemAccracyProb with the usual split: NORMAL to PlusData, anything else to
        /// PercentData.
        /// </summary>
        public CBattlePassiveAccuracyProbUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 5 under NORMAL raises MemAccracyProb.PlusData by 5.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAccracyProb.PlusData += MemValue;
            }
            else
            {
                obj_.MemAccracyProb.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Subtracts from the field Add raised, which holds while MemCompare is unchanged.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAccracyProb.PlusData -= MemValue;
            }
            else
            {
                obj_.MemAccracyProb.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// 命中確率上下
    /// </summary>
    class CBattlePassiveAccracyProbDown : CBattlePassiveSkill
    {
        public CBattlePassiveAccracyProbDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
        }
    }

    /// <summary>
    /// クリティカル発生確率上下
    /// </summary>
    class CBattlePassiveCriticalProbUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Raises MemCriticalProb, with NORMAL going to PlusData and any other compare value going
        /// to PercentData.
        /// </summary>
        public CBattlePassiveCriticalProbUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 8 under a mode other than NORMAL adds 8 to
            // MemCriticalProb.PercentData.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalProb.PlusData += MemValue;
            }
            else
            {
                obj_.MemCriticalProb.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Reverses Add on the same field with the same MemValue.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalProb.PlusData -= MemValue;
            }
            else
            {
                obj_.MemCriticalProb.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// クリティカル発生確率上下
    /// </summary>
    class CBattlePassiveCriticalProbDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Inverse of CBattlePassiveCriticalProbUp: Add subtracts MemValue and Delete adds it back.
        /// </summary>
        public CBattlePassiveCriticalProbDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 8 under NORMAL lowers MemCriticalProb.PlusData by 8 until
            // Delete runs.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalProb.PlusData -= MemValue;
            }
            else
            {
                obj_.MemCriticalProb.PercentData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalProb.PlusData += MemValue;
            }
            else
            {
                obj_.MemCriticalProb.PercentData += MemValue;
            }
        }
    }

    /// <summary>
    /// クリティカル倍率上下
    /// </summary>
    class CBattlePassiveCriticalMultipleUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Raises MemCriticalMultiple, with the NORMAL flag choosing PlusData and any other value
        /// choosing PercentData.
        /// </summary>
        public CBattlePassiveCriticalMultipleUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 20 under NORMAL adds 20 to MemCriticalMultiple.PlusData; its
            // scale depends on how MemCriticalMultiple combines its fields.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalMultiple.PlusData += MemValue;
            }
            else
            {
                obj_.MemCriticalMultiple.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Takes the same branch as Add so the 20 leaves the field it went into.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalMultiple.PlusData -= MemValue;
            }
            else
            {
                obj_.MemCriticalMultiple.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// クリティカル倍率上下
    /// </summary>
    class CBattlePassiveCriticalMultipleDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Inverse of CBattlePassiveCriticalMultipleUp: Add subtracts and Delete adds back the same
        /// MemValue.
        /// </summary>
        public CBattlePassiveCriticalMultipleDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // NORMAL lowers PlusData; any other compare value lowers PercentData.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalMultiple.PlusData -= MemValue;
            }
            else
            {
                obj_.MemCriticalMultiple.PercentData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemCriticalMultiple.PlusData += MemValue;
            }
            else
            {
                obj_.MemCriticalMultiple.PercentData += MemValue;
            }
        }
    }


    /// <summary>
    /// 行動量上下
    /// </summary>
    class CBattlePassiveActionUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Add subtracts MemValue from MemAction and Delete adds it back. This direction is the
        /// reverse of most other Up passives here, and CBattlePassiveActionDown below does the
        /// opposite.
        /// </summary>
        public CBattlePassiveActionUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 5 under NORMAL lowers MemAction.PlusData by 5; under any other
            // mode it lowers MemAction.PercentData by 5.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAction.PlusData -= MemValue;
            }
            else
            {
                obj_.MemAction.PercentData -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Adds back the amount Add removed, in the matching branch.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAction.PlusData += MemValue;
            }
            else
            {
                obj_.MemAction.PercentData += MemValue;
            }
        }
    }

    /// <summary>
    /// 行動量上下
    /// </summary>
    class CBattlePassiveActionDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Add adds MemValue to MemAction and Delete subtracts it, so it pushes MemAction in the
        /// opposite direction from CBattlePassiveActionUp.
        /// </summary>
        public CBattlePassiveActionDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 5 under NORMAL raises MemAction.PlusData by 5.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAction.PlusData += MemValue;
            }
            else
            {
                obj_.MemAction.PercentData += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemAction.PlusData -= MemValue;
            }
            else
            {
                obj_.MemAction.PercentData -= MemValue;
            }
        }
    }

    /// <summary>
    /// バトルスキルダメージ残量上下
    /// </summary>
    class CBattlePassiveSkillDamegMinMaxUp : CBattlePassiveSkill
    {
        /// <summary>
        /// MemSkillDamageMinMax gets MemValue added in both branches, so MemCompare does not change
        /// the result.
        /// </summary>
        public CBattlePassiveSkillDamegMinMaxUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 10 raises MemSkillDamageMinMax by 10 in either mode, and
            // Delete lowers it by 10.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSkillDamageMinMax += MemValue;
            }
            else
            {
                obj_.MemSkillDamageMinMax += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSkillDamageMinMax -= MemValue;
            }
            else
            {
                obj_.MemSkillDamageMinMax -= MemValue;
            }
        }
    }

    /// <summary>
    /// バトルスキルダメージ残量上下
    /// </summary>
    class CBattlePassiveSkillDamegMinMaxDown : CBattlePassiveSkill
    {
        /// <summary>
        /// Inverse of CBattlePassiveSkillDamegMinMaxUp: Add subtracts MemValue from
        /// MemSkillDamageMinMax in both branches.
        /// </summary>
        public CBattlePassiveSkillDamegMinMaxDown(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSkillDamageMinMax -= MemValue;
            }
            else
            {
                obj_.MemSkillDamageMinMax -= MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Adds MemValue back in either branch, so Add then Delete leaves the field unchanged.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSkillDamageMinMax += MemValue;
            }
            else
            {
                obj_.MemSkillDamageMinMax += MemValue;
            }
        }
    }

    /// <summary>
    /// スペシャルダメージ残量上下
    /// </summary>
    class CBattlePassiveSpecialDamegMinMaxUp : CBattlePassiveSkill
    {
        /// <summary>
        /// Same pattern on MemSpeicialDamageMinMax: both branches add MemValue, so MemCompare has
        /// no effect.
        /// </summary>
        public CBattlePassiveSpecialDamegMinMaxUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
            : base(id_, value_, compare_, levelmultipel_, name_)
        {

        }

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public override void Add(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // For example, MemValue 12 raises MemSpeicialDamageMinMax by 12 whatever MemCompare
            // holds.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSpeicialDamageMinMax += MemValue;
            }
            else
            {
                obj_.MemSpeicialDamageMinMax += MemValue;
            }
        }

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public override void Delete(CZoneBattle obj_)
        {
            if (obj_ == null) return;
            // Subtracts the same MemValue in either branch, so Add then Delete restores the field.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemSpeicialDamageMinMax -= MemValue;
            }
            else
            {
                obj_.MemSpeicialDamageMinMax -= MemValue;
            }
        }
    }

}// namespace ObleBex
