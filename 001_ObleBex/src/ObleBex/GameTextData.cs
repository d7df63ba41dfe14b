namespace ObleBex
{
	public class GameTextData
	{
	}
}
