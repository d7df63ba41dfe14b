namespace ObleBex
{
	public enum eGUIFRAME
	{
		GUIFRAME_DOUBLE,
	}
}
