/// <summary>
/// Pairs a signed code with a name string, all public mutable fields.
/// </summary>
public struct stBuffBaseTextData
{
	public int MemCode;
	public string MemName;
}
