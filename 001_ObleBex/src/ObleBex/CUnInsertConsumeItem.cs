namespace ObleBex
{
	public class CUnInsertConsumeItem
	{
	}
}
