namespace ObleBex
{
	public class CLoderData
	{
	}
}
