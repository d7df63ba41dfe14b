/// <summary>
/// Same shape as stBuffBaseTextData: a signed code and a name string.
/// </summary>
public struct stBuffTextData
{
	public int MemCode;
	public string MemName;
}
