namespace ObleBex
{
	public enum ON_OFF
	{
		ON,
	}
}
