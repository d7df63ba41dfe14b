namespace ObleBex
{
	public class CUI_ShowWinLose
	{
	}
}
