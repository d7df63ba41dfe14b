/*
 * Holds the shared state of every battle passive skill and the heal passive that uses it. Each
 * subclass gets its ID, value, compare mode, level multiple and name from the constructor. Add
 * applies the effect to a CZoneBattle and Delete takes it back off. Delete reverses Add only while
 * MemValue and MemCompare stay unchanged between the two calls.
 */
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// バトル中のパッシブスキルの基底
    /// </summary>
    abstract class CBattlePassiveSkill
    {
        public ulong MemID;                                     //ID
        public int MemValue;                                    //値
        /// <summary>
        /// Subclasses branch on this in both Add and Delete, so it must keep the same value from
        /// Add to Delete or the amount is taken from a different field.
        /// </summary>
        public CPassiveSkill.eSkillCompare MemCompare;          //加算か割合か
        public int MemLevelMultiple;                            //レベル倍率
        public string MemName;                                  //名前
        /// <summary>
        /// The constructor does not set this field, so it keeps the enum's default until something
        /// else assigns it.
        /// </summary>
        public CPassiveSkill.eTargetTeam MemTargetTeam;         //対象チーム

        //============================================================
        //!	@brief		追加
        //! @param		obj_	追加する対象のオブジェクト
        //============================================================
        public abstract void Add(CZoneBattle obj_);

        //============================================================
        //!	@brief		削除
        //! @param		obj_	削除する対象のオブジェクト
        //============================================================
        public abstract void Delete(CZoneBattle obj_);

        /// <summary>
        /// Copies its five arguments as given, with no checks and nothing derived.
        /// </summary>
        public CBattlePassiveSkill(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
        {
            this.MemID = id_;
            this.MemValue = value_;
            this.MemCompare = compare_;
            this.MemLevelMultiple = levelmultipel_;
            this.MemName = name_;
        }
    }

    /// <summary>
    /// 回復量アップ上下のパッシブ
    /// </summary>
    class CBattlePassiveHealMinMaxUp : CBattlePassiveSkill
    {
        public CBattlePassiveHealMinMaxUp(ulong id_, int value_, CPassiveSkill.eSkillCompare compare_, int levelmultipel_, string name_)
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
            // Both branches add MemValue to MemHealMinMax, so the compare mode does not change the
            // result of this passive.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemHealMinMax += MemValue;
            }
            else
            {
                obj_.MemHealMinMax += MemValue;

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
            // MemHealMinMax as it was.
            if (this.MemCompare == CPassiveSkill.eSkillCompare.NORMAL)
            {
                obj_.MemHealMinMax -= MemValue;
            }
            else
            {
                obj_.MemHealMinMax -= MemValue;

            }
        }
    }
}
