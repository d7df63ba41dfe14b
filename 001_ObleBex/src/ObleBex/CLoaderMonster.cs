namespace ObleBex
{
	public class CLoaderMonster
	{
	}
}
