/*
 * Gathers the request window's popups under one container window. Init hooks each popup to its own
 * child object and closes them all, so every popup starts hidden. Each open method first makes the
 * container visible through WindowActive, then fills and shows one popup. The one-slot reward is
 * the exception: it moves itself and skips the container. The reward summary and the upgrade view
 * are plain objects handled here. Opening one registers a close delegate with CNGUIMngr under the
 * object's name, and closing it removes that delegate before hiding, so the two calls stay paired.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Container of the request window's popups (RequestPopupWin): the hidden request offer, the
	/// one- and two-slot rewards, the notice, the reward list, the reward summary and the upgrade
	/// view. Each popup shows inside the container, which WindowActive shows.
	/// </summary>
	public class CGUIRequest_PopUp : INGUIWin
	{
		/// <summary>
		/// Unlike the other popups this one is public, so code outside the class can reach it
		/// directly.
		/// </summary>
		public RequestPopUp_HiddenRequestCancel MemHiddenRequestCancelPopUp = new RequestPopUp_HiddenRequestCancel();

		private RequestPopUp_HiddenRequestUp MemHiddenRequestUpPopUp = new RequestPopUp_HiddenRequestUp();
		private RequestPopUp_RewardOne MemRewardOnePopUp = new RequestPopUp_RewardOne();
		private RequestPopUp_RewardTwo MemRewardTwoPopUp = new RequestPopUp_RewardTwo();
		private RequestPopUp_Reward MemRewardPopUp = new RequestPopUp_Reward();

		private GameObject MemRewardAll;
		private UILabel MemRewardAllText;

		private GameObject MemUpgrade;
		private UILabel MemUpgradeLevel;
		private UILabel MemUpgradeGold;
		private UILabel MemUpgradeMulti;

		public CGUIRequest_PopUp()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;

			// The child names must match the prefab. If one is missing, FindChild returns null and
			// reading .gameObject throws, which stops Init.
			MemHiddenRequestUpPopUp.Init(win.FindChild("HiddenRequestUp_PopUp").gameObject);
			MemRewardOnePopUp.Init(win.FindChild("RewardOne_PopUp").gameObject);
			MemRewardTwoPopUp.Init(win.FindChild("RewardTwo_PopUp").gameObject);
			MemHiddenRequestCancelPopUp.Init(win.FindChild("HiddenRequestCancel_PopUp").gameObject);
			MemRewardPopUp.Init(win.FindChild("Reward_PopUp").gameObject);

			MemRewardAll = win.FindChild("RewardAll_PopUp").gameObject;
			// The title is set once here from the game text table; only the body text changes on
			// each open.
			MemRewardAll.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1485);
			MemRewardAllText = MemRewardAll.transform.FindChild("popup_Text").GetComponent<UILabel>();
			UIEventListener.Get(MemRewardAll.transform.FindChild("OK_Btn").gameObject).onClick = RewardAllClose;

			MemUpgrade = win.FindChild("Upgrade_PopUp").gameObject;
			MemUpgrade.transform.FindChild("TitleBG/Title_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1484);
			MemUpgradeLevel = MemUpgrade.transform.FindChild("Level_Text").GetComponent<UILabel>();
			MemUpgradeGold = MemUpgrade.transform.FindChild("Gold_Text").GetComponent<UILabel>();
			MemUpgradeMulti = MemUpgrade.transform.FindChild("Multi_Text").GetComponent<UILabel>();
			UIEventListener.Get(MemUpgrade.transform.FindChild("OK_Btn").gameObject).onClick = UpgradeClose;

			// Every popup is hidden before the base Init runs, so nothing shows until an open
			// method asks for it.
			CloseAll();
			base.Init();
		}

		/// <summary>
		/// Closes every popup and hides the container.
		/// </summary>
		public override void Close()
		{
			// With no window object the popups were never hooked up, so CloseAll is skipped and
			// only the base Close runs.
			if (null != MemWin)
			{
				CloseAll();
			}
			base.Close();
		}

		private void CloseAll()
		{
			MemHiddenRequestUpPopUp.Close();
			MemRewardOnePopUp.Close();
			MemRewardTwoPopUp.Close();
			MemHiddenRequestCancelPopUp.Close();
			MemRewardPopUp.Close();
			CloseRewardAll();
			CloseUpgrade();
		}

		/// <summary>
		/// Shows or hides the container without touching the popups in it.
		/// </summary>
		public void WindowActive(bool active_)
		{
			if (active_)
			{
				// The base Open runs only when the container is missing or inactive. Repeated
				// popup opens therefore don't reopen a container that is already shown.
				if (null == MemWin || false == MemWin.activeSelf)
				{
					base.Open();
				}
			}
			else
			{
				base.Close();
			}
		}

		public void HiddenRequestUpPopUpOpen(CHiddenRequest data_, uint index_)
		{
			WindowActive(true);
			MemHiddenRequestUpPopUp.Open(data_, index_);
		}

		public void RequestRewardTwoPopUpOpen(byte type_, uint value_)
		{
			WindowActive(true);
			MemRewardTwoPopUp.Open(type_, value_);
		}

		public void RequestRewardTwoPopUpOpen(CBaseItem item_, int count_)
		{
			WindowActive(true);
			MemRewardTwoPopUp.Open(item_, count_);
		}

		// The one-slot reward moves itself under UI camera 0, so it shows over any screen.
		public void MoveRequestRewardOnePopUpOpen(byte type_, uint value_)
		{
			// WindowActive is not called here, so the container stays as it is.
			MemRewardOnePopUp.MoveParentOpen(type_, value_);
		}

		public void MoveRequestRewardOnePopUpOpen(CBaseItem item_, int count_)
		{
			MemRewardOnePopUp.MoveParentOpen(item_, count_);
		}

		public void RewardPopUpOpen(List<_stClientUserRequestReward> list_)
		{
			WindowActive(true);
			MemRewardPopUp.Open(list_);
		}

		/// <summary>
		/// One line per reward received.
		/// </summary>
		public void RewardAllPopUpOpen(List<string> list_)
		{
			WindowActive(true);
			// AppendLine ends every entry with a newline, so ["A","B"] becomes "A\nB\n". A null
			// list leaves the text empty, yet the popup still shows.
			StringBuilder text = new StringBuilder();
			if (null != list_)
			{
				for (int i = 0; i < list_.Count; ++i)
				{
					text.AppendLine(list_[i]);
				}
			}
			MemRewardAllText.text = text.ToString();
			// The delegate is registered under the object's name, which lets CNGUIMngr close this
			// popup through CloseRewardAll as well as through the OK button.
			global::CNGUIMngr.GetInstance.ADDCloseDelegate(MemRewardAll.name, CloseRewardAll);
			MemRewardAll.SetActive(true);
		}

		private void CloseRewardAll()
		{
			// Both close paths end here. The registration is dropped before hiding, so no delegate
			// outlives the hidden popup.
			global::CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemRewardAll.name);
			MemRewardAll.SetActive(false);
		}

		private void RewardAllClose(GameObject obj_, object data_)
		{
			CloseRewardAll();
		}

		/// <summary>
		/// What the next request level brings: the level, its cost and the requests at once.
		/// </summary>
		public void UpgradePopUpOpen(CRequest now_, CRequest next_)
		{
			// Both levels are needed; if either is null nothing opens, not even the container.
			if (null == now_ || null == next_)
			{
				return;
			}
			WindowActive(true);
			// With now_ at level 3 and next_ at level 4 this reads "LV.3 > LV.4". The gold shown
			// below comes from now_, not next_.
			MemUpgradeLevel.text = "LV." + now_.MemLevel + " > LV." + next_.MemLevel;
			MemUpgradeGold.text = ComputeMoney.GetInstance.Getmoney(now_.MemLevelUpGold);
			// This shows the counts of both levels side by side, for example "2 > 3".
			MemUpgradeMulti.text = now_.MemMultiCount + " > " + next_.MemMultiCount;
			global::CNGUIMngr.GetInstance.ADDCloseDelegate(MemUpgrade.name, CloseUpgrade);
			MemUpgrade.SetActive(true);
		}

		private void CloseUpgrade()
		{
			global::CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemUpgrade.name);
			MemUpgrade.SetActive(false);
		}

		/// <summary>
		/// The OK button's handler delegates to CloseUpgrade, so the button and the manager's close
		/// share one path.
		/// </summary>
		private void UpgradeClose(GameObject obj_, object data_)
		{
			CloseUpgrade();
		}
	}
}
