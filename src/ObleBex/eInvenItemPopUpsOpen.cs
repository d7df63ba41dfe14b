/*
 * Seven inventory item popups, numbered 0 to 6 in the listed order.
 */
namespace ObleBex
{
	public enum eInvenItemPopUpsOpen
	{
		eDisassemble_PopupWin,
		eItem_Option_PopUp,
		eItem_buildup_PopUp,
		eItem_dismantle_PopUp,
		eItem_dismantle_result_PopUp,
		eItem_material_PopUp,
		eItem_sale_PopUp,
	}
}
