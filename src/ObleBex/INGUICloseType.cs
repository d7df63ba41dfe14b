namespace ObleBex
{
	/// <summary>
	/// One entry of CNGUIMngr's close list: the window name and the close calls that the back key
	/// runs for it. A dual entry closes the window and the sub window opened with it.
	/// </summary>
	public class INGUICloseType
	{
		public delegate void SubWindowInit();

		public string MemName;
		public SubWindowInit MemClose;
		public SubWindowInit MemSubClose;

		public INGUICloseType(string name_, SubWindowInit close_, SubWindowInit subclose_)
		{
			MemName = name_;
			MemClose = close_;
			MemSubClose = subclose_;
		}

		public bool IsDual
		{
			get { return null != MemSubClose; }
		}

		public void Run()
		{
			if (null != MemClose)
			{
				MemClose();
			}
			if (null != MemSubClose)
			{
				MemSubClose();
			}
		}
	}
}
