namespace ObleBex
{
	public class CFrameIntro
	{
	}
}
