namespace ObleBex
{
	public class CTeamBuff
	{
		public enum eTeamBuffType
		{
			ATTRIBUTE,
			JOB,
			MERCENARY,
			NONE,
		}
	}
}
