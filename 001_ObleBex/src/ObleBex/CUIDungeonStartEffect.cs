namespace ObleBex
{
	public class CUIDungeonStartEffect
	{
	}
}
