namespace ObleBex
{
	public class CCharacterPopUpData
	{
	}
}
