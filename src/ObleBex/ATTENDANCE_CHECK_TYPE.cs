namespace ObleBex
{
	/// <summary>
	/// The attendance kind the server and the attendance table send; 0 is the plain attendance.
	/// </summary>
	public enum ATTENDANCE_CHECK_TYPE
	{
		NEWBIE = 1,
		COMEBACK = 2,
		EVENT = 3,
	}
}
