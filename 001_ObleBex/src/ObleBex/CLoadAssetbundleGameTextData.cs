namespace ObleBex
{
	public class CLoadAssetbundleGameTextData
	{
	}
}
