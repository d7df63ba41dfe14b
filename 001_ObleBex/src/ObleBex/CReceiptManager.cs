namespace ObleBex
{
	public class CReceiptManager
	{
	}
}
