namespace ObleBex
{
	public class CClearItemData_Data
	{
	}
}
