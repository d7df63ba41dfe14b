namespace ObleBex
{
	public class CTestControler
	{
	}
}
