/*
 * Adds player stats (skill and state points, AP, inventory sizes, job count) to the base
 * character. These are copied from another player or loaded from a data record.
 */
namespace ObleBex
{
    public class CPlayerCharacter : CBaseCharacter
    {
        public byte MemAP;
        public byte MemCardInventory;
        public byte MemInventory;
        public byte MemJobCount;
        public byte MemNorival;
        public short MemSkillPoint;
        public short MemStatePoint;


        public string MemTitleName;

        public System.Collections.Generic.List<_stObjectItemData> equipitemdata_;

        public void SetData(CPlayerCharacter data_)
        {
            // The cast selects the non-virtual CBaseObject overload for the identity fields.
            // Without it this call would resolve to this same method and recurse.
            SetData((CBaseObject)data_);

            MemLevel = data_.MemLevel;
            MemJobCount = data_.MemJobCount;
            MemStatePoint = data_.MemStatePoint;
            MemSkillPoint = data_.MemSkillPoint;
            MemAP = data_.MemAP;
            MemNorival = data_.MemNorival;
            MemExp = data_.MemExp;
            MemInventory = data_.MemInventory;
            MemCardInventory = data_.MemCardInventory;
        }

        /// <summary>
        /// Skill points, state points, AP and job count are not part of this load, so they keep
        /// their earlier values. Level and experience repeat what the base setters already stored.
        /// </summary>
        public override void SetData(_stCharData data_)
        {
            base.SetData(data_);

            MemLevel = data_.level_;
            MemExp = (ulong)data_.exp_;
            MemInventory = data_.inventory_;
            MemCardInventory = data_.cardinventory_;
            MemNorival = data_.norival_;
        }
    }
}
