namespace ObleBex
{
	public enum eAsyncEquip
	{
		CHARACTER,
		SOLDIER,
	}
}
