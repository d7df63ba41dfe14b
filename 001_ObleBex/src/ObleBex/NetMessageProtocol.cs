namespace ObleBex
{
	public class NetMessageProtocol
	{
	}
}
