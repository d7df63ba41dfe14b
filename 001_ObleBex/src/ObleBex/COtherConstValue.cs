namespace ObleBex
{
	public class COtherConstValue
	{
	}
}
