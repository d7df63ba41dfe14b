/// <summary>
/// Holds two signed integers, a code and an order, plus two strings.
/// </summary>
public struct stScenarioListTextData
{
	public int MemQuextCode;
	public int MemOrder;
	public string MemText;
	public string MemNpcName;
}
