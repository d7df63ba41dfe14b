namespace ObleBex
{
    /// <summary>
    /// Positions in the game text table of the common texts.
    /// </summary>
    public enum GameText
    {
        STR_EXIT_GAME_TITLE = 2400,
        STR_EXIT_GAME,
    }
}
