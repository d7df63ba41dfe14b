/*
 * Pages through the server's game event list one entry at a time. Init finds the labels, texture
 * and buttons under the window and wires the buttons. Open goes back to the first page and
 * registers Close with CNGUIMngr, and Close removes that registration again. Prev and Next only
 * step MemIndex; ShowPage clamps it into the list before reading, so stepping past either end
 * stays on the end page.
 */
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// The game events the server sent (CPlayerManager.MemEventInfoList), one page each with its
	/// title, term, text and picture, turned with the previous and next buttons.
	/// </summary>
	public class CEventInfoPopUp : INGUIWin
	{
		private UILabel MemTitle;
		private UILabel MemTerm;
		private UILabel MemContent;
		private UITexture MemImage;
		private UILabel MemPage;
		private int MemIndex = 0;

		public CEventInfoPopUp()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;
			MemTitle = win.FindChild("Title").GetComponent<UILabel>();
			MemTerm = win.FindChild("Term").GetComponent<UILabel>();
			MemContent = win.FindChild("Content").GetComponent<UILabel>();
			MemImage = win.FindChild("Image").GetComponent<UITexture>();
			MemPage = win.FindChild("Page").GetComponent<UILabel>();
			UIEventListener.Get(win.FindChild("PrevBtn").gameObject).onClick = PrevDelegate;
			UIEventListener.Get(win.FindChild("NextBtn").gameObject).onClick = NextDelegate;
			UIEventListener.Get(win.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;
			base.Init();
		}

		public override void Open()
		{
			base.Open();
			MemIndex = 0;
			ShowPage();
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}

		private void ShowPage()
		{
			int count = CPlayerManager.GetInstance.MemEventInfoList.Count;
			// With no events the texts are cleared and the page reads 0 / 0. The image keeps
			// whatever it showed before.
			if (0 == count)
			{
				MemTitle.text = string.Empty;
				MemTerm.text = string.Empty;
				MemContent.text = string.Empty;
				MemPage.text = "0 / 0";
				return;
			}

			// Clamping keeps Prev on page one and Next on the last page. For example, with 3
			// events, Next from index 2 makes 3, which clamps back to 2 and shows 3 / 3.
			MemIndex = Mathf.Clamp(MemIndex, 0, count - 1);
			_stGameEvent data = CPlayerManager.GetInstance.MemEventInfoList[MemIndex];
			MemTitle.text = data.Title;
			MemTerm.text = data.TermText;
			MemContent.text = data.Content;
			MemImage.sellectTextureNum = data.ImageNum;
			MemPage.text = (MemIndex + 1).ToString() + " / " + count.ToString();
		}

		private void PrevDelegate(GameObject obj_, object data_)
		{
			--MemIndex;
			ShowPage();
		}

		private void NextDelegate(GameObject obj_, object data_)
		{
			++MemIndex;
			ShowPage();
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
