namespace ObleBex
{
	public class CLoaderNpc
	{
	}
}
