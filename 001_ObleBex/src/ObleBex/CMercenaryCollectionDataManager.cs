namespace ObleBex
{
	public class CMercenaryCollectionDataManager
	{
	}
}
