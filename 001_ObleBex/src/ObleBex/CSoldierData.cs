namespace ObleBex
{
	public class CSoldierData
	{
		public enum eModelRotStart
		{
			EndPonit,
			OnePonit,
			TwoPonit,
		}
	}
}
