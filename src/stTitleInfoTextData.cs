/// <summary>
/// Holds an unsigned code with three strings, each null in a default instance.
/// </summary>
public struct stTitleInfoTextData
{
	public uint MemCode;
	public string MemName;
	public string MemAbilityText;
	public string MemConditionText;
}
