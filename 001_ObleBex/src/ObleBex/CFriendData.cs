namespace ObleBex
{
	public class CFriendData
	{
	}
}
