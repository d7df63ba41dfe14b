namespace ObleBex
{
	public class CAutoMoveManager
	{
	}
}
