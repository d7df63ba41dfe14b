/// <summary>
/// Holds two strings, a window name and text, with no numeric key.
/// </summary>
public struct stHelpImgListTextData
{
	public string MemWindowName;
	public string MemText;
}
