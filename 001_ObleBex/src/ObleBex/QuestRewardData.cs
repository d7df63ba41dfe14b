namespace ObleBex
{
	public class QuestRewardData
	{
	}
}
