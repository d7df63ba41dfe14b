namespace ObleBex
{
	public class CFadeInOutManager
	{
	}
}
