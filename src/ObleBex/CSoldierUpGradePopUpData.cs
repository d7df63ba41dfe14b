namespace ObleBex
{
	/// <summary>
	/// What the soldier upgrade popup shows: an owned soldier for the enchant, combine and
	/// breakthrough results, or a table mercenary for a gacha draw.
	/// </summary>
	public class CSoldierUpGradePopUpData
	{
		public eUpGradePopUpState MemState;
		public CSoldierDataBase MemSoldier;
		public CMercenaryBase MemSoldierBase;
	}
}
