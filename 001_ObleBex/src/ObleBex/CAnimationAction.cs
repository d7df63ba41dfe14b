namespace ObleBex
{
	public class CAnimationAction
	{
	}
}
