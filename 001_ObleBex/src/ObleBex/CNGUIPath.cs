namespace ObleBex
{
	public class CNGUIPath
	{
	}
}
