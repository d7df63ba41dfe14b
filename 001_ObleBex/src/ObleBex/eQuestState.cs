namespace ObleBex
{
	public enum eQuestState
	{
		eOngoing,
	}
}
