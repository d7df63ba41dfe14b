namespace ObleBex
{
	public class MercenaryCollectionData
	{
	}
}
