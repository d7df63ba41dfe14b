namespace ObleBex
{
	public class CMapLoadManager
	{
	}
}
