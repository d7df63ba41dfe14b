namespace ObleBex
{
	public class BUTTON
	{
	}
}
