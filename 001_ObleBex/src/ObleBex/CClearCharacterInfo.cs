namespace ObleBex
{
	public class CClearCharacterInfo
	{
	}
}
