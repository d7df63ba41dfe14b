/// <summary>
/// Pairs a signed code with a reward string, null by default.
/// </summary>
public struct stHiddenRequestTextData
{
	public int MemCode;
	public string MemReward;
}
