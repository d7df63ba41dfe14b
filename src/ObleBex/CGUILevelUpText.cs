using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Announcement shown over the screen (level up, a soldier reaching level 30, a dungeon
	/// cleared). It closes when touched or after MemShowTime seconds.
	/// </summary>
	public class CGUILevelUpText : INGUIWin
	{
		public enum eTextDataType
		{
			// 0: CFrameTown reads any other value as a notice to show.
			NONE,
			DUNGEOUN_CLEAR_EASY,
			DUNGEOUN_CLEAR_HARD,
			DUNGEOUN_CLEAR_NORMAL,
			LEVEL_UP,
			SOLDIER_30_LEVEP_UP,
		}

		private const float MemShowTime = 3.0f;

		private UILabel MemText;
		private string MemTextData = string.Empty;
		private float MemTime = 0.0f;

		public CGUILevelUpText()
		{
		}

		public override void Init()
		{
			MemText = MemWin.transform.FindChild("Text").GetComponent<UILabel>();
			UIEventListener.Get(MemWin).onClick = TouchClose;
			base.Init();
		}

		/// <summary>
		/// What the next Open shows; shown at once when the window is open.
		/// </summary>
		public void SetTextData(eTextDataType type_, string text_)
		{
			MemTextData = null == text_ ? string.Empty : text_;
			if (null != MemText)
			{
				MemText.text = MemTextData;
			}
		}

		public override void Open()
		{
			base.Open();
			MemTime = 0.0f;
			MemText.text = MemTextData;
		}

		public override void Update()
		{
			MemTime += Time.deltaTime;
			if (MemShowTime <= MemTime)
			{
				Close();
			}
		}

		private void TouchClose(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
