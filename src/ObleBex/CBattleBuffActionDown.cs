/*
 * Buff that adds a level-scaled amount to the target's MemAction statistic on creation and
 * subtracts it again on Release. The amount is the buff data value at the caster's level, cast to
 * int. MemCompare 0 selects the flat PlusData field and any other value selects PercentData. The
 * stored MemValue and MemCompare make the reversal match the original change.
 */
namespace ObleBex
{
    // 지속적인 Action 감소
    public class CBattleBuffActionDown : CBattleBuffBase, IBattleBuff
    {
        protected int MemValue;

        public CBattleBuffActionDown(ushort buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            MemValue = (int)buffdata_.GetValue(MemObjectA.MemObjectData.MemLevel);

            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;
            // StartBuff registers the mark before the statistic changes; the early returns above
            // leave the statistic untouched.
            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);

            if (MemCompare == 0)
            {
                MemObjectB.MemAction.PlusData += MemValue;
            }
            else 
            {
                MemObjectB.MemAction.PercentData += MemValue;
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
                MemObjectB.MemAction.PlusData -= MemValue;
            }
            else
            {
                MemObjectB.MemAction.PercentData -= MemValue;
            }

            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
