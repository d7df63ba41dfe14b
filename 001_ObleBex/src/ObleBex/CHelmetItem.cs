namespace ObleBex
{
	public class CHelmetItem
	{
	}
}
