namespace ObleBex
{
	public class CHairItem
	{
	}
}
