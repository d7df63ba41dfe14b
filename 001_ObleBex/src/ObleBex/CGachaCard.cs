namespace ObleBex
{
	public class CGachaCard
	{
	}
}
