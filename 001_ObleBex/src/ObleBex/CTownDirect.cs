namespace ObleBex
{
	public class CTownDirect
	{
	}
}
