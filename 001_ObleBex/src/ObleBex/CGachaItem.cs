namespace ObleBex
{
	public class CGachaItem
	{
	}
}
