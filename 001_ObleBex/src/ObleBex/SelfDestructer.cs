namespace ObleBex
{
	public class SelfDestructer
	{
	}
}
