namespace ObleBex
{
	public class CLoaderAnotherCharacter
	{
	}
}
