namespace ObleBex
{
	public class CBuffManager
	{
	}
}
