namespace ObleBex
{
	public enum eTargetType
	{
		LONG,
	}
}
