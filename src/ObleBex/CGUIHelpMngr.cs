using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Opens the help popup (HelpPopupWinJW) for the screen the player is on: the inventory screen
	/// sets InvenState, the dungeon-entry window DungeonState.
	/// </summary>
	public class CGUIHelpMngr
	{
		public const string HELP_WIN = "HelpPopupWinJW";

		public static eInventoryState InvenState = eInventoryState.Default;
		public static eDungeonEnterState DungeonState = eDungeonEnterState.Normal;

		private static CGUIHelpMngr Instance;

		public static CGUIHelpMngr GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGUIHelpMngr();
				}
				return Instance;
			}
		}

		public CGUIHelpMngr()
		{
		}

		public void OpenHelpPopup()
		{
			global::CNGUIMngr.GetInstance.OpenGUI(HELP_WIN);
		}

		/// <summary>
		/// The popup's close button and the back key.
		/// </summary>
		public void HelpDelegate(GameObject obj_, object data_)
		{
			global::CNGUIMngr.GetInstance.CloseGUI(HELP_WIN);
		}
	}
}
