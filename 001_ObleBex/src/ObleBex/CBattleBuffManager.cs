namespace ObleBex
{
	public class CBattleBuffManager
	{
	}
}
