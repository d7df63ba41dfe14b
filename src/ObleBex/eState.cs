namespace ObleBex
{
	/// <summary>
	/// Values of CZoneBattle.MemMoveState, an int: 0 still, 1 front or back step (run by Update), 2 a
	/// move the caller drives, and StraightMove_End once such a move has reached its goal.
	/// </summary>
	public static class eState
	{
		public const int None = 0;
		public const int StraightMove_End = 3;
	}
}
