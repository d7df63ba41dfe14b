namespace ObleBex
{
	/// <summary>
	/// Kinds of the inventory item popups (CGUIInventoryItemPopup.SetData).
	/// </summary>
	public class CUI_ItemPopup
	{
		// 1 an item of the bag (right popup), 2 an equipped item (left popup).
		public enum eITEMTYPE
		{
			ITEM = 1,
			EQUIPMENT = 2,
		}
	}
}
