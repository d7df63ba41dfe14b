namespace ObleBex
{
	public class DEFINE
	{
	}
}
