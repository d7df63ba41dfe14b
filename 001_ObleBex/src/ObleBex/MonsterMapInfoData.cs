namespace ObleBex
{
	public class MonsterMapInfoData
	{
	}
}
