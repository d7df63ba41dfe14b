namespace ObleBex
{
	public class CHiddenRequest
	{
	}
}
