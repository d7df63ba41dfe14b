/// <summary>
/// Holds an integer type and seven strings, each null in a default instance.
/// </summary>
public struct stCashEventGUI
{
	public int MemType;
	public string MemTitle;
	public string MemText;
	public string MemEventTerm;
	public string MemProvision;
	public string MemItemText00;
	public string MemItemText01;
	public string MemItemText02;
}
