namespace ObleBex
{
	public class CAccrueCashEventWin
	{
	}
}
