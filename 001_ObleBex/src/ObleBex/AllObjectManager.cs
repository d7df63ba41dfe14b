namespace ObleBex
{
	public class AllObjectManager
	{
	}
}
