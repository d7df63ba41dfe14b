namespace ObleBex
{
	public class CEnterBuffInfo
	{
	}
}
