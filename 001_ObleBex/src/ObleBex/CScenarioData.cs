namespace ObleBex
{
	public class CScenarioData
	{
		public enum eScenarioSpot
		{
			DGCLEAR,
			DGSTART,
		}
		public enum eTalkDirection
		{
		}
	}
}
