namespace ObleBex
{
	public enum eStoreState
	{
		GOOGLE,
		NAVER,
		TSTORE,
	}
}
