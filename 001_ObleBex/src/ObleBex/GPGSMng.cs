namespace ObleBex
{
	public class GPGSMng
	{
	}
}
