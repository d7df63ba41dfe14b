/// <summary>
/// Holds a signed code with name and text strings, null by default.
/// </summary>
public struct stSkillTextData
{
	public int MemCode;
	public string MemName;
	public string MemText;
}
