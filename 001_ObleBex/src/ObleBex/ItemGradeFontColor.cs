namespace ObleBex
{
	public class ItemGradeFontColor
	{
	}
}
