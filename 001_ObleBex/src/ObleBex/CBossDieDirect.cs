namespace ObleBex
{
	public class CBossDieDirect
	{
	}
}
