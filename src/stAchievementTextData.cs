/// <summary>
/// Pairs an unsigned code with a name string; a default instance's name is null.
/// </summary>
public struct stAchievementTextData
{
	public uint MemCode;
	public string MemName;
}
