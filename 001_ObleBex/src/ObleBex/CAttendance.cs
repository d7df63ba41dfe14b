namespace ObleBex
{
	public class CAttendance
	{
	}
}
