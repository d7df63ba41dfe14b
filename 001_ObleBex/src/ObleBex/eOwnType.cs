namespace ObleBex
{
	public enum eOwnType
	{
		ITEM_PACKET,
		SOLDIER,
	}
}
