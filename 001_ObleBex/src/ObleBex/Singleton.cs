namespace ObleBex
{
	public class Singleton
	{
	}
}
