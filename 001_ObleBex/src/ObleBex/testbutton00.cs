namespace ObleBex
{
	public class testbutton00
	{
	}
}
