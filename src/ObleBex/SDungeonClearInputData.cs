namespace ObleBex
{
	/// <summary>
	/// What the result window is opened for: a world boss or a rank battle (or a dungeon), won or
	/// not, and whether it ended at once (the ghost tower).
	/// </summary>
	public class SDungeonClearInputData
	{
		public bool MemIsWorldBoss;
		public bool MemIsBattleWin;
		public bool MemIsImmediately;
		public bool MemisRankBattle;

		public SDungeonClearInputData(bool isworldboss_, bool isbattlewin_, bool isimmediately_, bool isrankbattle_)
		{
			MemIsWorldBoss = isworldboss_;
			MemIsBattleWin = isbattlewin_;
			MemIsImmediately = isimmediately_;
			MemisRankBattle = isrankbattle_;
		}
	}
}
