namespace ObleBex
{
	/// <summary>
	/// Where the inventory list was loaded; 1 is the inventory reply's status for the character list.
	/// </summary>
	public enum CHAR_WORLD_TYPE
	{
		TYPE_CHAR_IN_LIST = 1,
	}
}
