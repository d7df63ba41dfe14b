namespace ObleBex
{
	public class EquipCollectionData
	{
	}
}
