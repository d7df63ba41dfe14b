namespace ObleBex
{
	public class cRegistSaleItem
	{
	}
}
