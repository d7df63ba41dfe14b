/// <summary>
/// Pairs an unsigned code with a name string as public mutable fields.
/// </summary>
public struct stItemBuffTextData
{
	public uint MemCode;
	public string MemName;
}
