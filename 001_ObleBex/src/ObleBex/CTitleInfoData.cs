namespace ObleBex
{
	public class CTitleInfoData
	{
	}
}
