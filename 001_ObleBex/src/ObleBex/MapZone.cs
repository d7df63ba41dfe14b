namespace ObleBex
{
	public class MapZone
	{
	}
}
