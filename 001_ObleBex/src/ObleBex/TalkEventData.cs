namespace ObleBex
{
	public class TalkEventData
	{
	}
}
