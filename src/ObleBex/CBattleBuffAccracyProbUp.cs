/*
 * Accuracy buff that adds a level-scaled amount to the target's MemAccracyProb while active. The
 * amount is the buff data value at the caster's level, cast to int. MemCompare 0 puts it into
 * PlusData and any other value into PercentData. Release subtracts the same amount from the same
 * field before ending the buff mark.
 */
using System;

namespace ObleBex
{
    public class CBattleBuffAccracyProbUp : CBattleBuffBase, IBattleBuff
    {
        protected int MemValue;

        public CBattleBuffAccracyProbUp(UInt16 buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            // The cast truncates toward zero, so a data value of 12.7 becomes 12.
            MemValue = (int)buffdata_.GetValue(MemObjectA.MemObjectData.MemLevel);

            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;

            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);

            if (MemCompare == 0)
            {
                MemObjectB.MemAccracyProb.PlusData += MemValue;
            }
            else
            {
                MemObjectB.MemAccracyProb.PercentData += MemValue;
            }
        }

        public override bool Update()
        {
            return base.Update();
        }

        public override void Release()
        {

            if (MemCompare == 0)
            {
                MemObjectB.MemAccracyProb.PlusData -= MemValue;
            }
            else
            {
                MemObjectB.MemAccracyProb.PercentData -= MemValue;
            }
            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
