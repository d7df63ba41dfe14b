namespace ObleBex
{
	public class DungeonInData
	{
	}
}
