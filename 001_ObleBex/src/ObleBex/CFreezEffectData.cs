namespace ObleBex
{
	public class CFreezEffectData
	{
	}
}
