namespace ObleBex
{
	public class CEtcItem
	{
	}
}
