namespace ObleBex
{
	public class CTextListData
	{
	}
}
