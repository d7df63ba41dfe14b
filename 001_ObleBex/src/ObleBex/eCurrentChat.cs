namespace ObleBex
{
	public enum eCurrentChat
	{
		All,
		Guild,
		MyWisper,
		System,
		Wisper,
	}
}
