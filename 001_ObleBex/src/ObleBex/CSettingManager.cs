namespace ObleBex
{
	public class CSettingManager
	{
	}
}
