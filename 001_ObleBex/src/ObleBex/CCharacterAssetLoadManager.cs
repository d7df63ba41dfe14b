namespace ObleBex
{
	public class CCharacterAssetLoadManager
	{
	}
}
