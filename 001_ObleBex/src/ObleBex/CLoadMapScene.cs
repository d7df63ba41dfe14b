namespace ObleBex
{
	public class CLoadMapScene
	{
	}
}
