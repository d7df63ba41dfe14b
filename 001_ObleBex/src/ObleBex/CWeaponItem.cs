namespace ObleBex
{
	public class CWeaponItem
	{
	}
}
