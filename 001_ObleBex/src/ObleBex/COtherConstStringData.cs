namespace ObleBex
{
	public class COtherConstStringData
	{
	}
}
