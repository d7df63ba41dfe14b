namespace ObleBex
{
	public class QuestState
	{
		public class QStateType
		{
		}
	}
}
