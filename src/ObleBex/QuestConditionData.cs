namespace ObleBex
{
	/// <summary>
	/// The goal of a quest (QuestData.bytes): its kind, the target (monster, NPC or dungeon code)
	/// and how many times, and where auto-move leads while it runs.
	/// </summary>
	public class QuestConditionData
	{
		public int code;
		public int Type;
		public int Target;
		public int Count;
		public int AutoMoveID;
	}
}
