namespace ObleBex
{
    /// <summary>
    /// Names under which the base windows are registered with CNGUIMngr.
    /// </summary>
    public static class e_BaseWindow
    {
        public const string InventoryWin = "InventoryWin";
    }
}
