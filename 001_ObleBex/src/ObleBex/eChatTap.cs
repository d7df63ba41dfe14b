namespace ObleBex
{
	public enum eChatTap
	{
		All,
		EndSize,
		Group,
		Guild,
		System,
		Wisper,
	}
}
