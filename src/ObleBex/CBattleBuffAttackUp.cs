/*
 * Attack-raising buff: on creation it adds a level-scaled amount to the target's MemAttack, and
 * Release subtracts it again. The amount is the buff data value at the caster's level, cast to
 * int. MemCompare 0 uses PlusData, and any other value uses PercentData.
 */
using System;

namespace ObleBex
{
    public class CBattleBuffAttackUp : CBattleBuffBase, IBattleBuff
    {
        protected int MemValue;

		public CBattleBuffAttackUp(UInt16 buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            // The level comes from the caster, MemObjectA, while the stat change lands on
            // MemObjectB.
            MemValue = (int)buffdata_.GetValue(MemObjectA.MemObjectData.MemLevel);

            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;

            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);
            if (MemCompare == 0)
            {
                MemObjectB.MemAttack.PlusData += MemValue;
            }
            else
            {
                MemObjectB.MemAttack.PercentData += MemValue;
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
                MemObjectB.MemAttack.PlusData -= MemValue;
            }
            else
            {
                MemObjectB.MemAttack.PercentData -= MemValue;
            }
            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
