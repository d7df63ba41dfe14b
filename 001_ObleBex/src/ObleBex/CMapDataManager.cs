namespace ObleBex
{
	public class CMapDataManager
	{
	}
}
