namespace ObleBex
{
	public class BattleMapData
	{
	}
}
