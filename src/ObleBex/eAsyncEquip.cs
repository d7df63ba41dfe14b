namespace ObleBex
{
	// Sent as the owner type of an equip request; a soldier is 2 (see CUI_Inven_Center).
	public enum eAsyncEquip
	{
		CHARACTER = 1,
		SOLDIER = 2,
	}
}
