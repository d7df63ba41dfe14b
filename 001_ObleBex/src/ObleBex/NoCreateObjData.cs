namespace ObleBex
{
	public class NoCreateObjData
	{
	}
}
