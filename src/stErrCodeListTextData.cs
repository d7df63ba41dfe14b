/// <summary>
/// Holds two strings with no numeric key; a default instance has both null.
/// </summary>
public struct stErrCodeListTextData
{
	public string MemPacket;
	public string MemText;
}
