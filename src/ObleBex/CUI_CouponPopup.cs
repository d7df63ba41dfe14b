using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Coupon window opened from the settings: an input for the coupon number, OK to use it
	/// (X2G_WD_USE_COUPON_REQ, answered in CFrameGame) and a line that shows why a coupon was
	/// refused (MailsendFalse).
	/// </summary>
	public class CUI_CouponPopup : INGUIWin
	{
		private UIInput MemInput;
		private UILabel MemResult;

		public CUI_CouponPopup()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;
			MemInput = win.FindChild("Input").GetComponent<UIInput>();
			MemResult = win.FindChild("Result").GetComponent<UILabel>();
			UIEventListener.Get(win.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;
			UIEventListener.Get(win.FindChild("OkBtn").gameObject).onClick = OkDelegate;
			base.Init();
		}

		public override void Open()
		{
			base.Open();
			MemInput.value = string.Empty;
			MemResult.text = string.Empty;
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}

		/// <summary>
		/// The coupon was refused: shows why and clears the input for another try.
		/// </summary>
		public void MailsendFalse(string text_)
		{
			MemResult.text = text_;
			MemInput.value = string.Empty;
		}

		private void OkDelegate(GameObject obj_, object data_)
		{
			MemResult.text = string.Empty;
			CNGUIMngr.GetInstance.OpenSmallLoad();
			AsyncSocketSampleApp.FrmClient.GetInstance.UseCoupon(MemInput.value);
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
