/*
 * Evasion buff that adds a level-scaled amount to the target's MemMissProb on creation and removes
 * it on Release. The amount is the buff data value at the caster's level, cast to int. Unlike the
 * other stat buffs, the field is chosen by comparing MemCompare with DMG_PERCENT: a match uses
 * PercentData, and any other value uses PlusData.
 */
using System;


namespace ObleBex
{
    public class CBattleBuffMissUp : CBattleBuffBase, IBattleBuff
    {
        protected int MemValue;

		public CBattleBuffMissUp(UInt16 buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            MemValue = (int)buffdata_.GetValue(MemObjectA.MemObjectData.MemLevel);

            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;

            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);

            if (MemCompare == CBuffData.eSkillCompare.DMG_PERCENT)
            {
                MemObjectB.MemMissProb.PercentData += MemValue;
            }
            else  
            {
                MemObjectB.MemMissProb.PlusData += MemValue;
            }
        }

        public override bool Update()
        {
            return base.Update();
        }

        public override void Release()
        {
            // The same DMG_PERCENT test as the constructor picks the field, so the subtraction
            // reverses the original addition.
            if (MemCompare == CBuffData.eSkillCompare.DMG_PERCENT)
            {
                MemObjectB.MemMissProb.PercentData -= MemValue;
            }
            else
            {
                MemObjectB.MemMissProb.PlusData -= MemValue;
            }
            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
