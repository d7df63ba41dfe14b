namespace ObleBex
{
	public class NpcObjData
	{
	}
}
