namespace ObleBex
{
	public enum eLevelState
	{
		Easy,
		Hard,
		Hell,
		Normal,
	}
}
