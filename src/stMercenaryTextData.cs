/// <summary>
/// Holds a signed code with name and concept strings, null by default.
/// </summary>
public struct stMercenaryTextData
{
	public int MemCode;
	public string MemName;
	public string MemConcept;
}
