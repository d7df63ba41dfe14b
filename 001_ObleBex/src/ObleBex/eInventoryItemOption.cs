namespace ObleBex
{
	public enum eInventoryItemOption
	{
		Agi,
		Cri,
		Hit,
		Int,
		Luk,
		Min,
		Miss,
		Non,
		Str,
	}
}
