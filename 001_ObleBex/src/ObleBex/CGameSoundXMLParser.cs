namespace ObleBex
{
	public class CGameSoundXMLParser
	{
	}
}
