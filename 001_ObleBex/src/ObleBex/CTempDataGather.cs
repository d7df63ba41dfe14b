namespace ObleBex
{
	public class CTempDataGather
	{
	}
}
