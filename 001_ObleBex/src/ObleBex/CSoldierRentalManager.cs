namespace ObleBex
{
	public class CSoldierRentalManager
	{
	}
}
