using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Top bar of the main screen: the player's portrait, name and level, the currencies
	/// (gold, cash, honor), satiation and battle keys, and the title panel with a back button
	/// that a full-screen window shows while it is open (OpenPanel/ClosePanel).
	/// </summary>
	public class CGUIMainStatus : INGUIWin
	{
		/// <summary>
		/// Portrait, name and level of the player.
		/// </summary>
		public class CMyPlayerInfo
		{
			// Set when the portrait is (re)drawn; the town waits for it before fading in.
			public bool MemIsCharImgChange = false;

			private UITexture MemIcon;
			private UILabel MemName;
			private UILabel MemLevel;

			public void Init(Transform root_)
			{
				MemIcon = root_.FindChild("Icon").GetComponent<UITexture>();
				MemName = root_.FindChild("Name").GetComponent<UILabel>();
				MemLevel = root_.FindChild("Level").GetComponent<UILabel>();
			}

			/// <summary>
			/// index_ is the character code minus one.
			/// </summary>
			public void SetMyCharIcon(int index_)
			{
				if (null != MemIcon)
				{
					MemIcon.sellectTextureNum = index_;
				}
				MemIsCharImgChange = true;
			}

			public void SetNameLevel(string name_, int level_)
			{
				if (null != MemName)
				{
					MemName.text = name_;
				}
				if (null != MemLevel)
				{
					MemLevel.text = level_.ToString();
				}
			}
		}

		public CMyPlayerInfo MemMyPlayerInfo = new CMyPlayerInfo();

		private UILabel MemGold;
		private UILabel MemCash;
		private UILabel MemHonor;
		private UILabel MemHungry;
		private UILabel MemBattle;

		private GameObject MemPanel;
		private UILabel MemPanelTitle;
		private GameObject MemPanelBack;
		private GameObject MemTutorialBtn;
		private int MemPanelDepth = 0;

		private ushort MemShownHungry = 0;
		private ushort MemShownBattle = 0;

		public CGUIMainStatus()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;

			MemMyPlayerInfo.Init(win.FindChild("MyInfo"));

			MemGold = win.FindChild("TopMenu/Gold/Value").GetComponent<UILabel>();
			MemCash = win.FindChild("TopMenu/Cash/Value").GetComponent<UILabel>();
			MemHonor = win.FindChild("TopMenu/Honor/Value").GetComponent<UILabel>();
			MemHungry = win.FindChild("TopMenu/Hungry/Value").GetComponent<UILabel>();
			MemBattle = win.FindChild("TopMenu/Battle/Value").GetComponent<UILabel>();

			MemPanel = win.FindChild("Panel").gameObject;
			MemPanelTitle = MemPanel.transform.FindChild("Title").GetComponent<UILabel>();
			MemPanelBack = MemPanel.transform.FindChild("BackBtn").gameObject;
			MemPanelDepth = MemPanel.GetComponent<UIPanel>().depth;
			MemPanel.SetActive(false);

			// The tutorial points at the back button that leaves a full-screen window.
			MemTutorialBtn = MemPanelBack;

			// The options window (GUI_SettingWin) that the town registers.
			UIEventListener.Get(win.FindChild("TopMenu/Option").gameObject).onClick = OptionDelegate;

			base.Init();
		}

		public override void Open()
		{
			base.Open();

			var player = CPlayerManager.GetInstance.MyPlayerData;
			MemMyPlayerInfo.SetNameLevel(player.MemNickName, (int)player.GetLevel());
			MemMyPlayerInfo.SetMyCharIcon((int)player.MemObjectCode - 1);
			TopMenuUpDate();
		}

		public override void Close()
		{
			base.Close();
		}

		/// <summary>
		/// Satiation and battle keys refill over time; their labels follow every frame.
		/// </summary>
		public override void Update()
		{
			if (null == MemWin)
			{
				return;
			}
			var player = CPlayerManager.GetInstance.MyPlayerData;
			if (MemShownHungry != player.GetSatiation())
			{
				TopMeunHungry(player.GetSatiation());
			}
			if (MemShownBattle != player.GetBattleKey())
			{
				TopMeunBattle(player.GetBattleKey());
			}
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		/// <summary>
		/// Shows every value of the top menu from the player's data.
		/// </summary>
		public void TopMenuUpDate()
		{
			var player = CPlayerManager.GetInstance.MyPlayerData;
			TopMenuGold(player.GetMoney());
			TopMenuCash(player.GetCashMoney());
			TopMenuHonor(player.GetHonor());
			TopMeunHungry(player.GetSatiation());
			TopMeunBattle(player.GetBattleKey());
			MemMyPlayerInfo.SetNameLevel(player.MemNickName, (int)player.GetLevel());
		}

		private void OptionDelegate(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.OpenGUI("GUI_SettingWin");
		}

		public void TopMenuGold(int money_)
		{
			if (null != MemGold)
			{
				MemGold.text = ComputeMoney.GetInstance.Getmoney(money_);
			}
		}

		/// <summary>
		/// The gold the dungeon-entry window would leave after its choices.
		/// </summary>
		public void DungeonTopMenuGold(int money_)
		{
			TopMenuGold(money_);
		}

		/// <summary>
		/// The gold as shown, with thousands separators ("12,345").
		/// </summary>
		public string GetTopMenuGold()
		{
			return null == MemGold ? string.Empty : MemGold.text;
		}

		public void TopMenuCash(int cash_)
		{
			if (null != MemCash)
			{
				MemCash.text = ComputeMoney.GetInstance.Getmoney(cash_);
			}
		}

		public void TopMenuHonor(int honor_)
		{
			if (null != MemHonor)
			{
				MemHonor.text = ComputeMoney.GetInstance.Getmoney(honor_);
			}
		}

		public void TopMeunHungry(ushort satiation_)
		{
			MemShownHungry = satiation_;
			if (null != MemHungry)
			{
				MemHungry.text = satiation_.ToString() + " / " + CPlayerManager.GetInstance.MyPlayerData.GetMaxSatiation().ToString();
			}
		}

		public void TopMeunBattle(ushort battlekey_)
		{
			MemShownBattle = battlekey_;
			if (null != MemBattle)
			{
				MemBattle.text = battlekey_.ToString() + " / " + CPlayerManager.GetInstance.MyPlayerData.GetMaxBattleKey().ToString();
			}
		}

		public GameObject GetTutorialBtn()
		{
			return MemTutorialBtn;
		}

		public void SetPosition_Status(Vector3 pos_)
		{
			MemWin.transform.localPosition = pos_;
		}

		/// <summary>
		/// Shows the title panel for a full-screen window: title_ on top, close_ on the back
		/// button; depth_ above 0 draws the panel at that depth.
		/// </summary>
		public void OpenPanel(string title_, UIEventListener.VoidDelegate close_, int depth_ = 0)
		{
			MemPanel.SetActive(true);
			MemPanelTitle.text = title_;
			UIEventListener.Get(MemPanelBack).onClick = close_;
			MemPanel.GetComponent<UIPanel>().depth = (0 < depth_) ? depth_ : MemPanelDepth;
		}

		public void ClosePanel()
		{
			if (null != MemPanel)
			{
				MemPanel.SetActive(false);
			}
		}

		/// <summary>
		/// Hides the title panel and forgets its back-button call.
		/// </summary>
		public void ClearPanel()
		{
			if (null == MemPanel)
			{
				return;
			}
			UIEventListener.Get(MemPanelBack).onClick = null;
			MemPanelTitle.text = string.Empty;
			MemPanel.SetActive(false);
		}
	}
}
