using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Cash event window: the cash bought and spent so far and the count of rewards not yet
	/// looked at.
	/// </summary>
	public class CAccrueCashEventWin : INGUIWin
	{
		private UILabel MemAccCash;
		private UILabel MemUseCash;
		private GameObject MemNew;
		private UILabel MemNewCount;

		public CAccrueCashEventWin()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;
			MemAccCash = win.FindChild("AccCash/Value").GetComponent<UILabel>();
			MemUseCash = win.FindChild("UseCash/Value").GetComponent<UILabel>();
			MemNew = win.FindChild("New").gameObject;
			MemNewCount = MemNew.transform.FindChild("Label").GetComponent<UILabel>();
			UIEventListener.Get(win.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;
			base.Init();
		}

		public override void Open()
		{
			base.Open();
			UpdateNewCount();
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}

		/// <summary>
		/// Shows the totals and the count of new rewards again.
		/// </summary>
		public void UpdateNewCount()
		{
			MemAccCash.text = ComputeMoney.GetInstance.Getmoney((int)CPlayerManager.GetInstance.MyPlayerData.MemTotalAccCash);
			MemUseCash.text = ComputeMoney.GetInstance.Getmoney((int)CPlayerManager.GetInstance.MyPlayerData.MemTotalUseCash);

			var count = CPlayerManager.GetInstance.GetTotalSpecialRewardTwoNewCnt;
			MemNew.SetActive(0 < count);
			MemNewCount.text = count.ToString();
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
