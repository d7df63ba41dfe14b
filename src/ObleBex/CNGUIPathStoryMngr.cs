using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// State of the story pages shown on the patch screen: the page texts and titles, the page
	/// shown (MemTouchCount), the pending touch and the timers CFramePath runs them by.
	/// </summary>
	public class CNGUIPathStoryMngr
	{
		private static CNGUIPathStoryMngr Instance;

		public static CNGUIPathStoryMngr GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CNGUIPathStoryMngr();
				}
				return Instance;
			}
		}

		public List<string> MemStoryTexts = new List<string>();
		public List<string> MemTitleTexts = new List<string>();

		// Set by a touch on the screen; CFramePath turns the page and clears it.
		public bool MemTouch = false;
		public float MemTouchTime = 0.0f;
		public int MemTouchCount = 0;
		// Set with a touch on a page that changes the picture, so the fade plays once.
		public bool MemFadeInOutStart = false;

		public bool MemShow = false;
		public float MemShowTime = 0.0f;

		public CNGUIPathStoryMngr()
		{
		}

		/// <summary>
		/// A touch on the story: turns to the next page.
		/// </summary>
		public void Touch()
		{
			if (MemTouch)
			{
				return;
			}
			MemTouch = true;
			MemTouchTime = 0.0f;
			MemFadeInOutStart = true;
		}
	}
}
