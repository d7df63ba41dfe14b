namespace ObleBex
{
	public class DEFINE
	{
		/// <summary>
		/// UI camera layers, the numbers that CNGUIMngr.GetUICamera and SetUIClass take.
		/// </summary>
		public enum UI_LAYER
		{
			UI_0 = 0,
			UI_TOP1 = 1,
			POPUP = 4,
		}
	}
}
