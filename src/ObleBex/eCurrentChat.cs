namespace ObleBex
{
	/// <summary>
	/// The chat mode the chat window shows and sends in.
	/// </summary>
	public enum eCurrentChat
	{
		All = 0,
		Wisper,
		MyWisper,
		Guild,
		System,
	}
}
