namespace ObleBex
{
	/// <summary>
	/// A window that is only its prefab, with nothing to bind: the small loading window and the
	/// loading screen.
	/// </summary>
	public class CNGUIPrefab : INGUIWin
	{
		public CNGUIPrefab()
		{
		}

		public override void Init()
		{
			base.Init();
		}

		public override void Open()
		{
			base.Open();
		}

		public override void Close()
		{
			base.Close();
		}
	}
}
