namespace ObleBex
{
	public class CBattleMapDataManager
	{
	}
}
