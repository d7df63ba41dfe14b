/// <summary>
/// Pairs an unsigned code with a text string, null by default.
/// </summary>
public struct stMissionRewardTextData
{
	public uint MemCode;
	public string MemText;
}
