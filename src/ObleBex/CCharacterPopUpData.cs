namespace ObleBex
{
	/// <summary>
	/// What the character popup shows: the hero by type, a soldier picked from the scroll, or a
	/// soldier seen from the equip side. CPopupManager keeps one and the popup reads it on Open.
	/// </summary>
	public class CCharacterPopUpData
	{
		public byte MemType;
		public CSoldierDataBase MemScrollData;
		public CSoldierDataBase MemEquipData;
	}
}
