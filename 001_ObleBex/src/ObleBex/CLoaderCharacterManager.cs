namespace ObleBex
{
	public class CLoaderCharacterManager
	{
	}
}
