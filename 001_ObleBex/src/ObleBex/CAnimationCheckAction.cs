namespace ObleBex
{
	public class CAnimationCheckAction
	{
	}
}
