namespace ObleBex
{
	public class CTutorialManager
	{
	}
}
