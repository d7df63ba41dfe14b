/*
 * This enum has no named members, so every value of it needs a cast.
 */
namespace ObleBex
{
	public enum eInventoryUpdateState
	{
	}
}
