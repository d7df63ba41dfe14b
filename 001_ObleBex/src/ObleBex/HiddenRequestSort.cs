namespace ObleBex
{
	public class HiddenRequestSort
	{
	}
}
