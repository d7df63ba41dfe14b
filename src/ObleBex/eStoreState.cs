/*
 * Three store kinds numbered 0 to 2; the first one is the default value.
 */
namespace ObleBex
{
	public enum eStoreState
	{
		GOOGLE,
		TSTORE,
		NAVER,
	}
}
