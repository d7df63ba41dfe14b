namespace ObleBex
{
	public class CItemBuff
	{
		public enum eItemBuffType
		{
		}
	}
}
