namespace ObleBex
{
	/// <summary>
	/// Drop types of a dungeon reward that need their own icon material.
	/// </summary>
	public enum eRewardType
	{
		CHARACTER = 2,
	}
}
