namespace ObleBex
{
	/// <summary>
	/// The layer number that CNGUIMngr.SetUIClass takes for a window.
	/// </summary>
	public enum eGUIFRAME
	{
		GUIFRAME_DOUBLE = 2,
	}
}
