namespace ObleBex
{
	public class GameText
	{
	}
}
