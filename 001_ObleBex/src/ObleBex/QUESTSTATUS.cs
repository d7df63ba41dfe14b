namespace ObleBex
{
	public class QUESTSTATUS
	{
	}
}
