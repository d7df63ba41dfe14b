/*
 * Levels Easy 0 to Hell 3, with the same order and numbers as STAGE_TYPE.
 */
namespace ObleBex
{
	public enum eLevelState
	{
		Easy,
		Normal,
		Hard,
		Hell,
	}
}
