/// <summary>
/// Holds a signed code with name and explanation strings, null by default.
/// </summary>
public struct stBaseItemTextData
{
	public int MemCode;
	public string MemName;
	public string MemExplan;
}
