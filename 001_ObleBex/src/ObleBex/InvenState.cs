namespace ObleBex
{
	public class InvenState
	{
	}
}
