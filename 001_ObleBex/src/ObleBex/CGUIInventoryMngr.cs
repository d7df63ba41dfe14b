namespace ObleBex
{
	public class CGUIInventoryMngr
	{
	}
}
