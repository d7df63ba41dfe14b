/// <summary>
/// Holds a signed code with two strings, both null by default.
/// </summary>
public struct stCharacterTextData
{
	public int MemCode;
	public string MemJobTalk;
	public string MemJobExplain;
}
