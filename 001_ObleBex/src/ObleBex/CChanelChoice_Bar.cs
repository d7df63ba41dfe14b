namespace ObleBex
{
	public class CChanelChoice_Bar
	{
	}
}
