/*
 * Ten popup layouts numbered 0 to 9; BIG, 0, is the default value.
 */
namespace ObleBex
{
	public enum ePopupType
	{
		BIG,
		BIGONLYOK,
		BUYCOMPLETE,
		ONLYOK,
		SIXREWARD,
		SMALL,
		SMALL_3Btn,
		TWOREWARD,
		Texture,
		TextureSolidor,
	}
}
