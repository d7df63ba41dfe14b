namespace ObleBex
{
	public class RevivalItem
	{
	}
}
