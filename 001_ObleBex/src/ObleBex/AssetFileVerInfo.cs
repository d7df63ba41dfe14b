namespace ObleBex
{
	public class AssetFileVerInfo
	{
	}
}
