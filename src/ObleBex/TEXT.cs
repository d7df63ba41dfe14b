namespace ObleBex
{
	/// <summary>
	/// Positions in the game text table for COtherGameTextXml.GetGameTextData. OK, CANCEL,
	/// QUIT_GAME and CAN_NOT_CONNECT are the positions the other popups use for the same words;
	/// the rest have a block of their own from 2600.
	/// </summary>
	public enum TEXT
	{
		CAN_NOT_CONNECT = 709,
		OK = 1533,
		CANCEL = 1549,
		QUIT_GAME = 1630,
		RESTART_GAME = 2600,
		MOVE_HOME = 2601,
		NOT_FIND_NEXT_MAP = 2602,
		GO_TOWN_FAILED = 2603,
		ADMIN_MESSAGE = 2604,
		WARNING = 2605,
		STR_EVENT_START = 2606,
		STR_INDET_EMERGENCY_CHECK_TITLE = 2607,
		STR_INDET_EMERGENCY_GAME_EXIT = 2608,
	}
}
