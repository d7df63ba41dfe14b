namespace ObleBex
{
	public class CPlayerComponent
	{
	}
}
