namespace ObleBex
{
	public class CFame_Bar
	{
	}
}
