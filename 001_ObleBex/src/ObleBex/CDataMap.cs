namespace ObleBex
{
	public class CDataMap
	{
	}
}
