/*
 * Runs the title window, which lists the player's titles and lets one be chosen to equip. Init
 * caches the tab badge, scroll, grid and info labels. Open shows the status panel, then sorts and
 * rebuilds the list, refreshes the badge and registers Close with the GUI manager. MemSeletedPk,
 * MemSeletedCode and MemSeletedBar hold the pending choice shared by OpenScroll,
 * ClickRewardOrCheck and Close. Close sends an equip request only when that choice differs from
 * the equipped title.
 */
using System;
using AsyncSocketSampleApp;
using UnityEngine;

namespace ObleBex
{
	public class CGUITitleInfo : INGUIWin
	{
		private UISprite MemCountView;

		private UILabel MemCountNum;

		private UIScrollView2 MemScroll;

		private UIGrid MemGrid;

		private UILabel MemInfoTitle;

		private UILabel MemInfoAbility;

		private UILabel MemInfoFame;

		private GameObject MemBtnFameInfo;

		/// <summary>
		/// Pk of the pending title choice; 0 when nothing is picked, and this is the value sent by
		/// Close.
		/// </summary>
		private ulong MemSeletedPk;

		/// <summary>
		/// Code of the pending choice; 0 means none, in which case OpenScroll seeds it from the
		/// equipped title.
		/// </summary>
		private uint MemSeletedCode;

		/// <summary>
		/// Bar currently shown as selected, kept so its check text can be updated when another bar
		/// is clicked.
		/// </summary>
		private ScrollList.CTitleInfo_Bar MemSeletedBar;

		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			MemWin.transform.FindChild("Title_Tab/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(195);
			MemCountView = MemWin.transform.FindChild("Title_Tab/New").GetComponent<UISprite>();
			MemCountNum = MemWin.transform.FindChild("Title_Tab/New/Count").GetComponent<UILabel>();
			MemScroll = MemWin.transform.FindChild("Scroll").GetComponent<UIScrollView2>();
			MemGrid = MemScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
			InitInfomation(MemWin.transform.FindChild("Info"));
		}

		/// <summary>
		/// Matches children by name. Name, Ability and Fame are cached for later updates, Effect
		/// and Accrue get fixed texts, and the button gets its caption and click handler; any other
		/// child is ignored.
		/// </summary>
		public void InitInfomation(Transform root_)
		{
			for (int i = 0; i < root_.childCount; i++)
			{
				Transform child = root_.GetChild(i);
				string text = child.name;
				if (text == null)
				{
					continue;
				}
				if (!(text == "Name"))
				{
					if (!(text == "Effect"))
					{
						if (!(text == "Ability"))
						{
							if (!(text == "Accrue"))
							{
								if (!(text == "Fame"))
								{
									if (text == "Rwd_Info_Btn")
									{
										MemBtnFameInfo = child.gameObject;
										child.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2124);
										UIEventListener.Get(MemBtnFameInfo).onClick = ClickFameInfo;
									}
								}
								else
								{
									MemInfoFame = child.GetComponent<UILabel>();
								}
							}
							else
							{
								child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2123);
							}
						}
						else
						{
							MemInfoAbility = child.GetComponent<UILabel>();
						}
					}
					else
					{
						child.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2122);
					}
				}
				else
				{
					MemInfoTitle = child.GetComponent<UILabel>();
				}
			}
		}

		public override void Open()
		{
			base.Open();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(194), CloseDelegate, 50);
			OpenScroll();
			ChackCount();
			// Registered under the window name; Close removes it so the manager does not call it
			// again.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Update()
		{
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
			CUI_Controller_Right classAtOpen = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
			if (classAtOpen != null)
			{
				classAtOpen.SetTitleNewActive();
			}
			// If the player cleared the selection, MemSeletedPk is 0 here and that 0 is what gets
			// sent.
			if (MemSeletedCode != CPlayerManager.GetInstance.MyPlayerData.MemTitleCode)
			{
				FrmClient.GetInstance.SEND_X2G_TL_TITLE_EQUIP_REQ(MemSeletedPk);
			}
			// Reset so the next OpenScroll starts again from the equipped title.
			MemSeletedPk = 0uL;
			MemSeletedCode = 0u;
			base.Close();
		}

		public void OpenScroll()
		{
			// Rows with the same state go in descending progress ratio MemValue/MemConditionValue,
			// e.g. 3/4=0.75 before 1/4=0.25, then descending code. A zero condition value gives
			// Infinity or NaN, and NaN fails both comparisons so the tie falls to code. For rows
			// with different states, NORMAL comes first and COMPLETE sits before EQUIP but after
			// NORMAL; any other pair returns 1.
			CPlayerManager.GetInstance.MemTitleInfoList.Sort(delegate(stTitleConditionInfo a, stTitleConditionInfo b)
			{
				if (a.MemState == b.MemState)
				{
					float num = (float)a.MemValue / (float)a.DataInfo.MemConditionValue;
					float num2 = (float)b.MemValue / (float)b.DataInfo.MemConditionValue;
					if (num < num2)
					{
						return 1;
					}
					if (num2 < num)
					{
						return -1;
					}
					if (a.DataInfo.MemCode < b.DataInfo.MemCode)
					{
						return 1;
					}
					if (b.DataInfo.MemCode < a.DataInfo.MemCode)
					{
						return -1;
					}
					return 0;
				}
				if (a.MemState == stTitleConditionInfo.eSTATE.NORMAL)
				{
					return -1;
				}
				if (a.MemState == stTitleConditionInfo.eSTATE.COMPLETE)
				{
					if (b.MemState == stTitleConditionInfo.eSTATE.NORMAL)
					{
						return 1;
					}
					if (b.MemState == stTitleConditionInfo.eSTATE.EQUIP)
					{
						return -1;
					}
				}
				return 1;
			});
			// Keeps a pending choice if one is held; otherwise starts from the equipped title.
			if (MemSeletedCode == 0)
			{
				MemSeletedCode = CPlayerManager.GetInstance.MyPlayerData.MemTitleCode;
			}
			// Default text and an empty ability line remain unless the selected code is found in
			// the sorted list.
			MemInfoTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2111);
			MemInfoAbility.text = string.Empty;
			MemInfoFame.text = CPlayerManager.GetInstance.MyPlayerData.MemTitleHonor.ToString();
			int num = CPlayerManager.GetInstance.MemTitleInfoList.FindIndex((stTitleConditionInfo p) => p.MemCode == MemSeletedCode);
			if (num != -1)
			{
				MemInfoTitle.text = CPlayerManager.GetInstance.MemTitleInfoList[num].DataInfo.MemName;
				MemInfoAbility.text = CPlayerManager.GetInstance.MemTitleInfoList[num].DataInfo.MemAbilityText;
			}
			// Cleared before the rebuild; the item callback sets it again on the row whose code
			// matches the selection.
			MemSeletedBar = null;
			MemScroll.RemoveAll();
			// Called once per index to fill a row; only the row matching MemSeletedCode is passed
			// isEquip true.
			MemScroll.Init(CPlayerManager.GetInstance.MemTitleInfoList.Count, delegate(UIListItem item, int index)
			{
				ScrollList.CTitleInfo_Bar component = item.Target.GetComponent<ScrollList.CTitleInfo_Bar>();
				bool isEquip = false;
				if (CPlayerManager.GetInstance.MemTitleInfoList[index].MemCode == MemSeletedCode)
				{
					isEquip = true;
					MemSeletedBar = component;
				}
				component.SetData(CPlayerManager.GetInstance.MemTitleInfoList[index], ClickRewardOrCheck, isEquip);
			});
			// Lays out the rebuilt grid, then scrolls back to the top.
			MemGrid.Reposition();
			MemScroll.ResetPosition();
			MemScroll.SetDragAmount(0f, 0f, updateScrollbars: false);
		}

		/// <summary>
		/// Clicks pass the bar as data_; anything else is ignored. SetCheckText is called on the
		/// previously selected bar and then on the clicked one, which means the same bar twice when
		/// it is already selected. If the clicked bar ends up checked with a different pk, it
		/// becomes the pending choice and its texts are shown. Otherwise the choice is cleared and
		/// the default info is restored.
		/// </summary>
		private void ClickRewardOrCheck(GameObject go, object data_)
		{
			ScrollList.CTitleInfo_Bar titleBar = data_ as ScrollList.CTitleInfo_Bar;
			if (null == titleBar)
			{
				return;
			}
			if (null != MemSeletedBar)
			{
				MemSeletedBar.SetCheckText();
			}
			titleBar.SetCheckText();
			if (titleBar.IsCheckMark() && MemSeletedPk != titleBar.MemPK)
			{
				MemSeletedCode = titleBar.MemCode;
				MemSeletedPk = titleBar.MemPK;
				MemSeletedBar = titleBar;
				MemInfoTitle.text = titleBar.NameText;
				MemInfoAbility.text = titleBar.AbilityText;
				return;
			}
			MemSeletedPk = 0uL;
			MemSeletedCode = 0u;
			MemSeletedBar = null;
			MemInfoTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(2111);
			MemInfoAbility.text = string.Empty;
			MemInfoFame.text = CPlayerManager.GetInstance.MyPlayerData.MemTitleHonor.ToString();
		}

		private void ClickFameInfo(GameObject go, object data_)
		{
			CNGUIMngr.GetInstance.OpenGUI("FameInfoPopUp");
		}

		/// <summary>
		/// The badge is hidden at zero or below and otherwise shows the count.
		/// </summary>
		public void ChackCount()
		{
			if (CPlayerManager.GetInstance.MemTitleNormalStateCnt <= 0)
			{
				MemCountView.transform.gameObject.SetActive(value: false);
			}
			else
			{
				MemCountView.transform.gameObject.SetActive(value: true);
				MemCountNum.text = CPlayerManager.GetInstance.MemTitleNormalStateCnt.ToString();
			}
		}
	}
}
