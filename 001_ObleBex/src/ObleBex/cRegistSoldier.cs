namespace ObleBex
{
	public class cRegistSoldier
	{
	}
}
