/*
 * Runs a four-tab chat window (all, whisper, guild, system) in which each tab owns a scroll list
 * whose rows are filled from CChatManager's per-tab data. Init finds child objects by name, wires
 * click and submit handlers and binds each list's row callback. Open then picks the tab: a
 * remembered whisper target wins, otherwise the manager's current chat decides. The tab handlers
 * restyle labels through SwitchTab and, only when the manager's current chat changes, set ChatTap
 * and call TapChange so just the matching list shows. TextfieldWisperDelegate sends submitted text
 * through FrmClient, and Destroy writes the whisper target back to CChatManager.MemLastID for the
 * next Open.
 */
using System;
using UnityEngine;
using ScrollList;
using AsyncSocketSampleApp;

namespace ObleBex
{
	public partial class CNGUIChatPanel_New : INGUIWin
	{
		#region MemberValue
		/// <summary>
		/// Scroll Object Array
		/// </summary>
		private Transform[] MemScrollObj = new Transform[4];

		/// <summary>
		/// Chat Current State
		/// </summary>
		public eCurrentChat MemChatSendState;

		/// <summary>
		/// Scroll View
		/// </summary>
		private UIScrollView2[] MemScrollView = new UIScrollView2[4];

		/// <summary>
		/// Scroll Content Grid
		/// </summary>
		private UIGrid[] MemScrollGrid = new UIGrid[4];

		/// <summary>
		/// InputField All
		/// </summary>
		public UIInput MemWisperId;
		
		/// <summary>
		/// InputField Wisper
		/// </summary>
		private UIInput MemWisperText;
		public UILabel MemWisperIdText;

		private UIToggle MemChatAll;
		private UIToggle MemChatWisper;
		private UIToggle MemChatGuild;
		private UIToggle MemChatSystem;
		private UISprite MemGuildBlock;
		/// <summary>
		/// Shows the current whisper target; its active state alone makes a submit treat the
		/// message as a whisper.
		/// </summary>
		private UILabel MemWisperSubID;
		private GameObject[] MemBackGround = new GameObject[4];
		private UILabel[] MemTapText = new UILabel[4];
		private UIButton MemNormalBtn;
		private UIButton MemWisperBtn;
		private UIButton MemGuildBtn;
		private UISprite MemDropboxBack;
		private TweenColor MemWhisperTween;
		private GameObject MemDropBoxGroup;
		private GameObject MemCloseBtn;

		/// <summary>
		/// Nickname that whispers are sent to; an empty string means no target.
		/// </summary>
		public string MemLastWisperId = string.Empty;
		public string MemDropBoxState = string.Empty;
		/// <summary>
		/// Pending whisper target: Open fills it from CChatManager.MemLastID when it is empty, and
		/// when non-empty it replaces MemLastWisperId on Open and on each whisper submit.
		/// </summary>
		public string temptextid = string.Empty;
		#endregion


		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			base.Init(); 
			#region Find GameObject

			// Every lookup is by child name, so a renamed child makes FindChild return null and
			// the following GetComponent throws.
			MemWisperId = MemWin.transform.FindChild("Chat_InputText_WisperId").GetComponent<UIInput>();
			UIEventListener.Get(MemWisperId.gameObject).onClick = SetWisperBtn;
			MemWisperIdText = MemWisperId.transform.FindChild("UI_Chat_WisperId_Text").GetComponent<UILabel>();
			// Keeps the label's x and y and only moves it to z -100.
			MemWisperIdText.transform.localPosition = new Vector3(MemWisperIdText.transform.localPosition.x, MemWisperIdText.transform.localPosition.y, -100);

			MemWisperSubID = MemWin.transform.FindChild("Chat_InputText_Id").GetComponent<UILabel>();
			// The target label stays hidden until Open restores a whisper target.
			SetWisperSubName(string.Empty, false);

			MemDropBoxGroup = MemWin.transform.FindChild("DropBox").gameObject;
			MemNormalBtn = MemDropBoxGroup.transform.FindChild("Nomal").GetComponent<UIButton>();
			MemNormalBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1801);
			UIEventListener.Get(MemNormalBtn.gameObject).onClick = SetDropBoxBtn;
			// The parameter values 0 to 3 become the switch index in SetDropBoxBtn; the Back
			// sprite's 3 matches no case, so clicking it only closes the dropdown and hides the
			// target label.
			UIEventListener.Get(MemNormalBtn.gameObject).parameter = 0;

			MemWisperBtn = MemDropBoxGroup.transform.FindChild("Wisper").GetComponent<UIButton>();
			MemWisperBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1821);
			UIEventListener.Get(MemWisperBtn.gameObject).onClick = SetDropBoxBtn;
			UIEventListener.Get(MemWisperBtn.gameObject).parameter = 1;

			MemGuildBtn = MemDropBoxGroup.transform.FindChild("Guild").GetComponent<UIButton>();
			MemGuildBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1788); ;
			UIEventListener.Get(MemGuildBtn.gameObject).onClick = SetDropBoxBtn;
			UIEventListener.Get(MemGuildBtn.gameObject).parameter = 2;

			MemDropboxBack = MemDropBoxGroup.transform.FindChild("Back").GetComponent<UISprite>();
			UIEventListener.Get(MemDropboxBack.gameObject).onClick = SetDropBoxBtn;
			UIEventListener.Get(MemDropboxBack.gameObject).parameter = 3;
			// The dropdown starts hidden and is opened by clicking MemWisperId.
			MemDropBoxGroup.SetActive(false);

			MemWisperText = MemWin.transform.FindChild("Chat_InputText_WisperText").GetComponent<UIInput>();
			EventDelegate.Add(MemWisperText.onSubmit, TextfieldWisperDelegate);

			MemChatAll = MemWin.transform.FindChild("Chat_Big_All_Tab").GetComponent<UIToggle>();
			UIEventListener.Get(MemChatAll.gameObject).onClick = AllTabDelegate;
			MemBackGround[0] = MemChatAll.transform.FindChild("Gradation").gameObject;
			MemTapText[0] = MemChatAll.transform.FindChild("name").GetComponent<UILabel>();
			MemTapText[0].text = COtherGameTextXml.GetInstance.GetGameTextData(1801);

			MemChatWisper = MemWin.transform.FindChild("Chat_Big_Wisper_Tab").GetComponent<UIToggle>();
			UIEventListener.Get(MemChatWisper.gameObject).onClick = WisperTabDelegate;
			MemWhisperTween = MemChatWisper.transform.FindChild("name").GetComponent<TweenColor>();
			MemBackGround[1] = MemChatWisper.transform.FindChild("Gradation").gameObject;
			MemTapText[1] = MemChatWisper.transform.FindChild("name").GetComponent<UILabel>();
			MemTapText[1].text = COtherGameTextXml.GetInstance.GetGameTextData(1821);

			MemChatGuild = MemWin.transform.FindChild("Chat_Big_Guild_Tab").GetComponent<UIToggle>();
			UIEventListener.Get(MemChatGuild.gameObject).onClick = GuildTabDelegate;
			MemBackGround[2] = MemChatGuild.transform.FindChild("Gradation").gameObject;
			MemTapText[2] = MemChatGuild.transform.FindChild("name").GetComponent<UILabel>();
			MemTapText[2].text = COtherGameTextXml.GetInstance.GetGameTextData(1788);

			// Clicking the block sprite shows the same popup as the guild tab.
			MemGuildBlock = MemChatGuild.transform.FindChild("block").GetComponent<UISprite>();
			UIEventListener.Get(MemGuildBlock.gameObject).onClick = GuildBlockBtn;

			MemChatSystem = MemWin.transform.FindChild("Chat_Big_System_Tab").GetComponent<UIToggle>();
			UIEventListener.Get(MemChatSystem.gameObject).onClick = SystemTabDelegate;
			MemBackGround[3] = MemChatSystem.transform.FindChild("Gradation").gameObject;
			MemTapText[3] = MemChatSystem.transform.FindChild("name").GetComponent<UILabel>();
			MemTapText[3].text = COtherGameTextXml.GetInstance.GetGameTextData(1664);

			MemCloseBtn = MemWin.transform.FindChild("CloseBtn").gameObject;
			UIEventListener.Get(MemCloseBtn).onClick = CloseDelegate;

			MemScrollObj[0] = MemWin.transform.FindChild("scrollAll");
			MemScrollObj[1] = MemWin.transform.FindChild("scrollSecret");
			MemScrollObj[2] = MemWin.transform.FindChild("scrollGuild");
			MemScrollObj[3] = MemWin.transform.FindChild("scrollSystem");

			for (int i = 0; i < MemScrollObj.Length; i++)
			{
				MemScrollView[i] = MemScrollObj[i].FindChild("Chat_Scroll").GetComponent<UIScrollView2>();
				MemScrollGrid[i] = MemScrollView[i].transform.FindChild("Chat_Grid").GetComponent<UIGrid>();
			}

			#endregion

			#region Scroll
			// Each list starts with the tab's current row count, and its callback fills a reused
			// row at index from three parallel manager lists (nickname, text, type), so those
			// lists must stay the same length; a click on the row's name goes to IdDelegate.
			MemScrollView[0].Init(CChatManager.GetInstance.GetChatData(eChatTap.All).GetAllChatData.Count, delegate(UIListItem item, int index)
			{
				CChatPrefab tmp = item.Target.GetComponent<CChatPrefab>();
				tmp.SetData(CChatManager.GetInstance.GetChatData(eChatTap.All).GetAllNickName[index], CChatManager.GetInstance.GetChatData(eChatTap.All).GetAllChatData[index], IdDelegate, CChatManager.GetInstance.GetChatData(eChatTap.All).GetAllChatType[index]);
			});
			MemScrollView[0].UpdatePosition();
			MemScrollGrid[0].Reposition();

			MemScrollView[1].Init(CChatManager.GetInstance.GetChatData(eChatTap.Wisper).GetAllChatData.Count, delegate(UIListItem item, int index)
			{
				CChatPrefab tmp = item.Target.GetComponent<CChatPrefab>();
				tmp.SetData(CChatManager.GetInstance.GetChatData(eChatTap.Wisper).GetAllNickName[index], CChatManager.GetInstance.GetChatData(eChatTap.Wisper).GetAllChatData[index], IdDelegate, CChatManager.GetInstance.GetChatData(eChatTap.Wisper).GetAllChatType[index]);
			});
			MemScrollView[1].UpdatePosition();
			MemScrollGrid[1].Reposition();

			MemScrollView[2].Init(CChatManager.GetInstance.GetChatData(eChatTap.Guild).GetAllChatData.Count, delegate(UIListItem item, int index)
			{
				CChatPrefab tmp = item.Target.GetComponent<CChatPrefab>();
				tmp.SetData(CChatManager.GetInstance.GetChatData(eChatTap.Guild).GetAllNickName[index], CChatManager.GetInstance.GetChatData(eChatTap.Guild).GetAllChatData[index], IdDelegate, CChatManager.GetInstance.GetChatData(eChatTap.Guild).GetAllChatType[index]);
			});
			MemScrollView[2].UpdatePosition();
			MemScrollGrid[2].Reposition();

			MemScrollView[3].Init(CChatManager.GetInstance.GetChatData(eChatTap.System).GetAllChatData.Count, delegate(UIListItem item, int index)
			{
				CChatPrefab tmp = item.Target.GetComponent<CChatPrefab>();
				tmp.SetData(CChatManager.GetInstance.GetChatData(eChatTap.System).GetAllNickName[index], CChatManager.GetInstance.GetChatData(eChatTap.System).GetAllChatData[index], IdDelegate, CChatManager.GetInstance.GetChatData(eChatTap.System).GetAllChatType[index]);
			});
			MemScrollView[3].UpdatePosition();
			MemScrollGrid[3].Reposition();

			#endregion

			// Shows the same mode text as dropdown choice 0.
			MemWisperId.value = COtherGameTextXml.GetInstance.GetGameTextData(1726);
            MemChatAll.value = true;

			// Only restyles the labels; Open chooses the tab that actually becomes active.
			SwitchTab(0);
		}

        public override void Open()
        {
            base.Open();

			// The one-line chat window and the top-left window may not be open, so each is
			// null-checked before use.
			CUI_Chatting_OneLine oneLine = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Chatting_OneLine>("Chat_OneLineWin");
			
			if(oneLine != null)
			{
				oneLine.DeleteChatOneLine_Cut();
			}

			CGUIMainLeft left = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainLeft>("MainTopLeftWin");
			
			if(left != null)
			{
				left.MemChattingKira.SetActive(false);
			}

			MemWisperId.gameObject.SetActive(true);

            // Shows the list for the manager's current ChatTap, because the tab handlers below
            // call TapChange only when the current chat changes.
            TapChange();
            
			MemLastWisperId = string.Empty;

			// Target priority is temptextid, then the manager's MemLastID. Example: temptextid
			// empty and MemLastID "Abc" gives temptextid "Abc", MemLastWisperId "Abc", and the
			// window opens on the whisper tab with "Abc" shown.
			if(string.IsNullOrEmpty(CChatManager.GetInstance.MemLastID) == false && string.IsNullOrEmpty(temptextid) == true)
			{
				temptextid = CChatManager.GetInstance.MemLastID;
			}

			if(string.IsNullOrEmpty(temptextid) == false)
			{
				MemLastWisperId = temptextid;
			}

            CChatManager.GetInstance.RenderChatting(1);

			if (MemLastWisperId != string.Empty)
			{
				MemChatSendState = eCurrentChat.Wisper;
				WisperTabDelegate(null, null);
				SetWisperSubName(MemLastWisperId, true);
			}
			else
			{
				// With no target, a System current chat reopens the system tab and every other
				// state, guild included, falls back to the all tab.
				eCurrentChat chatState = CChatManager.GetInstance.GetCurrentChat();

				if (chatState == eCurrentChat.System)
				{
					MemChatSendState = eCurrentChat.System;
					SystemTabDelegate(null, null);
				}
				else
				{
					MemChatSendState = eCurrentChat.All;
					AllTabDelegate(null, null);
				}
			}

			// Pairs with RemoveSoloCloseDelegate in Close, both keyed by the window name.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
        }

        public override void Close()
        {
            base.Close();

			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
        }

        public override void Update()
        {

        }

		public override void Destroy()
		{
			// The target is kept only in whisper mode with a non-empty target; any other mode
			// clears it so the next Open does not jump to whisper. Whisper mode with an empty
			// target leaves MemLastID unchanged.
			if(MemChatSendState == eCurrentChat.Wisper)
			{
				if(MemLastWisperId != string.Empty)
				{
					CChatManager.GetInstance.MemLastID = MemLastWisperId;
				}
			}
			else
			{
				CChatManager.GetInstance.MemLastID = string.Empty;
			}

			base.Destroy();
		}

		public GameObject GetTutorialBtn()
		{
			return null;
		}

		private void SetWisperBtn(GameObject obj, object data_)
		{
			// Clicking the trigger input opens the dropdown.
			SetDropBoxAcitve(true);
		}

		private void SetDropBoxAcitve(bool active_)
		{
			MemDropBoxGroup.SetActive(active_);
		}

		private void SetWisperName(string name_)
		{
			MemLastWisperId = name_;
		}

		/// <summary>
		/// Visual only: the selected tab's label turns light, size 32 at y -3 with its gradation
		/// shown, and the rest turn dark, size 26 at y -12 with it hidden. An indx outside 0 to 3
		/// leaves every tab unselected; toggles and lists are left to the callers.
		/// </summary>
		private void SwitchTab(int indx)
		{
			for (int i = 0; i < 4; ++i)
			{
				if (i == indx)
				{
					MemTapText[i].color = new Color32(0xFF, 0xE2, 0xA5, 0xFF);
					MemTapText[i].fontSize = 32;
					MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, -3, MemTapText[i].transform.localPosition.z);
					MemBackGround[i].SetActive(true);
				}
				else
				{
					MemTapText[i].color = new Color32(0x6F, 0x5A, 0x48, 0xFF);
					MemTapText[i].fontSize = 26;
					MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, -12, MemTapText[i].transform.localPosition.z);
					MemBackGround[i].SetActive(false);
				}
			}
		}

		#region Tab_Delegate
		private void AllTabDelegate(GameObject obj_, object data_)
		{
			SwitchTab(0);

			MemChatAll.value = true;
			MemChatWisper.value = false;
			MemChatGuild.value = false;
			MemChatSystem.value = false;

			// Also clears the manager's remembered target, which is what keeps a later Open from
			// returning to whisper.
			CChatManager.GetInstance.MemLastID = string.Empty;

			// Repeating a click on the active tab only restyles, with no re-render or list swap.
			if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.All)
			{
				CChatManager.GetInstance.SetCurrentChat(eCurrentChat.All);
				CChatManager.GetInstance.RenderChatting(1);

				#region PreFab Active
				MemWisperId.gameObject.SetActive(true);
				MemWisperText.gameObject.SetActive(true);
				CChatManager.GetInstance.ChatTap = eChatTap.All;
				TapChange();
				#endregion
			}
		}

		private void GuildBlockBtn(GameObject obj_, object data_)
		{
			// A popup with a single OK button, built from game text entries.
			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1118), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
		}

		/// <summary>
		/// Restyles tab 2 and shows the popup, but leaves toggles, the manager's current chat and
		/// the visible list as they were.
		/// </summary>
		private void GuildTabDelegate(GameObject obj_, object data_)
		{
			SwitchTab(2);

			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1118), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
		}

		private void SystemTabDelegate(GameObject obj_, object data_)
		{
			SwitchTab(3);

			MemChatAll.value = false;
			MemChatWisper.value = false;
			MemChatGuild.value = false;
			MemChatSystem.value = true;

			CChatManager.GetInstance.MemLastID = string.Empty;

			if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.System)
			{
				CChatManager.GetInstance.SetCurrentChat(eCurrentChat.System);
				CChatManager.GetInstance.RenderChatting(1);

				#region PreFab Active
				MemWisperId.gameObject.SetActive(true);
				MemWisperText.gameObject.SetActive(true);
				CChatManager.GetInstance.ChatTap = eChatTap.System;
				TapChange();
				#endregion
			}
		}

		private void IdDelegate(GameObject obj_, object data_)
		{
			// Example: the label "x[Abc] hi" splits on '[' into "x" and "Abc] hi", then on ']' to
			// give "Abc"; text without '[' is used whole.
			string name = obj_.GetComponent<UILabel>().text;
			
			string[] pstr = name.Split(new char[]{'['});

			if (pstr.Length > 1)
			{
				pstr = pstr[1].Split(new char[]{']'}); 
				
				name = pstr[0];
			}

			// System senders (the localised system text, or "system" or "gm" in any case) and the
			// player's own nickname, compared case-sensitively, are ignored; any other name goes
			// to the server's UserLevelCheck.
			if (name.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1664))
			    || name.ToLower().Equals("system")
			    || name.ToLower().Equals("gm"))
			{
				return;
			}

			
			if(name == CPlayerManager.GetInstance.MyPlayerData.MemNickName)
			{
				return;
			}

			AsyncSocketSampleApp.FrmClient.GetInstance.UserLevelCheck(name);
		}

		/// <summary>
		/// Shows only the scroll object whose index equals (int)ChatTap and refreshes its row
		/// count, drag amount and scrollbars; the other three are deactivated without a refresh.
		/// </summary>
		private void TapChange()
		{
			eChatTap tap = CChatManager.GetInstance.ChatTap;

			for (int i = 0; i < MemScrollObj.Length; ++i)
			{
				if ((int)tap == i)
				{
					MemScrollObj[i].gameObject.SetActive(true);
					MemScrollView[i].ReSelectDataSavePos(CChatManager.GetInstance.GetChatData((eChatTap)i).GetAllChatData.Count);
					MemScrollView[i].SetDragAmount(0, 1, false);
					MemScrollView[i].UpdateScrollbars(false);
				}
				else
				{
					MemScrollObj[i].gameObject.SetActive(false);
				}
			}
		}

		#endregion

		private void CloseDelegate(GameObject obj_, object data_)
		{
			// Closes by the fixed name "ChattingWin" through the manager, which ends in Close
			// through the registered delegate.
			CNGUIMngr.GetInstance.CloseGUI("ChattingWin");
		}
		
		public GameObject GetTutorialChattingCloseBtn()
		{
			return MemCloseBtn;
		}

		public void SetDropBoxBtn(GameObject obj, object data_)
		{
		// Runs for every choice, so picking any option hides a previously shown whisper target.
		SetWisperSubName(string.Empty, false);
		// data_ is the boxed int set in Init; any other type would throw here.
		int index = (int)data_;
		SetDropBoxAcitve(false);
		switch(index)

		{
		case 0:
		            MemDropBoxState = COtherGameTextXml.GetInstance.GetGameTextData(1726);
			MemWisperId.value = MemDropBoxState;
			MemChatSendState = eCurrentChat.All;
			AllTabDelegate (null, null);
			break;
		case 1:
		            MemDropBoxState = COtherGameTextXml.GetInstance.GetGameTextData(1693);
			MemWisperId.value  = MemDropBoxState;
			MemChatSendState = eCurrentChat.Wisper;
			WisperTabDelegate (null, null);
			// Choosing whisper also notifies the server through OnSendConnectingFriend.
			AsyncSocketSampleApp.FrmClient.GetInstance.OnSendConnectingFriend(FrmClient.eUIConnectionFrinedState.UI_CHAT_WISPER);
			break;
		case 2:
		{
			// Guild only shows the popup; MemChatSendState and the tab stay unchanged.
			MemDropBoxState =COtherGameTextXml.GetInstance.GetGameTextData(1757);
			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1118), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
		}
			break; 
		}
		}
		public void WisperTabDelegate(GameObject obj_, object data_)
		{
			// Stops the whisper label's color tween and resets it to its start before the tab is
			// selected.
			BrightOnOff(false);

			SwitchTab(1);
			
			MemChatAll.value = false;
			MemChatWisper.value = true;
			MemChatGuild.value = false;
			MemChatSystem.value = false;

			// Unlike the all and system handlers, this one keeps CChatManager.MemLastID.
			if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
			{
				CChatManager.GetInstance.SetCurrentChat(eCurrentChat.Wisper);
				CChatManager.GetInstance.RenderChatting(1);
				
				#region PreFab Active
				MemWisperId.gameObject.SetActive(true);
				MemWisperText.gameObject.SetActive(true);
				CChatManager.GetInstance.ChatTap = eChatTap.Wisper;
				TapChange();
				#endregion
			}
		}

		public void SetWisperSubName(string name_, bool active_)
		{
		    MemWisperSubID.text = name_;
		    MemWisperSubID.gameObject.SetActive(active_);
		}
		public void TextfieldWisperDelegate()
		{
			CHAT_TYPE type = CHAT_TYPE.eChat_Type_None;
			// Captured before the target-label check below, so that check affects target
			// validation but not which switch case sends. Example: state All with the target label
			// visible validates a target yet sends a normal chat.
			eCurrentChat checkType = MemChatSendState;

			string str = MemWisperText.label.text;

			if(temptextid == null)
				return;
			
			if(MemWisperSubID.gameObject.activeSelf)
			{
				MemChatSendState = eCurrentChat.Wisper;
            }
			
			if(MemChatSendState == eCurrentChat.Wisper)
			{
				// Whisper with no pending and no remembered target shows a popup, clears the input
				// and stops.
				if(string.IsNullOrEmpty(temptextid))
				{
					if(MemLastWisperId == string.Empty)
					{
						CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1191), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null);
						MemWisperText.value = string.Empty;
						return;
					}
				}
				else
				{
					if(MemLastWisperId.Equals(temptextid) == false)
					{
						MemLastWisperId = temptextid;
					}
				}
			}

			// Empty input returns without clearing the field.
			if(string.IsNullOrEmpty(str))
			{
				return;
			}
		
			// Every '|' is removed, so "a|b" sends "ab"; text made only of '|' is not sent and
			// stays in the field.
			str = str.Replace("|", string.Empty);
			
			if(str == string.Empty)
				return;

            // System state matches no case: nothing is sent, but the input is still cleared below.
            switch (checkType)
            {
            case eCurrentChat.All:
                type = CHAT_TYPE.eChat_Type_Normal;
                AsyncSocketSampleApp.FrmClient.GetInstance.OnChattingMessage((byte)type, str);
                break;

            case eCurrentChat.Wisper:
            case eCurrentChat.MyWisper:
                type = CHAT_TYPE.eChat_Type_Whisper;
                AsyncSocketSampleApp.FrmClient.GetInstance.OnChattingMessage_Wisper(MemLastWisperId, str);
                // Re-stores the same target that was just used.
                SetWisperName(MemLastWisperId);
                break;

            case eCurrentChat.Guild:
                type = CHAT_TYPE.eChat_Type_Guild;
                AsyncSocketSampleApp.FrmClient.GetInstance.OnChattingMessage((byte)type, str);
                break;
			}

			MemWisperText.value = string.Empty;
		}

		public void BrightOnOff(bool vaule_)
		{
			// Passing true restarts the tween without resetting it; false also snaps it back to
			// its start.
			MemWhisperTween.enabled = vaule_;
			
			if (vaule_ == false)
			{
				MemWhisperTween.ResetToBeginning();
			}
		}
	
		/// <summary>
		/// Refreshes all four lists, visible or not, with the same steps as TapChange; call it
		/// after the manager's chat data grows.
		/// </summary>
		public void DataUpdate()
		{
			MemScrollView[0].ReSelectDataSavePos(CChatManager.GetInstance.GetChatData(eChatTap.All).GetAllChatData.Count);
			MemScrollView[0].SetDragAmount(0, 1, false);
			MemScrollView[0].UpdateScrollbars();

			MemScrollView[1].ReSelectDataSavePos(CChatManager.GetInstance.GetChatData(eChatTap.Wisper).GetAllChatData.Count);
			MemScrollView[1].SetDragAmount(0, 1, false);
			MemScrollView[1].UpdateScrollbars();

			MemScrollView[2].ReSelectDataSavePos(CChatManager.GetInstance.GetChatData(eChatTap.Guild).GetAllChatData.Count);
			MemScrollView[2].SetDragAmount(0, 1, false);
			MemScrollView[2].UpdateScrollbars();

			MemScrollView[3].ReSelectDataSavePos(CChatManager.GetInstance.GetChatData(eChatTap.System).GetAllChatData.Count);
			MemScrollView[3].SetDragAmount(0, 1, false);
			MemScrollView[3].UpdateScrollbars();
		}
	}
}
