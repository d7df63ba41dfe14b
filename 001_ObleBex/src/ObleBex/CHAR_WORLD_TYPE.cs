namespace ObleBex
{
	public enum CHAR_WORLD_TYPE
	{
		TYPE_CHAR_IN_LIST,
	}
}
