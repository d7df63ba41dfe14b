namespace ObleBex
{
	public class CBombEffectKey
	{
	}
}
