/*
 * Shows the quest reward popup inside the NPC talk UI, with two panels: Popup1 lists the rewards
 * and Popup2 reports a full mercenary inventory. Init finds the two reward slots and the buttons
 * of both panels. Open checks whether the cheat key window is showing and moves the whole window
 * tree to the matching layer. It then fills the slots from the reward rows whose code equals
 * MemData, and switches to Popup2 when the mercenary reward would not fit. Each button handler
 * closes this window and then drives the NPC talk window, the inventory or the cheat key window.
 */
using UnityEngine;


namespace ObleBex
{
	public class CUIQuestRwdPopup:INGUIWin
	{
		/// <summary>
		/// Widgets of one reward slot, found once in Init and reused on every Open.
		/// </summary>
		public class SlotGroup
		{
			public GameObject SlotObj;
			public UITexture ItemIcon;
			public UITexture CharIcon;
			public UILabel TxtCnt;
			public UIImagesIcon JobImg;

		}
		
		private GameObject MemRwdGroup;						//	퀘스트 보상 팝업 
		private GameObject MemInven;						//	퀘스트 보상 팝업 => 인벤토리꽉참
		private UIButton MemPopup1OkBtn;
		/// <summary>
		/// Init builds exactly two slots, so one quest code can show at most two reward rows here.
		/// </summary>
		private SlotGroup[] MemSlotGroup=new SlotGroup[2];
		
		public override bool BeforeLoading ()
		{
			return 	true;
		}
		
		//	init
		public override void Init ()
		{

			base.Init ();

			// Init must run before Open, because Open and the handlers read the slots, buttons and
			// layers cached here; every lookup uses a fixed path under NpcTalkPopup.
			MemRwdGroup = MemWin.transform.FindChild("NpcTalkPopup/Popup1/").gameObject;
			MemPopup1OkBtn = MemWin.transform.FindChild("NpcTalkPopup/Popup1/OK_Btn").GetComponent<UIButton>();
			MemPopup1OkBtn.transform.FindChild("Label").GetComponent<UILabel>().text =
				COtherGameTextXml.GetInstance.GetGameTextData(1533);
			// Assigning onClick replaces any earlier handler, so a repeated Init does not stack
			// clicks.
			UIEventListener.Get(MemPopup1OkBtn.gameObject).onClick = OKDelegate;
			MemWin.transform.FindChild("NpcTalkPopup/Popup1/TitleBG/Text").GetComponent<UILabel>().text =
				COtherGameTextXml.GetInstance.GetGameTextData(2112);

			MemSlotGroup[0] = new SlotGroup();
			MemSlotGroup[0].SlotObj=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot1").gameObject;
			MemSlotGroup[0].ItemIcon=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot1/Icon_Tex").GetComponent<UITexture>();
			MemSlotGroup[0].TxtCnt=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot1/Count").GetComponent<UILabel>();
			MemSlotGroup[0].CharIcon=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot1/Char_Icon_Tex").GetComponent<UITexture>();
			MemSlotGroup[0].JobImg=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot1/Job_Icon").GetComponent<UIImagesIcon>();

			MemSlotGroup[1] = new SlotGroup();
			MemSlotGroup[1].SlotObj=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot2").gameObject;
			MemSlotGroup[1].ItemIcon=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot2/Icon_Tex").GetComponent<UITexture>();
			MemSlotGroup[1].TxtCnt=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot2/Count").GetComponent<UILabel>();
			MemSlotGroup[1].CharIcon=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot2/Char_Icon_Tex").GetComponent<UITexture>();
			MemSlotGroup[1].JobImg=MemWin.transform.FindChild("NpcTalkPopup/Popup1/Slot2/Job_Icon").GetComponent<UIImagesIcon>();
			
			MemInven= MemWin.transform.FindChild("NpcTalkPopup/Popup2/").gameObject;
			UIButton pImtDetailstBtn = MemWin.transform.FindChild("NpcTalkPopup/Popup2/Cancle_Btn").GetComponent<UIButton>();
			pImtDetailstBtn.transform.FindChild("Label").GetComponent<UILabel>().text =
				COtherGameTextXml.GetInstance.GetGameTextData(1640);
			UIEventListener.Get(pImtDetailstBtn.gameObject).onClick = CloseDelegate;
			pImtDetailstBtn = MemWin.transform.FindChild("NpcTalkPopup/Popup2/OK_Btn").GetComponent<UIButton>();
			pImtDetailstBtn.transform.FindChild("Label").GetComponent<UILabel>().text =
				COtherGameTextXml.GetInstance.GetGameTextData(1654);
			UIEventListener.Get(pImtDetailstBtn.gameObject).onClick = InvenDelegate;
			MemWin.transform.FindChild("NpcTalkPopup/Popup2/popup_Text").GetComponent<UILabel>().text =
				COtherGameTextXml.GetInstance.GetGameTextData(2113);

			// The layer numbers are looked up once here and read by Open and FindChildALL_Layer.
			MemLayerTalk=LayerMask.NameToLayer("GUI_Talk");
			MemLayerGUI=LayerMask.NameToLayer("GUI");
			
		}
		
		int MemLayerTalk;
		int MemLayerGUI;
		bool MemCheatkeyOn;
		
		/// <summary>
		/// Sets MemCheatkeyOn only when the CCheatKeyWin entry exists, casts to CGUICheatkey with a
		/// window, and that window is active in the hierarchy; in every other case the flag is
		/// cleared.
		/// </summary>
		public void CheatKeyOnCheck() 
		{
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("CCheatKeyWin") &&  // dictionary에 key값이 존재하는지 확인
			   (CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).MemWin!=null && (CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).MemWin.activeInHierarchy)
			{
				MemCheatkeyOn=true;
				return;
			}
			MemCheatkeyOn=false;
		}
		/// <summary>
		/// Walks every descendant depth-first and puts each one on the GUI layer when the cheat key
		/// window is up, otherwise on GUI_Talk. No branch yields a non-null Transform, so the walk
		/// never stops early.
		/// </summary>
		public Transform FindChildALL_Layer(Transform tran)
		{
			int Layer=MemLayerTalk;
			if(MemCheatkeyOn)
			 	Layer=MemLayerGUI;
			for( int i=0;i<tran.childCount; ++i)
			{
				Transform child = tran.GetChild(i);
				child.gameObject.layer=Layer;
				Transform ver_return=FindChildALL_Layer(child);
				if(null!=ver_return)
					return ver_return; 
			}
			return null;
		}
		/// <summary>
		/// Returns the Popup1 OK button.
		/// </summary>
		public GameObject GetTutorialBtn()
		{
			return MemPopup1OkBtn.gameObject;
		}
		
		//	퀘스트 리워드 팝업 오픈
		public bool RewardPopup()
		{
			// Popup1 is shown and Popup2 hidden first, so an earlier full-inventory view does not
			// stay on screen.
			MemRwdGroup.SetActive(true);
			MemInven.SetActive(false);

			int pMercenaryCnt=0;
			int pSlotCnt=0;
			// Both slots are hidden first; only slots that receive a reward row are shown again.
			for (int i = 0; i < MemSlotGroup.Length; ++i)
				MemSlotGroup[i].SlotObj.SetActive(false);
			// Each reward row whose code equals MemData fills the next slot, in list order. For
			// gold, diamond and guild point rows RewardID is the amount; for item and mercenary
			// rows it is the id to look up.
			foreach (QuestRewardData pData in CQuestDataManager.GetInstance.MemRewardData)
			{
				if((int)MemData==pData.code)			//	보상
				{
					MemSlotGroup[pSlotCnt].SlotObj.SetActive(true);
					// The character texture is cleared on each filled slot, so a mercenary picture
					// from an earlier opening does not show under another reward type.
					MemSlotGroup[pSlotCnt].CharIcon.sellectTextureNum=0;
					switch(pData.RewardType)
					{
					case 1:		//	gold
						MemSlotGroup[pSlotCnt].JobImg.gameObject.SetActive(false);
						MemSlotGroup[pSlotCnt].ItemIcon.gameObject.SetActive(true);
						// Each currency type uses a fixed texture index, and the count label shows
						// RewardID as the amount.
						MemSlotGroup[pSlotCnt].ItemIcon.sellectTextureNum=311;
						MemSlotGroup[pSlotCnt].TxtCnt.text=pData.RewardID.ToString();
						break;
					case 2:		//"Diamond" 
						MemSlotGroup[pSlotCnt].JobImg.gameObject.SetActive(false);
						MemSlotGroup[pSlotCnt].ItemIcon.gameObject.SetActive(true);
						MemSlotGroup[pSlotCnt].ItemIcon.sellectTextureNum=310;
						MemSlotGroup[pSlotCnt].TxtCnt.text=pData.RewardID.ToString();
						break;
					case 3:		//	item
						// An item row looks up the item by RewardID; if the item is missing, the
						// slot stays shown with its icon and text as they were.
						CBaseItem pData2= COtherXMLParser.GetInstance.GetItemData(pData.RewardID);					
						if (pData2 != null) 
						{
							MemSlotGroup[pSlotCnt].ItemIcon.gameObject.SetActive(true);
							MemSlotGroup[pSlotCnt].ItemIcon.sellectTextureNum = pData2.MemUINumber;
							// The label is the item name followed by game text 240 formatted with
							// RewardNunber.
							MemSlotGroup[pSlotCnt].TxtCnt.text=pData2.MemItemName+
								string.Format(COtherGameTextXml.GetInstance.GetGameTextData(240), pData.RewardNunber);
							MemSlotGroup[pSlotCnt].CharIcon.sellectTextureNum=0;
						}	
						break;
					case 6:		//	Mercenary
						MemSlotGroup[pSlotCnt].JobImg.gameObject.SetActive(true);
						CMercenaryBase pMercenary = COtherXMLParser.GetInstance.GetMercenaryData(pData.RewardID);
						if (pMercenary != null)
						{
							MemSlotGroup[pSlotCnt].ItemIcon.gameObject.SetActive(false);
							// The icon index is the job code minus one, so job code 3 selects icon
							// 2.
							MemSlotGroup[pSlotCnt].JobImg.sellectIconNum=(int)pMercenary.MemJobCode-1;
							MemSlotGroup[pSlotCnt].CharIcon.sellectTextureNum=(int)pMercenary.MemTextureNumber;
							MemSlotGroup[pSlotCnt].TxtCnt.text=string.Empty;
							// Only mercenaries found in the data count toward the inventory check
							// below.
							pMercenaryCnt+=1;
						}
						break;
					case 8:		//"GuildPoint" 
						MemSlotGroup[pSlotCnt].JobImg.gameObject.SetActive(false);
						MemSlotGroup[pSlotCnt].ItemIcon.gameObject.SetActive(true);
						MemSlotGroup[pSlotCnt].ItemIcon.sellectTextureNum=338;
						MemSlotGroup[pSlotCnt].TxtCnt.text=pData.RewardID.ToString();
						break;						
					}				
					// The slot index advances for every matching row, including unknown reward
					// types and item or mercenary rows whose lookup failed.
					pSlotCnt+=1;
				}
			
			}
			// Returns false when owned mercenaries plus those in this reward exceed CardInventory.
			// For example, 50 owned plus 1 rewarded against a limit of 50 gives 51 > 50, so Open
			// shows the full-inventory panel.
			if(SoldierBaseData.GetInstance.MemMercenaryData.Count+pMercenaryCnt>Global.GetInstance.CardInventory)
				return false;
			else
				return true;

		}
		/// <summary>
		/// Switches from the reward panel to the full-inventory panel.
		/// </summary>
		public void InvenPopup()
		{
			MemRwdGroup.SetActive(false);
			MemInven.SetActive(true);
		}
		

		public override void Destroy ()
		{
			base.Destroy ();
		}
	
		//	퀘스트 보상 UI
		public override void Open()
		{
			// Order matters: the cheat key check sets MemCheatkeyOn, which both the root layer
			// choice and FindChildALL_Layer read.
			CheatKeyOnCheck();
			MemWin.layer=MemLayerTalk;
			if(MemCheatkeyOn)
				MemWin.layer=MemLayerGUI;

			FindChildALL_Layer(MemWin.transform);
			// The slots are filled even when the inventory check fails; only the visible panel
			// changes.
			if(!RewardPopup())
			{		
				InvenPopup();
			}
	
			base.Open();
			
			// Registers Close under the window name so the GUI manager can close this popup; Close
			// removes the same entry.
			CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name,new INGUICloseType.SubWindowInit(this.Close));

		}
		
		public override void Close ()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);
			
			base.Close ();

			// After closing, a pending level-up window opens, unless the NpcTalkWin2 entry exists
			// with a live window object.
			if (CPlayerManager.GetInstance.MyPlayerData.MemLevelUpTalkReady == true)
			{
				//	Npc 대화창이 하나라도 켜져 있으면 실행하지 않음 
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NpcTalkWin2") &&  // dictionary에 key값이 존재하는지 확인
				   (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin!=null  && 
				   (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin)
				{
					return;
				}
				CNGUIMngr.GetInstance.OpenGUI ("LevelUpTextWin");			//	레벨업을 했으면 레벨업 윈도우를 순차적으로 띄움
			}
		}
		
		public override void Update ()
		{}

		/// <summary>
		/// Full-inventory OK: closes the NPC talk window and this popup, then opens the inventory
		/// and item popups.
		/// </summary>
		void InvenDelegate (GameObject obj_,object data_)
		{
			CNGUIMngr.GetInstance.CloseGUI ("NpcTalkWin2");				//	네피 엔피씨 대화창에서 엔피씨 대화창 데이터를 날려 주어야 함
			Close();
			CNGUIMngr.GetInstance.OpenGUI ("InventoryWin");
            CNGUIMngr.GetInstance.OpenGUI ("Item_PopUps");
		}
		
		/// <summary>
		/// Full-inventory cancel: closes this popup and then the NPC talk window.
		/// </summary>
		void CloseDelegate (GameObject obj_,object data_)
		{
			Close();		
			CNGUIMngr.GetInstance.CloseGUI ("NpcTalkWin2");				//	네피 엔피씨 대화창에서 엔피씨 대화창 데이터를 날려 주어야 함
		}	
		
		/// <summary>
		/// Has three outcomes. A reward confirmed from an active cheat key window is reported back
		/// with 1, and the popup closes. When the count of own quests equals the count of base
		/// quests, this popup and the NPC talk window both close. Otherwise the NPC talk window
		/// receives this popup's MemData and shows the next quest, the effect sound plays and the
		/// popup closes.
		/// </summary>
		void OKDelegate (GameObject obj_,object data_)
		{
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("CCheatKeyWin") && 
				CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"].MemWin!=null && CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"].MemWin.activeInHierarchy)
			{		//	치트키 창에서 넘겨진 데이타 
				(CNGUIMngr.GetInstance.MemGUIList["CCheatKeyWin"] as CGUICheatkey).ServerDataGroup2(1);			//	1은 치트키창에서의보상
				Close();
				return;
			}				
				
			//	퀘스트를 다넷으면 퀘스트톡으로~
			if(CQuestDataManager.GetInstance.MemMyQuest.Count == CQuestDataManager.GetInstance.MemBaseData.Count)		
			{
				Close();
				(CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"]as CNGUI_NpcTalk).Close();			//	네피 엔피씨 대화창에서 엔피씨 대화창 데이터를 날려 주어야 함
				return; 		
			}
			
			//	다음퀘스트
			(CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"]as CNGUI_NpcTalk).MemData=(int)MemData;			//	대화창에 있던 엔피씨 코드를 보존하여 OpenRewardQuest로 넘김
			(CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"]as CNGUI_NpcTalk).OpenRewardQuest();			//	보상확인 완료된 경우 현재퀘스트 삭제하고 다음 퀘스트에 대한 퀘스트톡	
			
			
            GameObject SoundManager = GameObject.Find("SoundManager");
            // The sound plays only when a SoundManager object exists in the scene.
            if (SoundManager != null)
            {
                SoundManager.GetComponent<Soundmanager>().OneShotPlay("Ef_0002");
            }			
			Close();
		}
	}
}
