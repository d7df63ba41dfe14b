namespace ObleBex
{
	public class MiniMapInfo
	{
	}
}
