namespace ObleBex
{
	public class LAYER
	{
	}
}
