namespace ObleBex
{
	public enum eERR_TYPE
	{
		ERROR_CODE_NONE,
	}
}
