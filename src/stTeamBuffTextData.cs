/// <summary>
/// Pairs an unsigned code with a title string, null by default.
/// </summary>
public struct stTeamBuffTextData
{
	public uint MemCode;
	public string MemTitle;
}
