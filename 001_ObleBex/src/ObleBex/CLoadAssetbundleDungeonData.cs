namespace ObleBex
{
	public class CLoadAssetbundleDungeonData
	{
	}
}
