namespace ObleBex
{
	/// <summary>
	/// The ghost tower screens: Initialize registers and loads the tower's back window
	/// ("InfinityTower_BackWin") hidden, as the windows that look for it by name take a registered
	/// one as loaded; Open shows it.
	/// </summary>
	public class CUITowerOfGhostsMgr
	{
		public const string BACK_WIN_NAME = "InfinityTower_BackWin";

		private static CUITowerOfGhostsMgr MemInstance;

		public static CUITowerOfGhostsMgr GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CUITowerOfGhostsMgr();
				}
				return MemInstance;
			}
		}

		private CUITowerOfGhostsMgr()
		{
		}

		public void Initialize()
		{
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey(BACK_WIN_NAME))
			{
				return;
			}

			CNGUIMngr.GetInstance.SetUIClass(BACK_WIN_NAME, new CUITowerOfGhostsWinBack(), 3, UIAnchor.Side.Center);
			CNGUIMngr.GetInstance.InitSubGUI(BACK_WIN_NAME);
		}

		public void Open()
		{
			Initialize();
			CNGUIMngr.GetInstance.OpenGUI(BACK_WIN_NAME);
		}
	}
}
