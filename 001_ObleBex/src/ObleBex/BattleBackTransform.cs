namespace ObleBex
{
	public class BattleBackTransform
	{
	}
}
