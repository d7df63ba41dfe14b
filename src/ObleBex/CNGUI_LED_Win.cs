/*
 * Scrolls the texts from LED_Mngr one by one: NextText sets each text at START_X, and Update moves
 * it left each frame and takes the next text once it is past END_X. MemRunning gates Update; Open
 * sets it, while Close and Destroy clear it.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// LED ticker: runs the texts of LED_Mngr one after the other from right to left, and closes
	/// when none is left.
	/// </summary>
	public class CNGUI_LED_Win : INGUIWin
	{
		// Units per second.
		private const float SCROLL_SPEED = 150.0f;
		private const float START_X = 700.0f;
		private const float END_X = -700.0f;

		private UILabel MemText;
		private bool MemRunning = false;

		public CNGUI_LED_Win()
		{
		}

		public override void Init()
		{
			MemText = MemWin.transform.FindChild("LED/Label").GetComponent<UILabel>();
			MemText.text = string.Empty;
			base.Init();
		}

		public override void Open()
		{
			base.Open();
			// A second Open while a text runs leaves that text in place instead of taking the next
			// one.
			if (false == MemRunning)
			{
				NextText();
			}
		}

		public override void Close()
		{
			MemRunning = false;
			base.Close();
		}

		public override void Update()
		{
			if (false == MemRunning)
			{
				return;
			}

			Vector3 pos = MemText.transform.localPosition;
			pos.x -= SCROLL_SPEED * Time.deltaTime;
			MemText.transform.localPosition = pos;

			// A label 100 wide travels from 700 to -800, so 1500 units, which takes 10 seconds.
			if (END_X - MemText.width >= pos.x)
			{
				NextText();
			}
		}

		private void NextText()
		{
			string text = LED_Mngr.GetInstance.DequeueText();
			// An empty text means the queue is done, so the window closes.
			if (string.Empty == text)
			{
				MemText.text = string.Empty;
				Close();
				return;
			}

			MemRunning = true;
			MemText.text = text;
			Vector3 pos = MemText.transform.localPosition;
			pos.x = START_X;
			MemText.transform.localPosition = pos;
		}

		public override void Destroy()
		{
			MemRunning = false;
			base.Destroy();
		}
	}
}
