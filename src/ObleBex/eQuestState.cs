namespace ObleBex
{
	/// <summary>
	/// Another name the map triggers use for quest states; the states are QuestState.QStateType.
	/// </summary>
	public static class eQuestState
	{
		public const QuestState.QStateType eOngoing = QuestState.QStateType.Questing;
	}
}
