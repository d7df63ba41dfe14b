/// <summary>
/// Holds a signed code with six strings, each null in a default instance.
/// </summary>
public struct stQuestTextData
{
	public int MemCode;
	public string MemName;
	public string MemIngText;
	public string MemCompleteText;
	public string MemChaseText;
	public string MemTapIngText;
	public string MemNextQuestAcceptText;
}
