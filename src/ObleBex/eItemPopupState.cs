/*
 * Item popup states: None is 0 and the default value, and Mail is 1.
 */
namespace ObleBex
{
	public enum eItemPopupState
	{
		None,
		Mail,
	}
}
