namespace ObleBex
{
	public class ComputeMoney
	{
	}
}
