namespace ObleBex
{
	public class BUFF
	{
	}
}
