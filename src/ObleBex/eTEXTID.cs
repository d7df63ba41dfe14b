namespace ObleBex
{
    /// <summary>
    /// Positions in the game text table of the battle texts.
    /// </summary>
    public enum eTEXTID
    {
        BATTLE_START = 2300,
        SUMMON_START,
        BATTLE_PAUSE_CONTINUE,
        BATTLE_PAUSE_EXIT,
        BATTLE_PAUSE_TIP,
        CANNOT_SPECIAL_SKILL,
        CANNOT_BATTLEING_SPECIAL_SKILL,
        CANNOT_FULLGAGUE_SPECIAL_SKILL,
    }
}
