namespace ObleBex
{
	public class CTowerOfGhostsData
	{
	}
}
