/*
 * Names three world types; DUNGEON is zero, so it is the default value.
 */
namespace ObleBex
{
	public enum eWorldType
	{
		DUNGEON,
		LIST,
		TOWN,
	}
}
