using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Texts waiting for the LED ticker (LED_Win): event and achievement news, and world boss
	/// news in a queue of their own that goes first.
	/// </summary>
	public class LED_Mngr
	{
		private static LED_Mngr Instance;

		public static LED_Mngr GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new LED_Mngr();
				}
				return Instance;
			}
		}

		// Set by the screens that show the ticker; news that comes while it is false is dropped.
		public bool OpenCheck = false;

		private Queue<string> MemLedText = new Queue<string>();
		private Queue<string> MemWorldBossText = new Queue<string>();

		public LED_Mngr()
		{
		}

		public void EnqueueLedText(string text_)
		{
			if (string.IsNullOrEmpty(text_))
			{
				return;
			}
			MemLedText.Enqueue(text_);
		}

		public void EnQueueWorldBossList(string text_)
		{
			if (string.IsNullOrEmpty(text_))
			{
				return;
			}
			MemWorldBossText.Enqueue(text_);
		}


		/// <summary>
		/// The next text to run, world boss news first; empty when none waits.
		/// </summary>
		public string DequeueText()
		{
			if (0 < MemWorldBossText.Count)
			{
				return MemWorldBossText.Dequeue();
			}
			if (0 < MemLedText.Count)
			{
				return MemLedText.Dequeue();
			}
			return string.Empty;
		}
	}
}
