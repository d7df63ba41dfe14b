namespace ObleBex
{
	public class CNGUIPathStoryMngr
	{
	}
}
