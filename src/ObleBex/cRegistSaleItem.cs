namespace ObleBex
{
	/// <summary>
	/// One entry of a multi-sale: the gold it brings in. The sale popup sums these.
	/// </summary>
	public class cRegistSaleItem
	{
		public int MemSalePreceeds;
	}
}
