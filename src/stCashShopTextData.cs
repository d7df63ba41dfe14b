/// <summary>
/// Keys three strings by a 16-bit unsigned code, 0 to 65535.
/// </summary>
public struct stCashShopTextData
{
	public ushort MemCode;
	public string MemExplan;
	public string MemBonus;
	public string MemEventText;
}
