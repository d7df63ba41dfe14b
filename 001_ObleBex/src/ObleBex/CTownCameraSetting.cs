namespace ObleBex
{
	public class CTownCameraSetting
	{
	}
}
