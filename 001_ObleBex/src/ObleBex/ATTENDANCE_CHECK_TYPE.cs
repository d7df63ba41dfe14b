namespace ObleBex
{
	public enum ATTENDANCE_CHECK_TYPE
	{
		COMEBACK,
		EVENT,
		NEWBIE,
	}
}
