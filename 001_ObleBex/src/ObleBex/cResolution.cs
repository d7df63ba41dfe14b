namespace ObleBex
{
	public class cResolution
	{
	}
}
