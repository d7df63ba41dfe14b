/// <summary>
/// Holds an unsigned code with name and explanation strings, null by default.
/// </summary>
public struct stCouPonTextData
{
	public uint MemCode;
	public string MemName;
	public string MemExplan;
}
