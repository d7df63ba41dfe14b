namespace ObleBex
{
	public class WeaponElement
	{
	}
}
