namespace ObleBex
{
	/// <summary>
	/// SUM* are the buy types CGachaData keeps (1 cash, 2 custom, 3 gold); MARK* are the mark icon
	/// numbers shown for them, below MAX. NONE is no mark.
	/// </summary>
	public enum eGachaType
	{
		MARKGOLD = 0,
		MARKCUSTOM = 1,
		MARKGEM = 2,
		MAX = 3,
		NONE = 4,
		SUMGEM = 1,
		SUMCUSTOM = 2,
		SUMGOLD = 3,
	}
}
