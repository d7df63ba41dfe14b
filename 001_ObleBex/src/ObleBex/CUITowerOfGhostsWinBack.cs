namespace ObleBex
{
	public class CUITowerOfGhostsWinBack
	{
	}
}
