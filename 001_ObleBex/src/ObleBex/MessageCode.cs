namespace ObleBex
{
	public class MessageCode
	{
	}
}
