namespace ObleBex
{
	public class CATEGORIZE
	{
	}
}
