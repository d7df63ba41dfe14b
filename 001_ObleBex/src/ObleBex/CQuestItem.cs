namespace ObleBex
{
	public class CQuestItem
	{
	}
}
