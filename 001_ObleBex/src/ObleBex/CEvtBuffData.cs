namespace ObleBex
{
	public class CEvtBuffData
	{
	}
}
