/*
 * Four difficulty steps numbered 0 to 3, from EASY to HELL.
 */
namespace ObleBex
{
	public enum STAGE_TYPE
	{
		EASY = 0,
		NORMAL = 1,
		HARD = 2,
		HELL = 3,
	}
}
