/*
 * Freezing status effect that only registers a named buff mark on the target. The constructor
 * looks up base data for BASEBUFFCODE and calls StartBuff; Release calls EndBuff before the base
 * release.
 */
namespace ObleBex
{
	// 빙결 - 상태이상
    public class CBTBuffFreezing : CBattleBuffBase, IBattleBuff
    {
        public CBTBuffFreezing(ushort buffIndex_, CZoneBattle objA_, CZoneBattle objB_, CBuffData buffdata_) : base(buffIndex_, objA_, objB_, buffdata_)
        {

            // Null buff data, or no base data found, leaves the mark unregistered.
            if (buffdata_ == null)
                return;

            CBuffBaseData NewBaseData_ = COtherXMLParser.GetInstance.GetBuffBaseData(buffdata_.BASEBUFFCODE);
            if (NewBaseData_ == null)
                return;
            MemObjectB.StartBuff(buffdata_.BASEBUFFCODE, NewBaseData_.MemBuffBaseName);
        }

        public override bool Update()
        {
            return base.Update();
        }


        public override void Release()
        {
            MemObjectB.EndBuff(MemBuffBaseCode);
            base.Release();
        }
    }
}
