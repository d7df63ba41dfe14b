namespace ObleBex
{
	/// <summary>
	/// The player's rank battle record: score, wins and losses with the current streaks, and the
	/// rank with its share of all players in percent.
	/// </summary>
	public class CMyRanking
	{
		public int MemScore;
		public int MemWinCount;
		public int MemLoseCount;
		public int MemWinningCount;
		public int MemLoseingCount;
		public int MemRank;
		public float MemRankPercent;

		public CMyRanking()
		{
			Clear();
		}

		public void Clear()
		{
			MemScore = 0;
			MemWinCount = 0;
			MemLoseCount = 0;
			MemWinningCount = 0;
			MemLoseingCount = 0;
			MemRank = 0;
			MemRankPercent = 0.0f;
		}
	}
}
