namespace ObleBex
{
	public enum eSKILL_KIND
	{
		BUF,
		CLEAN_DEBUF,
		DAMAGE,
		HEAL,
	}
}
