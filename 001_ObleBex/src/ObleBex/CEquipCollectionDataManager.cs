namespace ObleBex
{
	public class CEquipCollectionDataManager
	{
	}
}
