namespace ObleBex
{
	public class CItemData
	{
	}
}
