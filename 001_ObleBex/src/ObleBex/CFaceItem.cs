namespace ObleBex
{
	public class CFaceItem
	{
	}
}
