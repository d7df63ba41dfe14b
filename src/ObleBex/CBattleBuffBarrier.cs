/*
 * Shield buff that adds a barrier entry, tagged with this buff's index, to the target's
 * MemBarrierDataList and removes it on Release. The shield amount is baseAttack_ times VALUE in
 * 1/10000 units: base attack 3000 and VALUE 2500 give 750.
 */
namespace ObleBex
{
    // 보호막
    public class CBattleBuffBarrier : CBattleBuffBase, IBattleBuff
    {
        protected float MemValue;

        public CBattleBuffBarrier(ushort buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_, long baseAttack_) : base(buffIndex_, objA_, objB_, buffdata_)
        {
            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;

            // Unlike the stat buffs, this uses the raw VALUE rather than a value scaled by level.
            MemValue = buffdata_.VALUE;
            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);

            MemObjectB.MemBarrierDataList.Add(new CZoneBattle.stBarrierData(buffIndex_, baseAttack_ * (MemValue * 0.0001f)));
        }

        public override bool Update()
        {
            return base.Update();
        }

        public override void Release()
        {
            MemObjectB.EndBuff(MemBuffBaseCode);
            // 보호막 버프 탈락 및 해제
            for (int index = 0; index < MemObjectB.MemBarrierDataList.Count; ++index)
            {
                if (MemObjectB.MemBarrierDataList[index].MemBuffIndex != MemBuffIndex)
                    continue;

                MemObjectB.MemBarrierDataList.RemoveAt(index);
                break;
            }
            
            base.Release();
        }
    }
}
