namespace ObleBex
{
	public class CLoaderWeapon
	{
	}
}
