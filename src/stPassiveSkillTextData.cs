/// <summary>
/// Holds an unsigned code with three strings, each null in a default instance.
/// </summary>
public struct stPassiveSkillTextData
{
	public uint MemCode;
	public string MemName;
	public string MemText;
	public string MemBuffText;
}
