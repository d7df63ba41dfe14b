/// <summary>
/// Holds a signed code, a name and two talk strings, null by default.
/// </summary>
public struct stNPCTextData
{
	public int MemCode;
	public string MemName;
	public string MemTalk00;
	public string MemTalk01;
}
