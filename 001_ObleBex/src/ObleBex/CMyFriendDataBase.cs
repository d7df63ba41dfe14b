namespace ObleBex
{
	public class CMyFriendDataBase
	{
	}
}
