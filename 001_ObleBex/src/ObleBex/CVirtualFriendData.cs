namespace ObleBex
{
	public class CVirtualFriendData
	{
	}
}
