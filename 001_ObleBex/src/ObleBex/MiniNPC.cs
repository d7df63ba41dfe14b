namespace ObleBex
{
	public class MiniNPC
	{
	}
}
