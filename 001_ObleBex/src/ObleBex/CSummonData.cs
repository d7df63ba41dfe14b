namespace ObleBex
{
	public class CSummonData
	{
	}
}
