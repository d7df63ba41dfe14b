namespace ObleBex
{
	public class CInsertConsumeItem
	{
	}
}
