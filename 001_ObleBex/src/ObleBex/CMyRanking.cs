namespace ObleBex
{
	public class CMyRanking
	{
	}
}
