using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Notice line of the main and battle screens: the notices wait in a queue and each is shown
	/// for MemShowTime seconds; a rare notice uses its own label.
	/// </summary>
	public class CNGUI_Notice : INGUIWin
	{
		private const float MemShowTime = 2.0f;

		private struct stNotice
		{
			public string MemText;
			public bool MemRare;
		}

		private UILabel MemNotice;
		private UILabel MemRareNotice;
		private Queue<stNotice> MemQueue = new Queue<stNotice>();
		private float MemTime = 0.0f;
		private bool MemShowing = false;

		public CNGUI_Notice()
		{
		}

		public override void Init()
		{
			MemNotice = MemWin.transform.FindChild("Notice/Label").GetComponent<UILabel>();
			MemRareNotice = MemWin.transform.FindChild("RareNotice/Label").GetComponent<UILabel>();
			HideNotice();
			base.Init();
		}

		public void AddNotice(string text_, bool israre_)
		{
			stNotice notice = new stNotice();
			notice.MemText = null == text_ ? string.Empty : text_;
			notice.MemRare = israre_;
			MemQueue.Enqueue(notice);

			if (false == MemShowing)
			{
				NextNotice();
			}
		}

		public override void Update()
		{
			if (false == MemShowing)
			{
				return;
			}
			MemTime += Time.deltaTime;
			if (MemShowTime <= MemTime)
			{
				NextNotice();
			}
		}

		private void NextNotice()
		{
			if (0 == MemQueue.Count || null == MemNotice)
			{
				HideNotice();
				return;
			}

			stNotice notice = MemQueue.Dequeue();
			UILabel show = notice.MemRare ? MemRareNotice : MemNotice;
			UILabel hide = notice.MemRare ? MemNotice : MemRareNotice;
			hide.gameObject.SetActive(false);
			show.text = notice.MemText;
			show.gameObject.SetActive(true);
			MemTime = 0.0f;
			MemShowing = true;
		}

		private void HideNotice()
		{
			MemShowing = false;
			MemTime = 0.0f;
			if (null != MemNotice)
			{
				MemNotice.text = string.Empty;
				MemNotice.gameObject.SetActive(false);
			}
			if (null != MemRareNotice)
			{
				MemRareNotice.text = string.Empty;
				MemRareNotice.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Drops the waiting notices and hides the shown one.
		/// </summary>
		public void Release()
		{
			MemQueue.Clear();
			HideNotice();
		}
	}
}
