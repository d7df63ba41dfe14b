namespace ObleBex
{
    /// <summary>
    /// Positions in the game text table of the sweep reward texts, and the sweep reward window's name.
    /// </summary>
    public static class e_DungeonCommon
    {
        public const int DGSweepReward_TitleWin = 2800;
        public const int DGSweepReward_TitleLose = 2801;
        public const int DGSweepReward_GetItemText = 2802;
        public const int DGSweepReward_DropFail = 2803;
        public const int StageboardSweep_RewardText = 2804;
        public const int StageboardSweep_RewardItemText = 2805;
        public const string DGSweepRewardWin = "DGSweepRewardWin";
    }
}
