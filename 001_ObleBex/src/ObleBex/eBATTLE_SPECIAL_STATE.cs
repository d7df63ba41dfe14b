namespace ObleBex
{
	public enum eBATTLE_SPECIAL_STATE
	{
		NONE,
		SPECIAL_PLAY,
		SPECIAL_READY,
	}
}
