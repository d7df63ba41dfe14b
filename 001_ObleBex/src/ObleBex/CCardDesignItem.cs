namespace ObleBex
{
	public class CCardDesignItem
	{
	}
}
