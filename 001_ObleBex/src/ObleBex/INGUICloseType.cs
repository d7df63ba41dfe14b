namespace ObleBex
{
	public class INGUICloseType
	{
		public class SubWindowInit
		{
		}
	}
}
