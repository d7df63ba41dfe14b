/// <summary>
/// Pairs an unsigned code with a name string, null by default.
/// </summary>
public struct stMapInfoData
{
	public uint MemCode;
	public string MemName;
}
