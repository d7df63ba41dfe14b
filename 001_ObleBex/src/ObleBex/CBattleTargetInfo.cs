namespace ObleBex
{
	public class CBattleTargetInfo
	{
	}
}
