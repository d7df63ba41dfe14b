namespace ObleBex
{
	public class CObjectManager
	{
	}
}
