/*
 * Runs the character-creation screen as one frame of the frame system. Initialize sets up four
 * preview placeholders. Update then loads one preview character per step until four are done,
 * fades the screen in and handles Escape. NetRecivePacket reacts to server replies: the character
 * list, nickname and recommender checks, creation, attendance, login and world entry. A successful
 * world entry copies the chosen character into the player data and switches to the loading frame.
 * Release clears the loaded characters and every registered object and NPC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	public class CFrameCharMake : CFrameBase
	{
		public static int slotnum;
		private UIButton MemBackBtn = null;
		private Dictionary<ulong, CZoneObject> LoadCharInfo = null;
		private bool MemPopupCheck;
		private bool LoadCheck;

		// 南绊绰 泪ABC 某腐磐 AI甫 菊俊 立档
		private int MemCharIndex;

		public CFrameCharMake()
		{
            MemName = "Frame_CharMake";
		}
		public override bool PrevLoading()
		{
			base.PrevLoading();

            // 橇府饭歹 困摹皋赣府等 QualitySettings绊 RenderSettings仿篮 夸窍酒公芭 官诧 汲沥阑 醚 敌备器狄
            // 虐扼捞飘
            RenderSettings.ambientLight = new Color(0.329f, 0.329f, 0.329f);
			return true;
		}
		public override void Initialize()
		{
			// The character-make GUI is initialised before the base frame's own Initialize runs.
			CNGUIMngr.GetInstance.InitChrMakeGUI();

			base.Initialize();

			LoadCharInfo = new Dictionary<ulong, CZoneObject>();

			// For Preview Character
			for (uint i = 0; i < 4; i++)
			{
				CZoneObject ZoneObject = new CZoneObject();
				ZoneObject.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
				ZoneObject.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;
                // Keys run 1 to 4 because the loop index starts at 0, which matches the slot
                // numbers Update passes to UserCharacterLoad.
                LoadCharInfo.Add(i + 1, ZoneObject);
			}

			// Keeps Update in its loading branch until the previews are done.
			LoadCheck = false;
		}

		// 某腐磐 肺靛 殿废 场唱搁
		private void MakeCharacterLoad()
		{
			CFadeInOutManager.GetInstance.FadeIn();
			// Queues FadeStart, which keeps returning the fade manager's Update result while the
			// fade-in runs.
			MemFucActionList.AddNewFunList(FadeStart);				
		}

		// 某腐磐 府胶飘俊 乐绰 何盒 眉农窍扁
		private bool CheckCharacterAllLoad()
		{
			bool LoadCheck = true;

			foreach (KeyValuePair<ulong, CZoneObject> LoadCharacter in LoadCharInfo)
			{
				CZoneObject ZoneObject = LoadCharacter.Value;
				// A single placeholder not yet in the End state makes the whole check false. The
				// loop still visits every entry.
				if (ZoneObject.MemCreateObjectState != CZoneObject.eCreatObjectState.End)
				{
					LoadCheck = false;
				}
			}
			return LoadCheck;
		}

		private void NetPopup()
		{
			// Guards against reopening the disconnect popup every frame while the connection stays
			// down.
			if(MemPopupCheck)
			{
				return;
			}

			CDebug.GetInstance.JW("唱飘况农 立加 绊规");			
			// QuitPopup is passed as the callback for the popup's only button.
			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null, QuitPopup, null);
			MemPopupCheck = true;
		}

		public override void Update()
		{
			base.Update();

			// 立加 馆澜
			if(AsyncSocketSampleApp.FrmClient.GetInstance.IsConnectGameServer() == false)
			{
				NetPopup();
				return;
			}

			// 某腐磐 积己芒 肺靛
			if (LoadCheck)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					// Escape closes the innermost layer first. A popup over the name window goes
					// first, then the name window, then any popup, and the make window last.
					if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("PopupWin") && CNGUIMngr.GetInstance.CheckActiveInHierarchy("GUI_InputNamePopupWin"))
					{
						CPopupManager.GetInstance.PopupClose();
					}
					else if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("GUI_InputNamePopupWin"))
					{
						string name = (CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).GetInputName();
						// The typed name is compared with game text entries to decide whether to
						// close the name window or cancel it.
						if (name.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1400)))
						{
							CNGUIMngr.GetInstance.CloseGUI("GUI_InputNamePopupWin");
						}
						else if (name.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1400)) || name.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1401)))
						{
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).NameCancel(null, null);
						}
					}
					else if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("PopupWin"))
					{
						CPopupManager.GetInstance.PopupClose();
					}
					else if (CNGUIMngr.GetInstance.CheckActiveInHierarchy("GUI_CharMakeWin"))
					{
						// If CheckCharInfo passes, Escape opens the character viewer. Otherwise a
						// three-button popup is shown with OkDelegate and CancelDelegate as its
						// callbacks.
						if ((CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).CheckCharInfo())
						{
							(CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).OpenCharViewer();
						}
						else
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL_3Btn, COtherGameTextXml.GetInstance.GetGameTextData(314), COtherGameTextXml.GetInstance.GetGameTextData(315), COtherGameTextXml.GetInstance.GetGameTextData(1630), COtherGameTextXml.GetInstance.GetGameTextData(1640), ePopUpWhere.NONE, null, OkDelegate, CancelDelegate);
						}
					}
				}

                // Once loading is finished, Update does only Escape handling.
                return;
			}

            // Asks for slot MemCharIndex + 1 each frame and advances only when the load reports
            // exactly 1f. Example: with MemCharIndex 2, slot 3 is polled until it returns 1f, then
            // the index becomes 3.
            if (CLoadCharacterManager.GetInstace.UserCharacterLoad(MemCharIndex + 1, string.Empty, string.Empty, eWorldType.LIST) == 1f)
            {
                MemCharIndex++;
                // After the fourth slot finishes, the make window is set up and the fade-in
                // starts.
                if (MemCharIndex == 4)
                {
                    (CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).SettingMake();
                    LoadCheck = true;

                    // 某腐磐 积己窜拌 肺爹 场
                    MakeCharacterLoad();
                }
            }
            // Also ends loading, the same way, once every placeholder in LoadCharInfo has reached
            // End.
            if (CheckCharacterAllLoad())
            {
                LoadCheck = true;
                (CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).SettingMake();

                CFadeInOutManager.GetInstance.FadeIn();
                MemFucActionList.AddNewFunList(FadeStart);
            }
		}

		private bool clearMakeWin()
		{
			// 积己芒 府悼窍扁
			CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"].Close();
			CNGUIMngr.GetInstance.CloseGUI("GUI_CharMakeWin");
			return true;
		}

		private bool GoFrameLoad()
		{
			// 肺爹备碍 窍幅扁
			CFrameManager.GetInstance.ChangeFrame(new CFrameLoad());
			return true;
		}

		private bool FadeStart()
		{
			// Returns the fade manager's Update result, so the action list can poll fade progress.
			return CFadeInOutManager.GetInstance.Update();
		}


		public override bool Release()
		{
			base.Release();

			CLoadCharacterManager.GetInstace.Release();
            // Character manager data is released before all objects and NPCs are removed. This
            // also drops the CMyCharacter objects registered from the character list.
            CLoadCharacterManager.GetInstace.MercenaryAssetClear();

            AllObjectManager.GetInstance.AllRemoveObject();
			AllObjectManager.GetInstance.AllRemoveNPC();

			return true;
		}

		public override bool NetRecivePacket(ServerModule.CNewMassage message_)
		{
			ServerModule.CNewMassage kMsg = new ServerModule.CNewMassage(message_);

			switch (message_.MemPacket)
			{
				// 某腐磐 啊廉坷逛!
				case PACKET.X2G_CH_LOAD_CHAR_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_CH_LOAD_CHAR_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_CH_LOAD_CHAR_ACK>(); ;
						ulong Char_pk = 0;
                        // Clears the slots before refilling them, so slot i matches the i-th entry
                        // of this reply.
                        CPlayerManager.GetInstance.ClearCharSlot();
						for (int i = 0; i < kRevMsg.chardata.Count; i++)
						{
							_stCharData data = kRevMsg.chardata[i];
							// The x coordinate is negated before the data is stored in the
							// character.
							data.currentpos_.x_ = -data.currentpos_.x_;

							CZoneObject kZoneObject = new CZoneObject();
							kZoneObject.MemObjectData = new CMyCharacter();
							((CMyCharacter)kZoneObject.MemObjectData).SetData(data);
							// Registers the character with AllObjectManager. A later world-enter
							// reply finds it there by id.
							AllObjectManager.GetInstance.UpdateObject(kZoneObject);
							Char_pk = data.charpk;

                            // CharSize counts up once per entry. MemCharSlot[i] receives that
                            // entry's character code.
                            CPlayerManager.GetInstance.CharSize++;
                            CPlayerManager.GetInstance.MemCharSlot[i] = data.charcode_;
						}

                        CPlayerManager.GetInstance.MyPlayerData.MemNowTime = kRevMsg.crrntwldtime;
                        // Stores the gap between local time and server time in ticks. Example:
                        // local 1000 and server 400 give a TimeSpan of 600 ticks.
                        CPlayerManager.GetInstance.MyPlayerData.MemCompTick = new TimeSpan(DateTime.Now.Ticks - kRevMsg.crrntwldtime);
                        Main.SetServerTime(kRevMsg.crrntwldtime);
                        // Once the characters are stored, world entry is requested.
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(0);
					}
					return true;

				// 某腐磐 积己 累诀
				case PACKET.X2G_CH_CREATE_CHAR_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_CH_CREATE_CHAR_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_CH_CREATE_CHAR_ACK>();
						if (kRevMsg.result != RESULT_T.SUCCESS)
						{
							// A failed creation is only logged with its error text. No UI changes
							// here.
							Debug.Log(COtherXMLParser.GetInstance.GetErrCodeExplain(kRevMsg.result));
						}
						return true;
					}

				// 某腐磐 僧霸辫 吝汗 八荤
				case PACKET.X2G_CH_CHECK_NICK_DUPLICATE_ACK:
                    {
						ServerNet.Protocol.Tcp.X2G_CH_CHECK_NICK_DUPLICATE_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_CH_CHECK_NICK_DUPLICATE_ACK>();
						// A taboo word and any other failure show different texts. Both clear the
						// typed nick and reset the double-click flag so the name can be sent
						// again.
						if (kRevMsg.result == RESULT_T.ERR_CREATE_CHAR_NICKNAME_TABOOWORD)
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(402), COtherGameTextXml.GetInstance.GetGameTextData(1630));
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemMyNick = string.Empty;
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemDoubleClickCheck = false;
						}
						else if (kRevMsg.result != RESULT_T.SUCCESS)
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(403), COtherGameTextXml.GetInstance.GetGameTextData(1630));

							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemMyNick = string.Empty;
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemDoubleClickCheck = false;
						}
						else
						{
							// On success the name popup opens in its recommender-input state.
							CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"].Open();

							// 噶靛牢俺 惑怕
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).RecommendState();
						}

						// The small loading indicator closes whatever the result.
						CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					return true;

				// 盲怖跑 八荤 樊锭 瞒爵
				case PACKET.X2G_CH_ATTENDANCE_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_CH_ATTENDANCE_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_CH_ATTENDANCE_ACK>();
						if (kRevMsg.result != RESULT_T.SUCCESS)
						{
                            // On failure the attendance count is reset to 0. On success the count,
                            // reward and type are copied from the reply.
                            CPlayerManager.GetInstance.MyPlayerData.MemAttendance = 0;
						}
						else
						{
							CPlayerManager.GetInstance.MyPlayerData.MemAttendance = kRevMsg.count;
							CPlayerManager.GetInstance.MyPlayerData.MemPackgaeOpen = kRevMsg.reward;
							// The same reward value fills both the package-open flag and the
							// attendance flag.
							CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance = kRevMsg.reward;
							CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType = (ATTENDANCE_CHECK_TYPE)kRevMsg.type;
						}
					}
					return true;

				// 噶靛牢俺 八荤
				case PACKET.X2G_CHECK_RECOMMENDER_NICK_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_CHECK_RECOMMENDER_NICK_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_CHECK_RECOMMENDER_NICK_ACK>();

						// A reply arriving after its timeout only shows the overtime popup. It is
						// otherwise ignored.
						if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CHECK_RECOMMENDER_NICK_ACK"))
						{
							AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
							return true;
						}

						// A rejected recommender clears the stored nick and the recommend-check
						// flag, so another name can be tried.
						if (kRevMsg.result != RESULT_T.SUCCESS)
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1093), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null);

							(CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).MemRecommendNick = string.Empty;
							(CNGUIMngr.GetInstance.MemGUIList["GUI_InputNamePopupWin"] as CNGUIInputName).MemRecoomendCheck = false;

							CNGUIMngr.GetInstance.CloseSmallLoad();
							return true;
						}

						(CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).CharacterCreate((CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake).MemRecommendNick);

                        CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					return true;

				// 肺弊牢 矫档
				case PACKET.X2G_AC_LOGIN_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_AC_LOGIN_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_AC_LOGIN_ACK>();
						if (kRevMsg.result != RESULT_T.SUCCESS)
						{
							// A blocked user gets a popup that calls OkDelegate. Other errors go
							// to a chat notice. A successful login does nothing here.
							if (kRevMsg.result == RESULT_T.ERR_BLOCK_USER)
							{
								CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(100), COtherGameTextXml.GetInstance.GetGameTextData(101), COtherGameTextXml.GetInstance.GetGameTextData(1533), null, ePopUpWhere.NONE, null, OkDelegate);
							}
							else
							{
								CChatManager.GetInstance.AddNotice(string.Empty + COtherXMLParser.GetInstance.GetErrCodeExplain(kRevMsg.result));
							}
							return true;
						}
					}
					return true;

				// 噶靛牢 牢刮 八荤
				case PACKET.X2G_WD_WORLD_ENTER_ACK:
					{
						ServerNet.Protocol.Tcp.X2G_WD_WORLD_ENTER_ACK kRevMsg = message_.GetData<ServerNet.Protocol.Tcp.X2G_WD_WORLD_ENTER_ACK>();
						if (kRevMsg.result != RESULT_T.SUCCESS)
						{
                            // A failed world entry only hides the loading indicator and stays on
                            // this frame.
                            CNGUIMngr.GetInstance.CloseSmallLoad();
							return true;
						}

						for (int i = 0; i < kRevMsg.enterdata.Count; i++)
						{
							_stEnterObjectData data = kRevMsg.enterdata[i];
							// Entries whose id is not registered, or is not a CMyCharacter, are
							// skipped.
							CZoneObject kObject = AllObjectManager.GetInstance.Find(data.id_);
							if (null == kObject)
							{
								continue;
							}
							CMyCharacter kChar = kObject.MemObjectData as CMyCharacter;
							if (null == kChar)
							{
								continue;
							}

							// 蜡历 概嘿涝扁
							CPlayerManager.GetInstance.MyPlayerData.SetData(kChar);
							CPlayerManager.GetInstance.MyPlayerData.SetData(kChar.equipData);
							CPlayerManager.GetInstance.MemStartPosition = CConvertVector.VectorToServer(data.currentpos_.x_, data.currentpos_.y_, data.currentpos_.z_);
							// The z axis of the forward vector is negated on the way from server
							// to client.
							CPlayerManager.GetInstance.MemStartForward = new Vector3(data.forward_.x_, data.forward_.y_, -data.forward_.z_);
						}

						// 荤款靛 皑家 矫难林扁
						GameObject.Find("SoundManager").GetComponent<Soundmanager>().VolumeDown(2.0f);

						// When MemTutorial is 0, the frame fades out first. clearMakeWin and
						// GoFrameLoad are queued after FadeStart in that order. Any other value
						// switches to the loading frame at once.
						if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == 0)
						{
							CFadeInOutManager.GetInstance.FadeOut();
							MemFucActionList.AddNewFunList(FadeStart);

							// 惑炔芒 皑飞
							MemFucActionList.AddNewFunList(clearMakeWin);

							// 肺爹肺
							MemFucActionList.AddNewFunList(GoFrameLoad);
						}
						else
						{
							// 肺爹肺
							CFrameManager.GetInstance.ChangeFrame(new CFrameLoad());
						}
                        
                        Global.GetInstance.Inventory = CPlayerManager.GetInstance.MyPlayerData.MemInventory;
                        Global.GetInstance.CardInventory = CPlayerManager.GetInstance.MyPlayerData.MemCardInventory;

                        // Clears the socket's break-message flag once world entry is handled.
                        AsyncSocketSampleApp.FrmClient.GetInstance.MemBreakMessage = false;
                        CNGUIMngr.GetInstance.CloseSmallLoad();
					}
					// This case breaks instead of returning, so the base handler still receives
					// the message. Packets with no case here go to the base handler as well.
					break;
			}

			return base.NetRecivePacket(message_);
		}
	}
}
