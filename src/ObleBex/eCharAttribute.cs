namespace ObleBex
{
	/// <summary>
	/// Character attribute group. ALL is the "every group" tab; a character is GROUP_A to GROUP_D
	/// (its value minus 1 picks the mark icon).
	/// </summary>
	public enum eCharAttribute
	{
		ALL,
		GROUP_A,
		GROUP_B,
		GROUP_C,
		GROUP_D,
	}
}
