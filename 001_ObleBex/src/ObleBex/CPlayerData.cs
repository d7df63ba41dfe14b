namespace ObleBex
{
	public class CPlayerData
	{
	}
}
