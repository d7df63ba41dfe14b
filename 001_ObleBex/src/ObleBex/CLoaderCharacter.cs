namespace ObleBex
{
	public class CLoaderCharacter
	{
	}
}
