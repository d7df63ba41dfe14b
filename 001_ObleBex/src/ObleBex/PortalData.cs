namespace ObleBex
{
	public class PortalData
	{
	}
}
