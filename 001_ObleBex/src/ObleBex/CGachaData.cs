namespace ObleBex
{
	public class CGachaData
	{
	}
}
