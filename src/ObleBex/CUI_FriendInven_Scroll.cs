/*
 * Shows a friend's mercenaries in a scrolling list of bars, three per row, filtered by five group
 * toggles, next to the friend's character portrait and three team-buff labels. Init binds the
 * widgets once. Open then takes the parent CUI_FriendInventory from the GUI manager, fills
 * MemSoldierData with the All filter, sets up the scroll, and fills the portrait and buffs. A
 * toggle click re-runs SoldierSort and asks the scroll to redraw; the row callback reads
 * MemSoldierData at draw time. Clicking a bar or the portrait writes the selection into the parent
 * window and sets its center panel's load flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ScrollList;

namespace ObleBex
{
    public class CUI_FriendInven_Scroll
    {
        /// <summary>
        /// Root window object passed to Init; every widget below is looked up under it by child
        /// path.
        /// </summary>
        GameObject MemWin;

        UITexture MemCharTex;
        /// <summary>
        /// Holds the All toggle followed by the four group toggles; SoltBtn tells them apart by
        /// GameObject name, not by index.
        /// </summary>
        UIToggle[] MemGroupBtn = new UIToggle[5];

		/// <summary>
		/// Three buff icons; FriendData writes the job buff to slot 0, the attribute buff to slot 1
		/// and the mercenary buff to slot 2.
		/// </summary>
		UIImagesIcon[] MemBuff = new UIImagesIcon[3];
		UILabel[] MemBufftext = new UILabel[3];

        UIScrollView2 MemSoldierScroll;
        UIGrid MemSoldierGrid;
        UILabel MemSoldierCount;
        UIButton MemSoltBtn;

		/// <summary>
		/// Parent window, set in Open; the click handlers dereference it, so a click before Open
		/// would throw.
		/// </summary>
		CUI_FriendInventory MemFriendInventory;

		eInventorySort MemLastState_Left;

        /// <summary>
        /// Filtered, ordered list behind the scroll rows; row r, slot i shows entry r*3+i.
        /// </summary>
        private List<CMyFriendMercenary> MemSoldierData = new List<CMyFriendMercenary>();

		/// <summary>
		/// NGUI color tags put in front of label text: green for an active buff, grey for the
		/// default text.
		/// </summary>
		string MemTeamBuffOnColor = "[55ff35]";
		string MemTeamBuffOffColor = "[969696]";

        /// <summary>
        /// FindChild returns null for a missing path and the following GetComponent then throws
        /// NullReferenceException, so each child name here must match the window's hierarchy. The
        /// numbers are text ids resolved to localized strings.
        /// </summary>
        public void Init(GameObject obj_)
        {
            MemWin = obj_;

            MemWin.transform.FindChild("Soldier_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1795);

            MemGroupBtn[0] = MemWin.transform.FindChild("AllBtn").GetComponent<UIToggle>();
			MemGroupBtn[0].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1858);
            MemGroupBtn[1] = MemWin.transform.FindChild("Group_OneBtn").GetComponent<UIToggle>();
			MemGroupBtn[1].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1859);
            MemGroupBtn[2] = MemWin.transform.FindChild("Group_TwoBtn").GetComponent<UIToggle>();
			MemGroupBtn[2].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1860);
            MemGroupBtn[3] = MemWin.transform.FindChild("Group_ThreeBtn").GetComponent<UIToggle>();
			MemGroupBtn[3].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1861);
            MemGroupBtn[4] = MemWin.transform.FindChild("Group_FourBtn").GetComponent<UIToggle>();
			MemGroupBtn[4].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2099);
            // All five toggles share one handler, which reads the clicked object's name.
            for (int i = 0; i < MemGroupBtn.Count(); i++)
            {
                UIEventListener.Get(MemGroupBtn[i].gameObject).onClick = SoltBtn;
            }

			for (int i = 0; i < MemBuff.Count(); i++)
			{
				// Icons are the children MyInfo/Butt_0 to MyInfo/Butt_2; each has its label under
				// a child named text.
				MemBuff[i] = MemWin.transform.FindChild("MyInfo/Butt_" + i).GetComponent<UIImagesIcon>();
				MemBufftext[i] = MemBuff[i].transform.FindChild("text").GetComponent<UILabel>();
			}

            MemCharTex = MemWin.transform.FindChild("MyInfo/tex_Char").GetComponent<UITexture>();
            // Clicking the portrait runs InfoBtn.
            UIEventListener.Get(MemCharTex.gameObject).onClick = InfoBtn;

            MemSoldierScroll = MemWin.transform.FindChild("Scroll View").GetComponent<UIScrollView2>();
			MemSoldierGrid = MemSoldierScroll.transform.FindChild("Grid").GetComponent<UIGrid>();

            MemSoldierCount = MemWin.transform.FindChild("SoldierCount/text").GetComponent<UILabel>();

            MemSoltBtn = MemWin.transform.FindChild("SoltBtn").GetComponent<UIButton>();
			MemSoltBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1953);
        }

        public void Open()
        {
			// The as-cast gives null if the entry is registered under another type, and later
			// clicks would then throw.
			MemFriendInventory = CNGUIMngr.GetInstance.MemGUIList["FriendInventoryWin"] as CUI_FriendInventory;

            // Fills MemSoldierData before the scroll is set up, because the row callback reads
            // that list.
            SoldierSort(eInventorySort.LeftFilter_All);
            SetSoldierScroll();

			FriendData();
        }

        /// <summary>
        /// Releases nothing; the list and labels are rebuilt by the next Open.
        /// </summary>
        public void Close()
        {

        }

		/// <summary>
		/// Sets the parent's selection to null, so GetMyFriendMercenary returns null afterwards. It
		/// sets the same center flags and tooltip closes as FriendMercenaryBtn, but leaves the item
		/// popup as it is.
		/// </summary>
		void InfoBtn(GameObject ptr_, object obj_)
		{
            MemFriendInventory.SetMyFriendMercenary(null);
            MemFriendInventory.MemCenter.MemInvenModelState = false;
			MemFriendInventory.MemCenter.MemInvenCharLoadState = CUI_FriendInven_Center.eCharacterLoadState.ON;
			CNGUIMngr.GetInstance.OpenSmallLoad();

            MemFriendInventory.MemCharPopup.ToolTipClose();
            MemFriendInventory.MemSoldierPopUp.ToolTipClose();
		}

        public void SetSoldierScroll()
        {
            // Each list item carries a CInven_Slodier_bar with three slots, and row index_ covers
            // entries index_*3 to index_*3+2. Example with 7 entries, row 2: slot 0 gets entry 6,
            // while slots 1 and 2 get null data and no callback, which clears them.
            MemSoldierScroll.Init(20, delegate(UIListItem item_, int index_)
                {
                    CInven_Slodier_bar soldierScroll_bar = item_.Target.GetComponent<CInven_Slodier_bar>();

                    for (int i = 0; i < 3; ++i)
                    {
                        // Same as index_*3+i < Count, the bounds check on MemSoldierData.
                        if (MemSoldierData.Count() - 1 >= index_ * 3 + i)
                        {
                            soldierScroll_bar.FriendSetData(i, MemSoldierData[index_ * 3 + i], FriendMercenaryBtn);
                        }
                        else
                        {
                            soldierScroll_bar.FriendSetData(i, null, null);
                        }
                    }
                });

            // Counts the raw database list, not the filtered MemSoldierData, and includes entries
            // without mercenaryBase_, so the label does not change when the filter changes.
            MemSoldierCount.text = CMyFriendDataBase.GetInstance.GetMyFriendMercenary().Count() + "/" + 60;
            // Refreshes the scroll position and re-lays the grid after the callback is installed.
            MemSoldierScroll.UpdatePosition();
            MemSoldierGrid.Reposition();
        }

        /// <summary>
        /// Rebuilds MemSoldierData in two passes: deployed soldiers (slot_ not 0) first, then
        /// undeployed ones. A state outside the five handled values leaves the list empty and
        /// MemLastState_Left unchanged.
        /// </summary>
        void SoldierSort(eInventorySort state_)
        {
            MemSoldierData.Clear();

            // Each OrderBy replaces the previous key but keeps it as a tie-break, because LINQ
            // sorting is stable. Deployed soldiers therefore end up ordered by slot_, then
            // attribute descending, then id descending. The query is lazy and runs again against
            // the database on each foreach. A code missing from the mercenary table is left out.
            IEnumerable<CMyFriendMercenary> SoldierData = CMyFriendDataBase.GetInstance.GetMyFriendMercenary().Where(p => null != p.mercenaryBase_).OrderByDescending(p => p.mercenaryBase_.MemId);
            SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemAttribute);
            if (state_ == eInventorySort.LeftFilter_All)
            {
                SoldierData = SoldierData.OrderBy(p => p.slot_);
                foreach (CMyFriendMercenary item in SoldierData)
                {
                    // Undeployed soldiers are skipped here and added by the second pass.
                    if (item.slot_ == (byte)0)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                // These keys sit on top of the slot ordering, and slot_ is 0 for every undeployed
                // soldier. Undeployed soldiers are therefore ordered by rank descending, then
                // level descending, then attribute descending, then id descending. Example: two
                // rank-5 soldiers at levels 30 and 40 appear level 40 first.
                SoldierData = SoldierData.OrderByDescending(p => p.level_);
				SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemRank);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ != (byte)0)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                MemLastState_Left = eInventorySort.LeftFilter_All;
            }
            else if (state_ == eInventorySort.LeftFilter_Num0)
            {
                // Same two passes as the All branch, keeping only GROUP_A. Within one attribute
                // the attribute key always ties, so deployed soldiers end up ordered by slot_,
                // then id descending.
                SoldierData = SoldierData.OrderBy(p => p.slot_);
                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ == (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_A)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                SoldierData = SoldierData.OrderByDescending(p => p.level_);
				SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemRank);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_A)
                    {
                        continue;
                    }

                    if (item.slot_ != (byte)0)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                MemLastState_Left = eInventorySort.LeftFilter_Num0;
            }
            else if (state_ == eInventorySort.LeftFilter_Num1)
            {
                // Same as the GROUP_A branch, with GROUP_B.
                SoldierData = SoldierData.OrderBy(p => p.slot_);
                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ == (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_B)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                SoldierData = SoldierData.OrderByDescending(p => p.level_);
				SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemRank);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ != (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_B)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                MemLastState_Left = eInventorySort.LeftFilter_Num1;
            }
            else if (state_ == eInventorySort.LeftFilter_Num2)
            {
                // Same as the GROUP_A branch, with GROUP_C.
                SoldierData = SoldierData.OrderBy(p => p.slot_);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ == (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_C)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                SoldierData = SoldierData.OrderByDescending(p => p.level_);
				SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemRank);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ != (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_C)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                MemLastState_Left = eInventorySort.LeftFilter_Num2;
            }
            else if (state_ == eInventorySort.LeftFilter_Num3)
            {
                // Same as the GROUP_A branch, with GROUP_D.
                SoldierData = SoldierData.OrderBy(p => p.slot_);
                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ == (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_D)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                SoldierData = SoldierData.OrderByDescending(p => p.level_);
				SoldierData = SoldierData.OrderByDescending(p => p.mercenaryBase_.MemRank);

                foreach (CMyFriendMercenary item in SoldierData)
                {
                    if (item.slot_ != (byte)0)
                    {
                        continue;
                    }

                    if (item.mercenaryBase_.MemAttribute != eCharAttribute.GROUP_D)
                    {
                        continue;
                    }

                    MemSoldierData.Add(item);
                }
                MemLastState_Left = eInventorySort.LeftFilter_Num3;
            }
        }

        /// <summary>
        /// Maps a toggle name to a filter. An unmatched name leaves MemSoldierData as it was, but
        /// the list is still redrawn.
        /// </summary>
        void SoltBtn(GameObject ptr_, object obj_)
        {
            switch (ptr_.name)
            {
                case "AllBtn":
                    SoldierSort(eInventorySort.LeftFilter_All);
                    break;
                case "Group_OneBtn":
                    SoldierSort(eInventorySort.LeftFilter_Num0);
                    break;
                case "Group_TwoBtn":
                    SoldierSort(eInventorySort.LeftFilter_Num1);
                    break;
                case "Group_ThreeBtn":
                    SoldierSort(eInventorySort.LeftFilter_Num2);
                    break;
                case "Group_FourBtn":
                    SoldierSort(eInventorySort.LeftFilter_Num3);
                    break;
            }

            // Asks for SoldierCount(90) = 30 rows; rows past the data get null slots from the row
            // callback.
            MemSoldierScroll.ReSelectData(SoldierCount(90));
        }

        /// <summary>
        /// Ceiling division by 3: 90 gives 30, 91 gives 31 (91/3 = 30, plus 1), and 0 gives 0.
        /// </summary>
        int SoldierCount(int count_)
        {
            int count = 0;
            if (count_ % 3 == 0)
            {
                count = count_ / 3;
            }
            else
            {
                count = (count_ / 3) + 1;
            }
            return count;
        }

        /// <summary>
        /// A null obj_ returns before any UI change. Otherwise the cast throws InvalidCastException
        /// if obj_ is not a CMyFriendMercenary.
        /// </summary>
        void FriendMercenaryBtn(GameObject ptr_, object obj_)
        {
            if (obj_ == null)
                return;

			CMyFriendMercenary cMyMercenary = (CMyFriendMercenary)obj_;

			CNGUIMngr.GetInstance.OpenSmallLoad();

			// Hides the item popup before the selection changes.
			MemFriendInventory.MemItemPopUp.ObjHide();

            // Stores the clicked mercenary in the parent, where GetMyFriendMercenary returns it.
            MemFriendInventory.SetMyFriendMercenary(cMyMercenary);
            MemFriendInventory.MemCenter.MemInvenModelState = false;
			MemFriendInventory.MemCenter.MemInvenCharLoadState = CUI_FriendInven_Center.eCharacterLoadState.ON;

            MemFriendInventory.MemCharPopup.ToolTipClose();
            MemFriendInventory.MemSoldierPopUp.ToolTipClose();
        }

		void FriendData()
		{
			// The friend's job from the messenger manager selects the character data, whose small
			// UI number picks the portrait texture.
			CCharacterData MyChar = COtherXMLParser.GetInstance.GetCharacterData(CMessengerManager.GetInstance.MemViewFriendJob);

			MemCharTex.sellectTextureNum = MyChar.MemSmallUINumber;

			for (int i = 0; i < 3; ++i)
			{
				// Resets all three labels to grey with text 1450 first, so a buff type that gets
				// no match keeps this default.
				MemBufftext[i].text = MemTeamBuffOffColor + COtherGameTextXml.GetInstance.GetGameTextData(1450);
			}

			List<CMyFriendMercenary> mercenary = new List<CMyFriendMercenary>();

			mercenary.Clear();

			// Collects only deployed mercenaries (slot_ not 0) to pass to the team-buff manager.
			for (int i = 0; i < CMyFriendDataBase.GetInstance.GetMyFriendMercenary().Count(); ++i)
			{
				if(CMyFriendDataBase.GetInstance.GetMyFriendMercenary()[i].slot_ == (byte)0)
					continue;

				mercenary.Add(CMyFriendDataBase.GetInstance.GetMyFriendMercenary()[i]);
			}

			// After this call the loop reads MemMyPassiveList and MemMyTeamBuffList from the same
			// manager.
			CTeamBuffManager.GetInstance.FriendBuffData(mercenary);

			for (int i = 0; i < CTeamBuffManager.GetInstance.MemMyPassiveList.Count(); ++i)
			{
				// Index i is used in both lists, pairing team-buff entry i with passive entry i.
				// The team buff's MemPK looks up the CTeamBuff, and its MemType picks the label.
				CTeamBuff teamBuff = COtherXMLParser.GetInstance.GetTeambuff(CTeamBuffManager.GetInstance.MemMyTeamBuffList[i].MemPK);

				// A failed lookup leaves that label grey. When several buffs share a type, the
				// last one written stays.
				if (teamBuff != null)
				{
					switch (teamBuff.MemType)
					{
						case CTeamBuff.eTeamBuffType.JOB:
							MemBufftext[0].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
							break;
						case CTeamBuff.eTeamBuffType.MERCENARY:
							MemBufftext[2].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
							break;
						case CTeamBuff.eTeamBuffType.ATTRIBUTE:
							MemBufftext[1].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
							break;
					}
				}
			}
		}
    }
}
