namespace ObleBex
{
	public enum eState
	{
		None,
		StraightMove_End,
	}
}
