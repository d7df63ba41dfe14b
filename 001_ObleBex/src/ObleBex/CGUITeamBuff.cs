namespace ObleBex
{
	public class CGUITeamBuff
	{
	}
}
