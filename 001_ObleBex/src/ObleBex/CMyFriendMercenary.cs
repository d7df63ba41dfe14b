namespace ObleBex
{
	public class CMyFriendMercenary
	{
	}
}
