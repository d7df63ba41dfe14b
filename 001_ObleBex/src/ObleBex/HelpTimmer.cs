namespace ObleBex
{
	public class HelpTimmer
	{
	}
}
