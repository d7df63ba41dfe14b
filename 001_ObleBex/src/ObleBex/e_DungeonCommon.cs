namespace ObleBex
{
    /// <summary>
    /// Positions in the game text table of the sweep reward texts. DGSweepRewardWin is the sweep
    /// reward window's name.
    /// </summary>
    public enum e_DungeonCommon
    {
        DGSweepReward_TitleWin = 2600,
        DGSweepReward_TitleLose,
        DGSweepReward_GetItemText,
        DGSweepReward_DropFail,
        StageboardSweep_RewardText,
        StageboardSweep_RewardItemText,
        DGSweepRewardWin,
    }
}
