namespace ObleBex
{
	public class COwnItem
	{
	}
}
