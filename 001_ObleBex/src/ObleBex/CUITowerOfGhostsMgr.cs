namespace ObleBex
{
	public class CUITowerOfGhostsMgr
	{
	}
}
