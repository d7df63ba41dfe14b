namespace ObleBex
{
	using System.Collections.Generic;

	/// <summary>
	/// The sale popup's input for each of its states: one item, one item with an OK handler, a set
	/// of registered sale items with texts and handlers, or one soldier.
	/// </summary>
	public class CSalePopupData
	{
		public COwnItem MemItem;
		public CSoldierDataBase MemSoldier;
		public Dictionary<uint, cRegistSaleItem> MemSaleItem = new Dictionary<uint, cRegistSaleItem>();
		public string MemName = string.Empty;
		public string MemText = string.Empty;
		public UIEventListener.VoidDelegate MemOkbtn;
		public UIEventListener.VoidDelegate MemCanclebtn;
	}
}
