namespace ObleBex
{
	/// <summary>
	/// Game text numbers for COtherGameTextXml.GetGameTextData. OK, CANCEL, QUIT_GAME and
	/// CAN_NOT_CONNECT are the numbers the other popups use for the same words; the rest follow
	/// the last text number that the code names (2185).
	/// </summary>
	public enum TEXT
	{
		CAN_NOT_CONNECT = 709,
		OK = 1533,
		CANCEL = 1549,
		QUIT_GAME = 1630,
		RESTART_GAME = 2186,
		MOVE_HOME = 2187,
		NOT_FIND_NEXT_MAP = 2188,
		GO_TOWN_FAILED = 2189,
		ADMIN_MESSAGE = 2190,
		WARNING = 2191,
		STR_EVENT_START = 2192,
		STR_INDET_EMERGENCY_CHECK_TITLE = 2193,
		STR_INDET_EMERGENCY_GAME_EXIT = 2194,
	}
}
