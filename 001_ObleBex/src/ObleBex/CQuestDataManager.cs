namespace ObleBex
{
	public class CQuestDataManager
	{
	}
}
