namespace ObleBex
{
	public class Global
	{
	}
}
