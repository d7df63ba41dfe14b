namespace ObleBex
{
	public class MonsterData
	{
	}
}
