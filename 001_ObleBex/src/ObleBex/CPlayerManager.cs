namespace ObleBex
{
	public class CPlayerManager
	{
	}
}
