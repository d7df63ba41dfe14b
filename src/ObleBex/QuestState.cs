namespace ObleBex
{
	/// <summary>
	/// One quest the character holds. The Before states are fresh changes (a quest just given, a
	/// goal just reached) that settle into Questing and Success when the next zone is entered.
	/// </summary>
	public class QuestState
	{
		public enum QStateType
		{
			None = 0,			// held, no progress yet
			Init,
			BeforeQuesting,
			Questing,
			NotCompleted,
			BeforeSuccess,
			Success,			// goal reached, reward waiting at the quest's SuccessNpc
			Complete,			// rewarded
		}

		public int code;
		public QStateType state;
		// Progress of the quest's condition: its current value.
		public int number;

		public QuestState(int code_, QStateType state_)
		{
			code = code_;
			state = state_;
		}

		public override string ToString()
		{
			return code + ":" + state + " (" + number + ")";
		}
	}
}
