namespace ObleBex
{
	/// <summary>
	/// NPC sign marks of CNpcSignManager. Mark 2 is the one InputSystem shows next to an NPC.
	/// </summary>
	public enum QUEST_SIGN
	{
		SUCCESS = 1,
	}
}
