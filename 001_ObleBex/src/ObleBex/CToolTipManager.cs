namespace ObleBex
{
	public class CToolTipManager
	{
	}
}
