using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Popup of the request window listing the friends whose requests left a reward; each row
	/// (CRequest_RewardPrefab) claims its own.
	/// </summary>
	public class RequestPopUp_Reward
	{
		private GameObject MemWin;
		private UIScrollView2 MemScroll;
		private List<_stClientUserRequestReward> MemList = new List<_stClientUserRequestReward>();

		public RequestPopUp_Reward()
		{
		}

		public void Init(GameObject memwin_)
		{
			MemWin = memwin_;
			MemWin.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1485);
			MemScroll = MemWin.transform.FindChild("Scroll").GetComponent<UIScrollView2>();

			UIButton close = MemWin.transform.FindChild("OK_Btn").GetComponent<UIButton>();
			close.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1533);
			UIEventListener.Get(close.gameObject).onClick = CloseDelegate;
		}

		public void Open(List<_stClientUserRequestReward> list_)
		{
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

			MemList.Clear();
			if (null != list_)
			{
				MemList.AddRange(list_);
			}

			MemScroll.Init(MemList.Count, (UIListItem item, int index) =>
			{
				ScrollList.CRequest_RewardPrefab row = item.Target.GetComponent<ScrollList.CRequest_RewardPrefab>();
				row.Init(this, MemList[index]);
			});

			MemWin.SetActive(true);
		}

		/// <summary>
		/// The server paid this reward out: its row leaves the list, and an empty list closes the popup.
		/// </summary>
		public void RecieveReward(_stClientUserRequestReward data_)
		{
			MemList.Remove(data_);
			if (0 == MemList.Count)
			{
				Close();
				return;
			}
			Open(new List<_stClientUserRequestReward>(MemList));
		}

		public void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			MemWin.SetActive(false);
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
