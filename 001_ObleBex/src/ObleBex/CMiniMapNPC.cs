namespace ObleBex
{
	public class CMiniMapNPC
	{
	}
}
