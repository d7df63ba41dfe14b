namespace ObleBex
{
	public class CInventoryManager
	{
	}
}
