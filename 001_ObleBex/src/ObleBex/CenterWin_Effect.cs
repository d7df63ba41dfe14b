namespace ObleBex
{
	public class CenterWin_Effect
	{
	}
}
