namespace ObleBex
{
	public class CBootsItem
	{
	}
}
