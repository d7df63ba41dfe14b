namespace ObleBex
{
	public class CExChangeBuyPrefab
	{
	}
}
