/*
 * Drives the field map screen: the background, the dungeon title, the bottom menu buttons and the
 * road segments that link dungeon icons on a 6-column by 3-row grid. Init caches the widgets,
 * binds the click handlers and calls SettingIcon to fill MemIconPos. Init must run before
 * SetUIData, because SetUIData reads MemIconPos entries. SetUIData redraws the page that
 * CMapDataManager.MemNowDunPage selects and lights only the roads leading to each icon's
 * NextID[0]. The move buttons wrap that page index, redraw, and set MemOpenOK so that Update
 * starts a fade-in once the fade manager reports ready.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObleBex
{
	/// <summary>
	/// Works together with the FieldFrontWin window: SetUIData activates it, Open registers a
	/// paired close with it, and Close closes it when it is active.
	/// </summary>
	public class CUIFieldBackWin : INGUIWin
	{
		private UITexture MemBGImg;
		private UISprite MemBgTop;

		private GameObject MemAchNew;
		private GameObject MemInventoryNew;
		private GameObject MemMailNew;
		private UILabel MemMailNewCnt;

		private UILabel MemTitleName;

		private UILabel MemQstTitle;
		private UILabel MemQstExplain;

		private GameObject MemHotEvent;
		/// <summary>
		/// Chooses the popup that HotTimeEventDelegate opens. SetHotEvent resets this to 0.
		/// </summary>
		private short MemHotEventType = 0;

		/// <summary>
		/// One entry per grid cell, indexed row * 6 + column, so the 18 entries cover 3 rows of 6.
		/// Each entry is created in SettingIcon.
		/// </summary>
		public IconPosition[] MemIconPos = new IconPosition[6*3];

		/// <summary>
		/// Set after a page move and cleared by Update once the fade-in has been started, so each
		/// move fades in only once.
		/// </summary>
		private bool MemOpenOK = false;

		public class IconPosition
		{
			/// <summary>
			/// Road objects by direction: 0 up, 1 right, 2 down, 3 left, matching the offsets -6,
			/// 1, 6 and -1 in SetUIData. A slot stays null where the grid edge leaves no road in
			/// that direction.
			/// </summary>
			public GameObject[] MemRoad = new GameObject[4];
		}
		
		public CUIFieldBackWin()
		{

		}
		
		public override bool BeforeLoading()
		{
			return true;
		}
		/// <summary>
		/// Caches widgets by fixed hierarchy paths under MemWin, binds each button's onClick, and
		/// fills the button captions from the game text table. A missing path makes FindChild
		/// return null, so the chained call after it throws.
		/// </summary>
		public override void Init()
		{
			base.Init();
			GameObject tCamera = GameObject.Find("Camera_4");

			MemBGImg = MemWin.transform.FindChild("Field_1/Bg_Group/back").GetComponent<UITexture>();
			MemBgTop = MemWin.transform.FindChild("Field_1/Bg_Group/Back").GetComponent<UISprite>();

			UIButton tButton = MemWin.transform.FindChild("Field_1/BottomMenu/Achievement").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = AchieBtnDelegate;
			MemAchNew = MemWin.transform.FindChild("Field_1/BottomMenu/Achievement/New").gameObject;

			tButton = MemWin.transform.FindChild("Field_1/BottomMenu/Inventory").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = InventoryBtnDelegate;
			MemInventoryNew = MemWin.transform.FindChild("Field_1/BottomMenu/Inventory/New").gameObject;

			tButton = MemWin.transform.FindChild("Field_1/BottomMenu/Mail").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = MailBtnDelegate;
			MemMailNew = MemWin.transform.FindChild("Field_1/BottomMenu/Mail/New_Count").gameObject;
			MemMailNewCnt = MemWin.transform.FindChild("Field_1/BottomMenu/Mail/New_Count/Count").GetComponent<UILabel>();

			tButton = MemWin.transform.FindChild("Field_1/BottomMenu/Shop").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = ShopBtnDelegate;

			tButton = MemWin.transform.FindChild("Field_1/MoveLeft").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = MoveLeftBtnDelegate;

			tButton = MemWin.transform.FindChild("Field_1/MoveRight").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = MoveRightBtnDelegate;

			MemTitleName = MemWin.transform.FindChild("Field_1/Title/text").GetComponent<UILabel>();
			tButton = MemWin.transform.FindChild("Field_1/WorldBoss").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick = WorldBossBtnDelegate;

			MemQstTitle = MemWin.transform.FindChild("Field_1/QuestInfo/Color_Text").GetComponent<UILabel>();
			MemQstExplain = MemWin.transform.FindChild("Field_1/QuestInfo/Normal_Text").GetComponent<UILabel>();

			MemHotEvent = MemWin.transform.FindChild("Field_1/HotEvent").gameObject;
			UIEventListener.Get(MemHotEvent).onClick = HotTimeEventDelegate;
			
			// Fills MemIconPos, which SetUIData reads on every redraw.
			SettingIcon();

			UILabel tLabel = MemWin.transform.FindChild("Field_1/WorldBoss/Label").GetComponent<UILabel>();
			tLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1789);

			tLabel = MemWin.transform.FindChild("Field_1/BottomMenu/Achievement/Label").GetComponent<UILabel>();
			tLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1964);

			tLabel = MemWin.transform.FindChild("Field_1/BottomMenu/Inventory/Label").GetComponent<UILabel>();
			tLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1784);

			tLabel = MemWin.transform.FindChild("Field_1/BottomMenu/Shop/Label").GetComponent<UILabel>();
			tLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1965);

			tLabel = MemWin.transform.FindChild("Field_1/BottomMenu/Mail/Label").GetComponent<UILabel>();
			tLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1781);
		}

		void SettingIcon()
		{
			// Maps each cell to road object names. Vertical roads sit on odd road rows and
			// horizontal roads on even ones. Example: i = 7 gives column 1 and row 1, so posy = 2.
			// Up is Road1_1, right is Road2_1, down is Road3_1 and left is Road2_0.
			for (int i = 0; i < MemIconPos.Length; ++i)
			{
				int cntx = i % 6;
				int cnty = i / 6;
				int posy = cnty * 2;
				MemIconPos[i] = new IconPosition();
				// The top row (posy 0) has no upward road.
				if (0 < posy)
				{
					MemIconPos[i].MemRoad[0] = MemWin.transform.FindChild("Field_1/Road/Road" + (posy - 1) + "_" + cntx).gameObject;
				}
				// Column 5 is the last column, so it has no road to the right.
				if (5 > cntx)
				{
					MemIconPos[i].MemRoad[1] = MemWin.transform.FindChild("Field_1/Road/Road" + (posy) + "_" + cntx).gameObject;
				}
				// posy is 0, 2 or 4, so only the first two grid rows get a downward road.
				if (2 >= posy)
				{
					MemIconPos[i].MemRoad[2] = MemWin.transform.FindChild("Field_1/Road/Road" + (posy + 1) + "_" + cntx).gameObject;
				}
				if (0 < cntx)
				{
					MemIconPos[i].MemRoad[3] = MemWin.transform.FindChild("Field_1/Road/Road" + (posy) + "_" + (cntx - 1)).gameObject;
				}
			}
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		/// <summary>
		/// Public entry that lets other code redraw the current page without reopening the window.
		/// </summary>
		public void ReSetUIData()
		{
			SetUIData();
		}
		
		/// <summary>
		/// Switches the BGM, opens the main status panel with CloseDelegate as its close action,
		/// redraws, and registers Close together with the front window's Close under this window's
		/// name. Close removes that registration.
		/// </summary>
		public override void Open()
		{
			CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0008");
			base.Open();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1609), CloseDelegate);

			SetUIData();

			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close, (CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).Close);

			// A quest in state None or BeforeQuesting fills the quest labels and ends the loop. A
			// Success or BeforeSuccess quest also fills them but the loop goes on, so a later
			// match overwrites it. If nothing matches, the labels keep their earlier text.
			foreach (System.Collections.Generic.KeyValuePair<int, QuestState> item in CQuestDataManager.GetInstance.MemMyQuest)
			{
				if ((item.Value.state == QuestState.QStateType.None) || (item.Value.state == QuestState.QStateType.BeforeQuesting))
				{
					MemQstTitle.text = CQuestDataManager.GetInstance.MemBaseData[item.Key].Name;
					MemQstExplain.text = CQuestDataManager.GetInstance.GetConditionText(item.Key);
					break;
				}
				else if ((item.Value.state == QuestState.QStateType.Success) || (item.Value.state == QuestState.QStateType.BeforeSuccess))
				{
					MemQstTitle.text = CQuestDataManager.GetInstance.MemBaseData[item.Key].Name;
					MemQstExplain.text = CQuestDataManager.GetInstance.GetConditionText(item.Key);
				}
			}

			SetMailCounter();
			SetAchievementActive();
			SetInvenNewHide();
			SetHotEvent();
		}

		/// <summary>
		/// Redraws the page chosen by MemNowDunPage. It hides every road first, so only the roads
		/// lit in this pass stay visible.
		/// </summary>
		private void SetUIData()
		{
			(CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).FrontActive();

			int tNowIndex = CMapDataManager.GetInstance.MemNowDunPage;

			for (int i = 0 ; i < MemIconPos.Length; ++i)
			{
				if (null != MemIconPos[i].MemRoad[0])
				{
					MemIconPos[i].MemRoad[0].SetActive(false);
				}
				if (null != MemIconPos[i].MemRoad[1])
				{
					MemIconPos[i].MemRoad[1].SetActive(false);
				}
				if (null != MemIconPos[i].MemRoad[2])
				{
					MemIconPos[i].MemRoad[2].SetActive(false);
				}
				if (null != MemIconPos[i].MemRoad[3])
				{
					MemIconPos[i].MemRoad[3].SetActive(false);
				}
			}

			// Difficulty 1 and 2 each get their own title color. Any other value gets the default
			// color.
			switch (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty)
			{
				case 1:
				{
					MemTitleName.color = new Color32(240 , 115, 2, 255);
				}
				break;
				case 2:
				{
					MemTitleName.color = new Color32(229 , 0, 0, 255);
				}
				break;
				default:
				{
					MemTitleName.color = new Color32(137 , 191, 34, 255);
				}
				break;
			}
			// The title reads "<id>. <name>". For example, dungeon id 3 shows as "3. " followed by
			// that dungeon's name.
			MemTitleName.text = CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].id + ". " + COtherGameTextXml.GetInstance.GetDungeonInfoTextData(CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].id).MemName;

			Texture tBGImg = Resources.Load("Texture/" + CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].BGIcon) as Texture;
			MemBGImg.mainTexture = tBGImg;

			for (int i = 0; i < 3; ++i)
			{
				for (int j = 0; j < 6; ++j)
				{
					int tPosIndex = i*6+ j;
					uint tID = (uint)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i][j];
					// Only cells with a non-zero id that has minimap info draw roads.
					if (0 < tID && CMapDataManager.GetInstance.MemMiniMapInfo.ContainsKey(tID))
					{
						// Slots 0 to 3 hold the neighbour ids one cell away (up, right, down,
						// left). Slots 4 to 7 hold the ids two cells away in the same directions.
						// Neighbours that fall off the grid stay 0, and 0 never matches because of
						// the "0 <" test.
						int[] tRoad = new int[4*2];
						if ( 0 < i)
						{
							tRoad[0] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i-1][j];
						}
						if (5 > j)
						{
							tRoad[1] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i][j+1];
						}
						if (2 > i)
						{
							tRoad[2] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i+1][j];
						}
						if (0 < j)
						{
							tRoad[3] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i][j-1];
						}
						if (1 < i)
						{
							tRoad[4] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i-2][j];
						}
						if (4 > j)
						{
							tRoad[5] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i][j+2];
						}
						if (0 == i)
						{
							tRoad[6] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i+2][j];
						}
						if (1 < j)
						{
							tRoad[7] = (int)CDungeonIconData.GetInstance.MemDunCntList[tNowIndex].DunPosList[i][j-2];
						}

						int[] tRoadPlus = new int[]{-6, 1, 6, -1};
						// When the next dungeon is two cells away, this lights the road of the
						// cell in between and copies the id into the near slot. The loop below
						// then also lights this cell's road that way. Example: at cell 0, if
						// NextID[0] equals the id at row 0, column 2, slot 5 matches,
						// MemIconPos[1].MemRoad[1] is lit, and then MemIconPos[0].MemRoad[1] is
						// lit as well.
						for (int k = 4; k < 8; ++k)
						{
							if (0 < tRoad[k] && tRoad[k] == CMapDataManager.GetInstance.MemMiniMapInfo[tID].NextID[0])
							{
								MemIconPos[tPosIndex + tRoadPlus[k - 4]].MemRoad[k - 4].SetActive(true);
								tRoad[k - 4] = tRoad[k];
								break;
							}
						}

						// Lights at most one road of this cell: the first direction whose
						// neighbour id is the next dungeon.
						for (int k = 0; k < 4; ++k)
						{
							if (0 < tRoad[k] && tRoad[k] == CMapDataManager.GetInstance.MemMiniMapInfo[tID].NextID[0])
							{
								MemIconPos[tPosIndex].MemRoad[k].SetActive(true);
								break;
							}
						}
					}
				}
			}

			base.Open();
		}
		
		/// <summary>
		/// Undoes what Open set up: it drops the paired close registration, restores the BGM,
		/// closes the main status panel, and closes the front window only if it is registered and
		/// its window is active.
		/// </summary>
		public override void Close()
		{
			CDebug.GetInstance.Sm("�������� ����â ����");

			CNGUIMngr.GetInstance.RemoveDualCloseDelegate(MemWin.name);
			CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0001");
			base.Close();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldFrontWin"))
			{
				if (null != CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"].MemWin 
				    && CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"].MemWin.activeInHierarchy)
				{
					(CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).Close();
				}
			}

		}

		/// <summary>
		/// Advances the shared fade manager every frame. The fade-in starts only when that update
		/// returns true and a page move is pending.
		/// </summary>
		public override void Update()
		{
			bool isOK = CFadeInOutManager.GetInstance.Update();

			if (isOK == true && MemOpenOK)
			{
				CFadeInOutManager.GetInstance.FadeIn(0.12f);
				MemOpenOK = false;
			}
		}


		/// <summary>
		/// Like the other menu buttons, this does nothing while the player's tutorial value is
		/// below 10. If the shop window is already registered, its tab is preset before opening.
		/// </summary>
		void ShopBtnDelegate(GameObject obj_, object data_)
		{
			if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return;
			}

			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
			{
				(CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemData = eShopTabState.MERCENARY_EQUIPMENT;
			}
			CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
		}

		void MailBtnDelegate(GameObject obj_, object data_)
		{
			if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return;
			}

			CNGUIMngr.GetInstance.OpenGUI("MailBoxWin");
		}

		void InventoryBtnDelegate(GameObject obj_, object data_)
		{
			if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return;
			}

			// The inventory and its item popup window are opened together.
			CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
			CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
		}

		public void AchieBtnDelegate(GameObject ptr_, object obj_)
		{
			if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return;
			}

			CNGUIMngr.GetInstance.OpenGUI("AchievementWin");
		}

		/// <summary>
		/// Wraps around: with 5 pages, page 0 goes to page 4. Otherwise the page index steps back
		/// by one.
		/// </summary>
		public void MoveLeftBtnDelegate(GameObject ptr_, object obj_)
		{
			if (0 == CMapDataManager.GetInstance.MemNowDunPage)
			{
				CMapDataManager.GetInstance.MemNowDunPage = CDungeonIconData.GetInstance.MemDunCntList.Count - 1;
			}
			else
			{
				--CMapDataManager.GetInstance.MemNowDunPage;
			}

			SetUIData();
			MemOpenOK = true;
		}

		/// <summary>
		/// Wraps around: with 5 pages, page 4 goes to page 0. Otherwise the page index steps
		/// forward by one.
		/// </summary>
		public void MoveRightBtnDelegate(GameObject ptr_, object obj_)
		{
			if (CDungeonIconData.GetInstance.MemDunCntList.Count - 1 > CMapDataManager.GetInstance.MemNowDunPage)
			{
				++CMapDataManager.GetInstance.MemNowDunPage;
			}
			else
			{
				CMapDataManager.GetInstance.MemNowDunPage = 0;
			}

			SetUIData();
			MemOpenOK = true;
		}
		
		/// <summary>
		/// Hides the front window, shows the small loading indicator and asks the server client for
		/// the world boss list.
		/// </summary>
		public void WorldBossBtnDelegate(GameObject ptr_, object obj_)
		{
			if ((int)CPlayerManager.GetInstance.MyPlayerData.MemTutorial < 10)
			{
				return;
			}
			
			(CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).FrontHide(false);
			CNGUIMngr.GetInstance.OpenSmallLoad();
			AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldBossList();
		}

		public void CloseDelegate(GameObject ptr_, object obj_)
		{
			Close();
		}

		public void SetMailCounter()
		{
			// Hidden first, so it is shown, with the count, only when there are new mails.
			MemMailNew.gameObject.SetActive(false);
			if (0 < CMessengerManager.GetInstance.MemMailNewCount)
			{
				MemMailNew.gameObject.SetActive(true);
				MemMailNewCnt.text = CMessengerManager.GetInstance.MemMailNewCount.ToString();
			}
		}

		public void SetAchievementActive()
		{
			MemAchNew.gameObject.SetActive(CAchievementManager.GetInstance.AchievementIconAlim());
		}

		public void SetInvenNewHide()
		{
			// Skips the update if Init has not yet cached the badge.
			if (null == MemInventoryNew)
			{
				return;
			}

			// The badge is shown when GetInventoryNewHide returns true and hidden when it returns
			// false.
			if (false == CGUIInventoryMngr.GetInstance.GetInventoryNewHide())
			{
				MemInventoryNew.gameObject.SetActive(false);
				return;
			}
			else if (true == CGUIInventoryMngr.GetInstance.GetInventoryNewHide())
			{
				MemInventoryNew.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Resets the event type to 0 and hides the event badge.
		/// </summary>
		public void SetHotEvent()
		{
			MemHotEventType = 0;
			MemHotEvent.SetActive(false);
		}

		public void HotTimeEventDelegate(GameObject ptr_, object obj_)
		{
			// Types 1 and 2 each open an OK-only popup with their own message text. Any other type
			// opens nothing.
			switch(MemHotEventType)
			{
			case 1:
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Event !!", COtherGameTextXml.GetInstance.GetGameTextData(628), COtherGameTextXml.GetInstance.GetGameTextData(1533));
				break;
			case 2:
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Event !!", COtherGameTextXml.GetInstance.GetGameTextData(629), COtherGameTextXml.GetInstance.GetGameTextData(1533));
				break;
			}
		}

		/// <summary>
		/// Recolors the title directly. The next SetUIData call recolors it again from the stored
		/// difficulty.
		/// </summary>
		public void ChangeDungeonLevelOfDifficulty(Color color_)
		{
			MemTitleName.color = color_;
		}
	}
}
