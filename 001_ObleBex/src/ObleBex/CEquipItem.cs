namespace ObleBex
{
	public class CEquipItem
	{
	}
}
