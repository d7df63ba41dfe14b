namespace ObleBex
{
	public class CClearItemData
	{
		public class CSweepClearData
		{
		}
	}
}
