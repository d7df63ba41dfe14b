namespace ObleBex
{
	public class SDungeonClearInputData
	{
	}
}
