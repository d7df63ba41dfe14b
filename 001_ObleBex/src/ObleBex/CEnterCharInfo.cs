namespace ObleBex
{
	public class CEnterCharInfo
	{
	}
}
