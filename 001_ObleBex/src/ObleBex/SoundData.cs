namespace ObleBex
{
	public class SoundData
	{
	}
}
