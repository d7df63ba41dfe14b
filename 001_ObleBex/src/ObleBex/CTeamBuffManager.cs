namespace ObleBex
{
	public class CTeamBuffManager
	{
	}
}
