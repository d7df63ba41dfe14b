namespace ObleBex
{
	public class CUI_GaChaBuy
	{
	}
}
