namespace ObleBex
{
	public class TEXT
	{
	}
}
