namespace ObleBex
{
	public class CNotices
	{
	}
}
