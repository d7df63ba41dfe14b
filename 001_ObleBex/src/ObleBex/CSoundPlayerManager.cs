namespace ObleBex
{
	public class CSoundPlayerManager
	{
	}
}
