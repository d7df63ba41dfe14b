namespace ObleBex
{
	public class NpcID
	{
	}
}
