namespace ScrollList
{
	public class UserInfoBar
	{
	}
}
