namespace ObleBex
{
	public class CTutorialMng
	{
	}
}
