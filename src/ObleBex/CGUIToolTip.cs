/*
 * Shows a tooltip whose position, title and body text are copied from CToolTipManager on each
 * Open. When MemAutoClose is set before Open, clicking the window's first child closes it.
 * ToolTipPosSetting resizes the background and shifts the labels according to a count taken from
 * the body text.
 */
using AsyncSocketSampleApp;
using UnityEngine;

namespace ObleBex
{
	public class CGUIToolTip : INGUIWin
	{
		private GameObject MemToolTip;

		private UILabel MemTitle;

		private UILabel MemBody;

		public bool MemAutoClose;

		public override void Init()
		{
			MemToolTip = MemWin.transform.FindChild("Type_ToolTip").gameObject;
			MemTitle = MemToolTip.transform.FindChild("name").GetComponent<UILabel>();
			// Both labels are placed at depth 34, and the body is anchored at its top-left so
			// extra lines grow downward.
			MemTitle.depth = 34;
			MemBody = MemToolTip.transform.FindChild("text").GetComponent<UILabel>();
			MemBody.depth = 34;
			MemBody.pivot = UIWidget.Pivot.TopLeft;
		}

		public override void Open()
		{
			base.Open();
			MemToolTip.transform.localPosition = CToolTipManager.GetInstance.MemPos;
			MemTitle.text = CToolTipManager.GetInstance.MemTitle;
			MemBody.text = CToolTipManager.GetInstance.MemBody;
			// The listener is only attached while MemAutoClose is true. It is not removed when the
			// flag is later cleared.
			if (MemAutoClose)
			{
				UIEventListener.Get(MemWin.transform.GetChild(0).gameObject).onClick = AutoClose;
			}
		}

		public void AutoClose(GameObject obj_, object data_)
		{
			Close();
		}

		public override void Update()
		{
		}

		public override void Close()
		{
			base.Close();
		}

		public GameObject GetToolTipObj()
		{
			return MemToolTip;
		}

		/// <summary>
		/// Returns early without a tooltip object or body text. It counts characters whose hash
		/// code equals 10, then chooses one of four layouts.
		/// </summary>
		private void ToolTipPosSetting(string title_, string str_)
		{
			if (null == MemToolTip || null == str_)
			{
				return;
			}
			int num = 0;
			for (int i = 0; i < str_.Length; i++)
			{
				if (str_[i].GetHashCode() == 10)
				{
					num++;
				}
			}
			UISprite component = MemToolTip.transform.FindChild("ToolTip").GetComponent<UISprite>();
			MemTitle.text = title_;
			MemBody.text = str_;
			component.transform.localScale = new Vector3(1f, 1f, 1f);
			// Each step adds 18 to the background height and 25 to the body height, e.g. a count
			// of 2 gives 118 and 75, with the title at y 33 and the body at y 22. Counts above 3
			// match no case and leave the sizes as they were.
			switch (num)
			{
			case 0:
				component.height = 82;
				MemBody.GetComponent<UIWidget>().height = 25;
				MemTitle.transform.localPosition = new Vector3(MemTitle.transform.localPosition.x, 10f, MemTitle.transform.localPosition.z);
				MemBody.transform.localPosition = new Vector3(MemBody.transform.localPosition.x, 0f, MemBody.transform.localPosition.z);
				break;
			case 1:
				component.height = 100;
				MemBody.GetComponent<UIWidget>().height = 50;
				MemTitle.transform.localPosition = new Vector3(MemTitle.transform.localPosition.x, 23f, MemTitle.transform.localPosition.z);
				MemBody.transform.localPosition = new Vector3(MemBody.transform.localPosition.x, 12f, MemBody.transform.localPosition.z);
				break;
			case 2:
				component.height = 118;
				MemBody.GetComponent<UIWidget>().height = 75;
				MemTitle.transform.localPosition = new Vector3(MemTitle.transform.localPosition.x, 33f, MemTitle.transform.localPosition.z);
				MemBody.transform.localPosition = new Vector3(MemBody.transform.localPosition.x, 22f, MemBody.transform.localPosition.z);
				break;
			case 3:
				component.height = 136;
				MemBody.GetComponent<UIWidget>().height = 100;
				MemTitle.transform.localPosition = new Vector3(MemTitle.transform.localPosition.x, 40f, MemTitle.transform.localPosition.z);
				MemBody.transform.localPosition = new Vector3(MemBody.transform.localPosition.x, 30f, MemBody.transform.localPosition.z);
				break;
			}
		}
	}
}
