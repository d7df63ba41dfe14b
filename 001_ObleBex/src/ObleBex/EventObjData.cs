namespace ObleBex
{
	public class EventObjData
	{
	}
}
