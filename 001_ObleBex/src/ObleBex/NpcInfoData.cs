namespace ObleBex
{
	public class NpcInfoData
	{
	}
}
