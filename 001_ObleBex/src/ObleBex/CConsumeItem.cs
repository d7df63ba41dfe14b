namespace ObleBex
{
	public class CConsumeItem
	{
	}
}
