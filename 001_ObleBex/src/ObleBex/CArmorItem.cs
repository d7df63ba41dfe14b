namespace ObleBex
{
	public class CArmorItem
	{
	}
}
