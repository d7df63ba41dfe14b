/// <summary>
/// CUI_Inven_Center states. OnOffCenterBtn takes OFF_INFO to NONE_INFO (0 to 6); BtnBgEftSetting
/// takes the ON_BUTTON_ values, the codes of CGUIInventoryMngr.CenterBtnEffect.
/// </summary>
public enum BUTTONSET
{
	OFF_INFO = 0,
	CHAR_INFO = 1,
	SOLDIER_INFO = 2,
	OFF_EQUIP = 3,
	OFF_SOLDIER = 4,
	BACK_BUTTON = 5,
	NONE_INFO = 6,

	ON_BUTTON_BREAKTHROUGH = 1,
	ON_BUTTON_PROMOTE = 2,
	ON_BUTTON_ENCHANT = 4,
	ON_BUTTON_TEAMBUFF = 5,
	ON_BUTTON_ALL = 6,
}
