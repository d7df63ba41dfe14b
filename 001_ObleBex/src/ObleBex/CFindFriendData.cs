namespace ObleBex
{
	public class CFindFriendData
	{
	}
}
