namespace ObleBex
{
	public class DestWayPointData
	{
	}
}
