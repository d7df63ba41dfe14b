namespace ObleBex
{
	/// <summary>
	/// Chat history tabs, in the order of the chat window's scroll views. Group is the guild tab
	/// under the name CChatManager files guild lines with.
	/// </summary>
	public enum eChatTap
	{
		All = 0,
		Wisper = 1,
		Guild = 2,
		Group = Guild,
		System = 3,
		EndSize = 4,
	}
}
