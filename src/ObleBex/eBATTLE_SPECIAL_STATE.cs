namespace ObleBex
{
	/// <summary>
	/// Special skill state: READY while a special waits for its target, PLAY while it runs.
	/// </summary>
	public enum eBATTLE_SPECIAL_STATE
	{
		NONE,
		SPECIAL_READY,
		SPECIAL_PLAY,
	}
}
