namespace ObleBex
{
	public class CHttpGameObjetManager
	{
	}
}
