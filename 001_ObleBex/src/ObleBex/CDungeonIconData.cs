namespace ObleBex
{
	public class CDungeonIconData
	{
	}
}
