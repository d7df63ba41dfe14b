namespace ObleBex
{
	/// <summary>
	/// The item popup's input: the item, whether it opens on the enchant side and whether it is
	/// equipped.
	/// </summary>
	public class CItemPopupData
	{
		public COwnItem MemItem;
		public bool MemIssmelt;
		public bool MemEquip;
	}
}
