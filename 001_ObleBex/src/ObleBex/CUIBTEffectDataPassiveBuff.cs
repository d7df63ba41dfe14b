namespace ObleBex
{
	public class CUIBTEffectDataPassiveBuff
	{
	}
}
