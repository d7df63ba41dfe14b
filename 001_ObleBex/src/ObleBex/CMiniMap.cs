namespace ObleBex
{
	public class CMiniMap
	{
	}
}
