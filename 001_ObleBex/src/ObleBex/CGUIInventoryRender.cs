namespace ObleBex
{
	public class CGUIInventoryRender
	{
	}
}
