namespace ObleBex
{
	public class CRequestFriendData
	{
	}
}
