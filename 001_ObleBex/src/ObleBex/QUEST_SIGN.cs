namespace ObleBex
{
	public enum QUEST_SIGN
	{
		SUCCESS,
	}
}
