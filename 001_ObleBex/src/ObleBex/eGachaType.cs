namespace ObleBex
{
	public enum eGachaType
	{
		MARKCUSTOM,
		MARKGEM,
		MARKGOLD,
		MAX,
		NONE,
		SUMCUSTOM,
		SUMGEM,
		SUMGOLD,
	}
}
