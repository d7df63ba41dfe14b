using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Holds the text and place of the tooltip and shows it in the tooltip window (ToolTipWin,
	/// CGUIToolTip), which reads MemPos, MemTitle and MemBody when it opens.
	/// </summary>
	public class CToolTipManager
	{
		public const string TOOLTIP_WIN = "ToolTipWin";

		private static CToolTipManager Instance;

		public static CToolTipManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CToolTipManager();
				}
				return Instance;
			}
		}

		public Vector3 MemPos = Vector3.zero;
		public string MemTitle = string.Empty;
		public string MemBody = string.Empty;
		// True while the tooltip is shown.
		public bool MemTooltipOn = false;

		private CGUIToolTip MemToolTip = null;

		public CToolTipManager()
		{
		}

		public void ToolTipSetClass(CGUIToolTip tooltip_)
		{
			MemToolTip = tooltip_;
		}

		public void Open(Vector3 pos_, string title_, string body_)
		{
			Show(pos_, title_, body_, false);
		}

		/// <summary>
		/// A tooltip that closes when it is clicked.
		/// </summary>
		public void OpenAutoClose(Vector3 pos_, string title_, string body_)
		{
			Show(pos_, title_, body_, true);
		}

		private void Show(Vector3 pos_, string title_, string body_, bool autoclose_)
		{
			MemPos = pos_;
			MemTitle = null == title_ ? string.Empty : title_;
			MemBody = null == body_ ? string.Empty : body_;
			if (null != MemToolTip)
			{
				MemToolTip.MemAutoClose = autoclose_;
			}
			MemTooltipOn = true;
			global::CNGUIMngr.GetInstance.OpenGUI(TOOLTIP_WIN);
		}

		public void Close()
		{
			MemTooltipOn = false;
			global::CNGUIMngr.GetInstance.CloseGUI(TOOLTIP_WIN);
		}
	}
}
