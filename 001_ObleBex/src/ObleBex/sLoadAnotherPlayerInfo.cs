namespace ObleBex
{
	public class sLoadAnotherPlayerInfo
	{
	}
}
