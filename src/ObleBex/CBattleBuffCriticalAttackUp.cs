/*
 * Buff that raises the target's MemCriticalMultiple by a level-scaled amount on creation and
 * lowers it by the same amount on Release. The amount is the buff data value at the caster's
 * level, cast to int. MemCompare 0 selects the flat PlusData field and any other value selects
 * PercentData.
 */
using System;

namespace ObleBex
{
	// 치명타 상승
    public class CBattleBuffCriticalAttackUp : CBattleBuffBase, IBattleBuff
    {
        protected int MemValue;
        
		public CBattleBuffCriticalAttackUp(UInt16 buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            MemValue = (int)buffdata_.GetValue(MemObjectA.MemObjectData.MemLevel);

            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;
            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);
            // Runs only after StartBuff, so when buff data or base data is absent the statistic
            // keeps its value.
            if (MemCompare == 0)
            {
                MemObjectB.MemCriticalMultiple.PlusData += MemValue;
            }
            else
            {
                MemObjectB.MemCriticalMultiple.PercentData += MemValue;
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
                MemObjectB.MemCriticalMultiple.PlusData -= MemValue;
            }
            else
            {
                MemObjectB.MemCriticalMultiple.PercentData -= MemValue;
            }
            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
