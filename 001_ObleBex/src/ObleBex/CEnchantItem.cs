namespace ObleBex
{
	public class CEnchantItem
	{
	}
}
