namespace ObleBex
{
	public class IMapObject
	{
	}
}
