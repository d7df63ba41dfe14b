namespace ObleBex
{
	public enum eWorldKind
	{
		Battle,
		BossDirection,
	}
}
