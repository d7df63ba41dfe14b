namespace ObleBex
{
	public class CNGUIPrefab
	{
	}
}
