/*
 * Drives an achievement window with three tabs: daily, in-progress and completed. Init finds its
 * widgets under MemWin by fixed hierarchy paths, sets the text labels and attaches click handlers.
 * Open then fetches the achievement manager, fills the daily completion reward slot, shows the
 * daily tab and refreshes the badge counts. A tab click swaps the visible panel and rebuilds one
 * of two scroll lists: index 0 holds the daily items, and index 1 is shared by the in-progress and
 * completed lists. A claim sends a request, marks the local entry as in progress, and redraws the
 * current tab through ReSelectScroll.
 */
using UnityEngine;
using System.Collections.Generic;
namespace ObleBex
{
	public class CGUIAchievement : INGUIWin
	{
		/// <summary>
		/// NONE is the value MemSaveTap holds before Open sets DAILY, so in that state a click on
		/// any tab rebuilds that tab.
		/// </summary>
		public enum eTabState
		{
			NONE,
			DAILY,
			MAIN,
			SUCCESS
		}
		private GameObject MemOneDayPanel;
		private CAchievementManager MemAchievementMgr;
		/// <summary>
		/// TapButtonDelegate compares against this so that clicking the tab already shown does not
		/// rebuild its list, and ReSelectScroll reads it to choose which list to refresh.
		/// </summary>
		public eTabState MemSaveTap;
		
		/// <summary>
		/// Index 0 is the daily list. Index 1 serves both the in-progress and completed tabs, so
		/// switching between those two clears it with RemoveAll and fills it again.
		/// </summary>
		public UIScrollView2[] MemScroll = new UIScrollView2[2];
		private UIGrid[] MemGrid = new UIGrid[2];
		/// <summary>
		/// The three-element arrays keep the order daily, in-progress, completed. The two-element
		/// badge arrays cover only daily and in-progress.
		/// </summary>
		private UIToggle[] MemTapButton = new UIToggle[3];
		private UILabel[] MemTapText = new UILabel[3];
		private GameObject[] MemBackGround = new GameObject[3];
		private UISprite[] MemCountView = new UISprite[2];
		private UILabel[] MemCountNum = new UILabel[2];
		/// <summary>
		/// ChackAchievementCount fills these in order: the daily claimable count, the in-progress
		/// claimable count, and the daily reward count shown as a fraction of all daily entries.
		/// </summary>
		private int[] MemCountChack = new int[3];
		private UITexture MemOneDayComplateIcon;
		private UILabel MemOneDayComplateCountText;
		private UILabel MemOneDayComplateRewardText;
		private UIButton MemOneDayComplateRewardButton;
		private UISprite MemButtonBlock;
		private GameObject MemOneDayComplateRewardEage;
		private UIScrollBar MemScrollBar;
		private UILabel MemInitRemainTime;		
		static Dictionary<string,int> abv;
		public CGUIAchievement()
		{	
		
			
		}
		/// <summary>
		/// Returns true only when the GUI manager gives back a non-null prefab for
		/// "Achievement_Bar".
		/// </summary>
		public override bool BeforeLoading()
		{
			if(null != CNGUIMngr.GetInstance.LoadPrefab("Achievement_Bar"))
			{
				return true;				
			}
			else
			{
				return false;		
			}			
		}
		/// <summary>
		/// Each widget is found by a path relative to MemWin. If a node is renamed in the prefab,
		/// FindChild returns null and the GetComponent call after it throws. Init must run before
		/// Open, because Open writes into these fields.
		/// </summary>
		public override void Init()
		{
			GameObject MemCamera = GameObject.Find("Camera_3");
			
			MemScroll[0] = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Scroll").GetComponent<UIScrollView2>();
			MemScroll[1] = MemWin.transform.FindChild("Achievement/ScrollGroup/Ing_Scroll_Group/Ing_Scroll").GetComponent<UIScrollView2>();									
			
			MemGrid[0] = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Scroll/Grid").GetComponent<UIGrid>();
			MemGrid[1] = MemWin.transform.FindChild("Achievement/ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid").GetComponent<UIGrid>();
			
			MemTapButton[0] = MemWin.transform.FindChild("Achievement/Tab_Group/OneDay_Tab").GetComponent<UIToggle>();
			MemTapButton[1] = MemWin.transform.FindChild("Achievement/Tab_Group/Ing_Tab").GetComponent<UIToggle>();
			MemTapButton[2] = MemWin.transform.FindChild("Achievement/Tab_Group/Complete_Tab").GetComponent<UIToggle>();
			
			MemTapText[0] = MemWin.transform.FindChild("Achievement/Tab_Group/OneDay_Tab/Label").GetComponent<UILabel>();
			// Tab captions are read from the game text table by numeric ID.
			MemTapText[0].text = COtherGameTextXml.GetInstance.GetGameTextData (1836);
			MemTapText[1] = MemWin.transform.FindChild("Achievement/Tab_Group/Ing_Tab/Label").GetComponent<UILabel>();
			MemTapText[1].text = COtherGameTextXml.GetInstance.GetGameTextData (1837);
			MemTapText[2] = MemWin.transform.FindChild("Achievement/Tab_Group/Complete_Tab/Label").GetComponent<UILabel>();
			MemTapText[2].text = COtherGameTextXml.GetInstance.GetGameTextData (1838);
			
			MemBackGround[0] = MemWin.transform.FindChild("Achievement/Tab_Group/OneDay_Tab/Gradation").gameObject;
			MemBackGround[1] = MemWin.transform.FindChild("Achievement/Tab_Group/Ing_Tab/Gradation").gameObject;
			MemBackGround[2] = MemWin.transform.FindChild("Achievement/Tab_Group/Complete_Tab/Gradation").gameObject;
			
			MemCountView[0] = MemWin.transform.FindChild("Achievement/Tab_Group/OneDay_Tab/New").GetComponent<UISprite>();
			MemCountView[1] = MemWin.transform.FindChild("Achievement/Tab_Group/Ing_Tab/New").GetComponent<UISprite>();
			MemCountNum[0] = MemWin.transform.FindChild("Achievement/Tab_Group/OneDay_Tab/New/Count").GetComponent<UILabel>();
			MemCountNum[1] = MemWin.transform.FindChild("Achievement/Tab_Group/Ing_Tab/New/Count").GetComponent<UILabel>();
			
			MemOneDayPanel = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay").gameObject;
			MemOneDayPanel.transform.FindChild("OneDay_Info/Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1839);
			MemOneDayPanel.transform.FindChild("OneDay_Info/Info_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1840);
			MemOneDayPanel.transform.FindChild("OneDay_Info/OK_Btn/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (1841);
			MemOneDayComplateIcon = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/Slot1/Icon_Tex").GetComponent<UITexture>();
			MemOneDayComplateCountText = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/Slot1/Count").GetComponent<UILabel>();
			MemOneDayComplateRewardText = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/Count_Text").GetComponent<UILabel>();
			MemOneDayComplateRewardButton = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/OK_Btn").GetComponent<UIButton>();
			MemOneDayComplateRewardEage = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/Complete").gameObject;
			MemOneDayComplateRewardEage.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData (2186);
			// The completion mark starts hidden. OneDayComplateState turns it on only for the
			// rewarded status.
			MemOneDayComplateRewardEage.SetActive(false);
			// This block overlay sits on the claim button and stays visible in every handled
			// status except the claimable one.
			MemButtonBlock = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/OneDay_Info/OK_Btn/Block").GetComponent<UISprite>();
			
			MemAchievementMgr = CAchievementManager.GetInstance;
						
			// The handler sends a claim request only when the daily completion entry is in the
			// claimable status.
			UIEventListener.Get(MemOneDayComplateRewardButton.gameObject).onClick = OneDayComplateAchievementButton;
			
			// All three tabs share one handler that switches on the clicked object's name, so
			// these node names must match the case labels in TapButtonDelegate.
			for(int i = 0 ; i < MemTapButton.Length ; i++)
			{
				UIEventListener.Get(MemTapButton[i].gameObject).onClick = TapButtonDelegate;	
	
			}
			MemScrollBar = MemWin.transform.FindChild("Achievement/ScrollGroup/Ing_Scroll_Group/Scroll Bar").GetComponent<UIScrollBar>();
			
			// Update rewrites this label only while this reference is non-null.
			MemInitRemainTime = MemWin.transform.FindChild("Achievement/ScrollGroup/OneDay/InitRemainTime").GetComponent<UILabel>();			
		}

		/// <summary>
		/// Unregisters the window's close delegate, closes the shared status panel, and tells each
		/// registered back window to refresh its achievement indicator. The field-back and tower
		/// windows are told only while their window object is active in the hierarchy.
		/// MemAchievementMgr is cleared after base.Close, so Open has to fetch it again.
		/// </summary>
		public override void Close ()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).ClosePanel();
			// The as-cast plus null check lets another window type registered under this key pass
			// without error.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopLeftWin"))
			{
				CGUIMainLeft temp = CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft;
				if(null != temp)
				{
					temp.SetAchievementActive();
				}
			}
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin"))
			{	
				if(null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin)
				{
					
					if(CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
					{
						CUIFieldBackWin temp = CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"] as CUIFieldBackWin;
						if(null != temp)
						{
							temp.SetAchievementActive();
						}
					}
				}
			}
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InfinityTower_BackWin"))
			{
				if(CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin.activeInHierarchy)
				{
					CUITowerOfGhostsWinBack temp = CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"] as CUITowerOfGhostsWinBack;
					if(null != temp)
					{
						temp.SetAchievementActive();
					}
				}

			}
			
			base.Close ();
			MemAchievementMgr = null;
		}
		
		public override void Open ()
		{
			base.Open ();
			
			// The manager is fetched again here because Close sets it to null. The next line opens
			// the status panel with a title and with CloseDelegate as its callback, so closing
			// that panel also closes this window.
			MemAchievementMgr = CAchievementManager.GetInstance;						
			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData (193), CloseDelegate , 50);
			
			// With no daily completion entry, the reward slot keeps its old content. Otherwise the
			// amount is formatted with group separators, so 12500 becomes 12,500 when the culture
			// uses commas.
			if(null != MemAchievementMgr.OneDayComplateAchievement)
			{
				MemOneDayComplateCountText.text = string.Format("{0:#,0}",MemAchievementMgr.OneDayComplateAchievement.MemIndemnification);
				MemOneDayComplateIcon.sellectTextureNum = MemAchievementMgr.OneDayComplateAchievement.MemIcon;
			}
			
			// The daily view is built first and MemSaveTap is set afterwards, so every Open lands
			// on the daily tab whatever tab was shown last.
			OneDayAchievementTapView();
			OneDayAchievementScroll();
			MemSaveTap = eTabState.DAILY;	
			ChackAchievementCount();
			
			// Lets the GUI manager close this window by name. Close calls RemoveSoloCloseDelegate
			// with the same name.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}	
		/// <summary>
		/// Adapts Close to the click-callback signature the status panel expects; both arguments
		/// are ignored.
		/// </summary>
		void CloseDelegate(GameObject obj_ , object data_)
		{
			Close();
		}
		
		/// <summary>
		/// Refreshes the current tab after a claim. The daily and completed lists keep their scroll
		/// position through ReSelectDataSavePos with the new item count. The in-progress list is
		/// rebuilt in full so that SortAchievement can reorder it, and this resets its scroll. With
		/// NONE no list is refreshed, but the badges still update.
		/// </summary>
		public void ReSelectScroll()
		{
			switch (MemSaveTap)
			{
				//일일
				case eTabState.DAILY:
				MemScroll[0].ReSelectDataSavePos(MemAchievementMgr.MemOneDayAchievement.Count);
				break;
				//진행중
				case eTabState.MAIN:
				ProgressAchievementScroll();
				break;
				//완료
				case eTabState.SUCCESS:
				MemScroll[1].ReSelectDataSavePos(MemAchievementMgr.MemCompletionAchievement.Count);
				break;
			}
			ChackAchievementCount();
		}
		
		/// <summary>
		/// Each branch builds the view, then the list, then records the tab. A name that matches no
		/// case does nothing.
		/// </summary>
		void TapButtonDelegate(GameObject obj_ , object data_)
		{
			switch (obj_.name)
			{
				case "OneDay_Tab":
				if (MemSaveTap != eTabState.DAILY)
				{
					OneDayAchievementTapView();
					OneDayAchievementScroll();
					MemSaveTap = eTabState.DAILY;	
				}
				break;
				case "Ing_Tab":
				if (MemSaveTap != eTabState.MAIN)
				{
					ProgressAchievementTapView();
					ProgressAchievementScroll();
					MemSaveTap = eTabState.MAIN;	
				}
				break;
				case "Complete_Tab":
				if (MemSaveTap != eTabState.SUCCESS)
				{
					CompletionAchievementTapView();
					CompletionAchievementScroll();
					MemSaveTap = eTabState.SUCCESS;	
				}
				break;
			}
		}
		/// <summary>
		/// The selected caption gets the light color, font size 28 and y 0; the other captions get
		/// the dark color, size 26 and y -5. Here the daily badge is raised to y 21 and the other
		/// sits at 14. The two other TapView methods apply the same pattern to their own index.
		/// </summary>
		public void OneDayAchievementTapView()
		{
			MemTapButton[0].value = true;
			MemTapButton[1].value = false;
			MemTapButton[2].value = false;
			MemOneDayPanel.SetActive(true);
			MemScroll[0].transform.gameObject.SetActive(true);
			// The in-progress and completed lists share MemScroll[1], so here its parent group is
			// hidden rather than the scroll itself.
			MemScroll[1].transform.parent.gameObject.SetActive(false);
			
			MemTapText[0].color = new Color32 (255, 226, 165, 255);
			MemTapText[1].color = new Color32 (111, 90, 72, 255);
			MemTapText[2].color = new Color32 (111, 90, 72, 255);
			MemTapText[0].fontSize = 28;
			MemTapText[1].fontSize = 26;
			MemTapText[2].fontSize = 26;
			MemTapText[0].transform.localPosition = new Vector3 (MemTapText[0].transform.localPosition.x, 0, MemTapText[0].transform.localPosition.z);
			MemTapText[1].transform.localPosition = new Vector3 (MemTapText[1].transform.localPosition.x, -5, MemTapText[1].transform.localPosition.z);
			MemTapText[2].transform.localPosition = new Vector3 (MemTapText[2].transform.localPosition.x, -5, MemTapText[2].transform.localPosition.z);
			
			MemBackGround[0].SetActive(true);
			MemBackGround[1].SetActive(false);
			MemBackGround[2].SetActive(false);
			MemCountView[0].transform.localPosition = new Vector3 (100, 21, MemCountView[0].transform.localPosition.z);
			MemCountView[1].transform.localPosition = new Vector3 (100, 14, MemCountView[0].transform.localPosition.z);
		}
		
		/// <summary>
		/// In-progress counterpart of the daily view: the in-progress badge is raised to 21 and the
		/// daily badge drops to 14.
		/// </summary>
		public void ProgressAchievementTapView()
		{
			MemTapButton[0].value = false;
			MemTapButton[1].value = true;
			MemTapButton[2].value = false;
			MemOneDayPanel.SetActive(false);
			MemScroll[0].transform.gameObject.SetActive(false);
			MemScroll[1].transform.parent.gameObject.SetActive(true);
			
			MemTapText[0].color = new Color32 (111, 90, 72, 255);
			MemTapText[1].color = new Color32 (255, 226, 165, 255);
			MemTapText[2].color = new Color32 (111, 90, 72, 255);
			MemTapText[0].fontSize = 26;
			MemTapText[1].fontSize = 28;
			MemTapText[2].fontSize = 26;
			MemTapText[0].transform.localPosition = new Vector3 (MemTapText[0].transform.localPosition.x, -5, MemTapText[0].transform.localPosition.z);
			MemTapText[1].transform.localPosition = new Vector3 (MemTapText[1].transform.localPosition.x, 0, MemTapText[1].transform.localPosition.z);
			MemTapText[2].transform.localPosition = new Vector3 (MemTapText[2].transform.localPosition.x, -5, MemTapText[2].transform.localPosition.z);
			
			MemBackGround[0].SetActive(false);
			MemBackGround[1].SetActive(true);
			MemBackGround[2].SetActive(false);
			MemCountView[0].transform.localPosition = new Vector3 (100, 14, MemCountView[0].transform.localPosition.z);
			MemCountView[1].transform.localPosition = new Vector3 (100, 21, MemCountView[0].transform.localPosition.z);
		}
		/// <summary>
		/// The completed tab has no badge of its own, so both badges sit at y 14.
		/// </summary>
		public void CompletionAchievementTapView()
		{
			MemTapButton[0].value = false;
			MemTapButton[1].value = false;
			MemTapButton[2].value = true;
			MemOneDayPanel.SetActive(false);
			MemScroll[0].transform.gameObject.SetActive(false);
			MemScroll[1].transform.parent.gameObject.SetActive(true);
			
			MemTapText[0].color = new Color32 (111, 90, 72, 255);
			MemTapText[1].color = new Color32 (111, 90, 72, 255);
			MemTapText[2].color = new Color32 (255, 226, 165, 255);
			MemTapText[0].fontSize = 26;
			MemTapText[1].fontSize = 26;
			MemTapText[2].fontSize = 28;
			MemTapText[0].transform.localPosition = new Vector3 (MemTapText[0].transform.localPosition.x, -5, MemTapText[0].transform.localPosition.z);
			MemTapText[1].transform.localPosition = new Vector3 (MemTapText[1].transform.localPosition.x, -5, MemTapText[1].transform.localPosition.z);
			MemTapText[2].transform.localPosition = new Vector3 (MemTapText[2].transform.localPosition.x, 0, MemTapText[2].transform.localPosition.z);
			
			MemBackGround[0].SetActive(false);
			MemBackGround[1].SetActive(false);
			MemBackGround[2].SetActive(true);
			MemCountView[0].transform.localPosition = new Vector3 (100, 14, MemCountView[0].transform.localPosition.z);
			MemCountView[1].transform.localPosition = new Vector3 (100, 14, MemCountView[0].transform.localPosition.z);
		}
		
		/// <summary>
		/// Clears and re-creates the daily list with one item per daily achievement, and binds each
		/// item index to the same index in MemOneDayAchievement. Repositioning the grid, resetting
		/// the scroll and setting the drag amount to 0,0 put the view back at its start.
		/// </summary>
		public void OneDayAchievementScroll()
		{
			MemScroll[0].RemoveAll();
			MemScroll[0].Init(MemAchievementMgr.MemOneDayAchievement.Count, 
			(UIListItem item, int index) =>
			{
				ScrollList.COneDayAchievementPrefab_Bar Temp = item.Target.GetComponent<ScrollList.COneDayAchievementPrefab_Bar>() ;
				Temp.SetData(MemAchievementMgr.MemOneDayAchievement[index] , CheeseAchievementOneDayButton);
			});
			MemGrid[0].Reposition();
			MemScroll[0].ResetPosition();
			MemScroll[0].SetDragAmount(0,0,false);
		}
		
		public void ProgressAchievementScroll()
		{	
			// The lambda captures this sorted copy, so item index refers to templist order and not
			// to the order of MemProgressAchievement, until the list is rebuilt.
			List<CAchievement> templist = SortAchievement();
			MemScroll[1].RemoveAll();
			MemScroll[1].Init(templist.Count, 
			(UIListItem item, int index) =>
			{
				ScrollList.CAchievementPrefab_Bar Temp = item.Target.GetComponent<ScrollList.CAchievementPrefab_Bar>() ;
				Temp.SetData(templist[index] , false , CheeseAchievementButton);
			});
			MemGrid[1].Reposition();
			MemScroll[1].ResetPosition();
			MemScroll[1].SetDragAmount(0,0,false);
		}
		
		
		/// <summary>
		/// Splits the entries into two groups and keeps the manager's order inside each group:
		/// claimable entries first, then all others. For example, the statuses [progress A, success
		/// B, reward C, success D] become [B, D, A, C]. The manager's list itself is not changed.
		/// </summary>
		List<CAchievement> SortAchievement()
		{
			List<CAchievement> templist = new  List<CAchievement>();
			
			foreach(CAchievement temp in MemAchievementMgr.MemProgressAchievement)
			{
				if (temp.MemStatus==eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS) // 업적 성공(완료 가능) 상태
				{
					templist.Add(temp);
				}
				else
				{
				
				}
			}
			
			foreach(CAchievement temp in MemAchievementMgr.MemProgressAchievement)
			{
				if (temp.MemStatus!=eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS) // 업적 성공(완료 가능) 상태
				{
					templist.Add (temp);
				}
				else
				{
				
				}
			}
			
			return templist;
			
		}
		
		/// <summary>
		/// Runs the same rebuild over MemCompletionAchievement without sorting, passing true where
		/// the in-progress list passes false.
		/// </summary>
		public void CompletionAchievementScroll()
		{
			MemScroll[1].RemoveAll();
			MemScroll[1].Init(MemAchievementMgr.MemCompletionAchievement.Count, 
			(UIListItem item, int index) =>
			{
				ScrollList.CAchievementPrefab_Bar Temp = item.Target.GetComponent<ScrollList.CAchievementPrefab_Bar>() ;
				Temp.SetData(MemAchievementMgr.MemCompletionAchievement[index] , true, CheeseAchievementButton);
			});
			MemGrid[1].Reposition();
			MemScroll[1].ResetPosition();
			MemScroll[1].SetDragAmount(0,0,false);
		}

		/// <summary>
		/// A zero count hides its badge and leaves the label text as it was. Any other count shows
		/// the badge with the number. The daily panel line reads, for example, "( 3 / 5 )" for a
		/// reward count of 3 out of 5 daily entries. The method ends by updating the claim button
		/// through OneDayComplateState.
		/// </summary>
		public void ChackAchievementCount()
		{
			MemCountChack[0] = MemAchievementMgr.OneDaySuccessCount();
			MemCountChack[1] = MemAchievementMgr.ProgressSuccessCount();
			MemCountChack[2] = MemAchievementMgr.OneDayRewardCount();
			
			if (MemCountChack[0] == 0)
			{
				MemCountView[0].transform.gameObject.SetActive(false);
			}
			else if (MemCountChack[0] != 0)
			{
				MemCountView[0].transform.gameObject.SetActive(true);
				MemCountNum[0].text = MemCountChack[0].ToString();
			}			
			
			if (MemCountChack[1] == 0)
			{
				MemCountView[1].transform.gameObject.SetActive(false);
			}
			else if (MemCountChack[1] != 0)
			{
				MemCountView[1].transform.gameObject.SetActive(true);
				MemCountNum[1].text = MemCountChack[1].ToString();
			}			
			
			MemOneDayComplateRewardText.text = "( " + MemCountChack[2].ToString() + " / " + MemAchievementMgr.MemOneDayAchievement.Count.ToString() + " )";
			OneDayComplateState();
		}
		
		/// <summary>
		/// When OneDayComplateAchievement is null nothing changes, as in Open. In-progress
		/// shows the button with its block overlay. Claimable removes the block. Rewarded keeps the
		/// block and shows the completion mark. Any other status leaves the widgets as they were.
		/// </summary>
		public void OneDayComplateState()
		{
			// Both logs run before the null check, so a missing entry still shows up in the debug
			// output.
			CDebug.GetInstance.BraroDex("OneDayComplateState MemAchievementMgr = " + MemAchievementMgr);
			CDebug.GetInstance.BraroDex("OneDayComplateState MemAchievementMgr.OneDayComplateAchievement = " + MemAchievementMgr.OneDayComplateAchievement);
			if(null == MemAchievementMgr.OneDayComplateAchievement)
			{
				return;
			}
			if(MemAchievementMgr.OneDayComplateAchievement.MemStatus == eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS) // 업적 진행 중 상태
			{
				MemButtonBlock.transform.gameObject.SetActive(true);
				MemOneDayComplateRewardButton.transform.gameObject.SetActive(true);
				MemOneDayComplateRewardEage.SetActive(false);
			}
			else if(MemAchievementMgr.OneDayComplateAchievement.MemStatus == eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS) // 업적 성공(완료 가능) 상태
			{
				MemButtonBlock.transform.gameObject.SetActive(false);
				MemOneDayComplateRewardButton.transform.gameObject.SetActive(true);
				
				MemOneDayComplateRewardEage.SetActive(false);
			}
			else if(MemAchievementMgr.OneDayComplateAchievement.MemStatus == eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD) // 완료 업적 상태
			{
				MemButtonBlock.transform.gameObject.SetActive(true);
				MemOneDayComplateRewardButton.transform.gameObject.SetActive(true);
				MemOneDayComplateRewardEage.SetActive(true);
			}
		}
		/// <summary>
		/// Shows the small loading indicator, plays a sound, and sends a claim request with the
		/// row's MemPk. It then sets the entry at the row's list index in MemProgressAchievement to
		/// in progress and redraws the current tab.
		/// </summary>
		private void CheeseAchievementButton(GameObject ptr_, object Data_)
		{
			CNGUIMngr.GetInstance.OpenSmallLoad();
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1111");
			ScrollList.CAchievementPrefab_Bar temp = (ScrollList.CAchievementPrefab_Bar)Data_;
			
			AsyncSocketSampleApp.FrmClient.GetInstance.GetAchievementSuccessItem(temp.SaveData.MemPk);
			MemAchievementMgr.MemProgressAchievement[temp.ListItem.Index].MemStatus = eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS;
			
			ReSelectScroll();
		}
		/// <summary>
		/// Daily counterpart of the row handler. The index points into MemOneDayAchievement, the
		/// same list the daily scroll binds item by item.
		/// </summary>
		private void CheeseAchievementOneDayButton(GameObject ptr_, object Data_)
		{
			CNGUIMngr.GetInstance.OpenSmallLoad();
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1111");
			
			ScrollList.COneDayAchievementPrefab_Bar temp = (ScrollList.COneDayAchievementPrefab_Bar)Data_;
			
			AsyncSocketSampleApp.FrmClient.GetInstance.GetAchievementSuccessItem(temp.SaveData.MemPk);
			MemAchievementMgr.MemOneDayAchievement[temp.ListItem.Index].MemStatus = eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS;
			
			ReSelectScroll();
		}
		/// <summary>
		/// Only the claimable status sends a request. A press in any other status does nothing, so
		/// the block overlay is not the only guard.
		/// </summary>
		private void OneDayComplateAchievementButton(GameObject ptr_, object obj_)
		{
			if (MemAchievementMgr.OneDayComplateAchievement.MemStatus== eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS) // 업적 성공(완료 가능) 상태(수령가능)
			{
				AsyncSocketSampleApp.FrmClient.GetInstance.GetAchievementSuccessItem(MemAchievementMgr.OneDayComplateAchievement.MemPk);
			}
		}
		
		/// <summary>
		/// Redraws the countdown to the daily reset each time it runs.
		/// </summary>
		public override void Update()
		{
			if(null != MemInitRemainTime)
			{
				// Server time is taken as the local clock plus the MemServerTimeTotalSec offset,
				// and the remaining time is MemDayInitTime minus that value.
				System.DateTime TimeNowTemp =  System.DateTime.Now.AddSeconds( CPlayerManager.GetInstance.MemServerTimeTotalSec ) ;
				System.TimeSpan NextOneDayTime2 = CPlayerManager.GetInstance.MemDayInitTime - TimeNowTemp ;  
					
				// Hours come from truncated TotalHours, so a span over a day shows, for example,
				// 26. Minutes and seconds are not zero-padded, so 1 h 5 min 7 s shows as 1:5:7.
				int TimeHour =	(int)NextOneDayTime2.TotalHours;
				string TimeCount = TimeHour.ToString() + ":" +  NextOneDayTime2.Minutes.ToString() + ":" +  NextOneDayTime2.Seconds.ToString() ;
				
				// The bracketed hex values are NGUI color tags: one color for the two caption
				// texts and another for the time.
				MemInitRemainTime.text = string.Format( "[FE7538FF]{0} {1} : [FFFFFFFF]{2} " , COtherGameTextXml.GetInstance.GetGameTextData(1917) , COtherGameTextXml.GetInstance.GetGameTextData(1516) ,TimeCount);
			}
		}
	}
}
