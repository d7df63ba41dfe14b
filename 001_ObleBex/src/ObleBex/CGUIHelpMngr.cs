namespace ObleBex
{
	public class CGUIHelpMngr
	{
	}
}
