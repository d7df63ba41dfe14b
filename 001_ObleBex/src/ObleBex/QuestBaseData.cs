namespace ObleBex
{
	public class QuestBaseData
	{
	}
}
