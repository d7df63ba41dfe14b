namespace ObleBex
{
	public enum eTUTORIAL
	{
		END_VER_1_0,
		NONE,
	}
}
