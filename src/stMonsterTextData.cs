/// <summary>
/// Pairs a signed code with a name string as public mutable fields.
/// </summary>
public struct stMonsterTextData
{
	public int MemCode;
	public string MemName;
}
