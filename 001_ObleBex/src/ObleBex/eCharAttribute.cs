namespace ObleBex
{
	public class eCharAttribute
	{
	}
}
