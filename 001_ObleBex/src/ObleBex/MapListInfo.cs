namespace ObleBex
{
	public class MapListInfo
	{
	}
}
