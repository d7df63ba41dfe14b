namespace ObleBex
{
	public class CLoaderSummon
	{
	}
}
