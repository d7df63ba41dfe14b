namespace ObleBex
{
	public class CPicking
	{
	}
}
