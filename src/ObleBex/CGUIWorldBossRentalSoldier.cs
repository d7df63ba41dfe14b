/*
 * Drives the world boss friend-rental window, which lists the player's friends as scroll rows,
 * lets up to two be picked and then starts world boss entry. Each listing pass recomputes a
 * friend's remaining wait from MemFriendBossTime, the current ticks and the player's MemCompTick;
 * friends with no wait come first, sorted by the chosen mode, and waiting friends follow, soonest
 * first. Picks live in two places: CWorldBossManager.MemFriendList, which the bar rows add to and
 * remove from, and MemSelects, which the rows read through the scroll callback. Open clears both
 * before building the list, and Close clears the manager list again.
 */
using AsyncSocketSampleApp;
using ScrollList;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ObleBex
{
    public class CGUIWorldBossRentalSoldier : INGUIWin
    {
        /// <summary>
        /// Sort mode for the friends who are free now; waiting friends are always ordered by time.
        /// NONE leaves free friends in messenger order.
        /// </summary>
        public enum eSortTabState
        {
            NONE = 0,
            RANK_DESCENDING = 1,
            LEVEL_DESCENDING = 2
        }

        private UIButton MemCloseBtn;
        private UIButton MemInBtn;
        private UIButton MemSortBtn;
        private GameObject MemMultiDrop;
        private UILabel MemMultiDropName;
        private UIScrollView3 MemScrollView;
        private UILabel MemEmptyText;
        private GameObject MemMultiSortBtn;
        private GameObject MemMultiSortRankBtn;
        private GameObject MemMultiSortLevelBtn;
        private UILabel MemMultiName;
        private UILabel MemExplain;
        /// <summary>
        /// Row data bound to scroll index: free friends first, then waiting friends.
        /// </summary>
        private List<CMyFriendData> MemSoldierBar = new List<CMyFriendData>();
        private const int MemTime = 5;
        private eSortTabState MemState = eSortTabState.RANK_DESCENDING;
        /// <summary>
        /// Selection flag per friend, keyed by MemFriendCharpk; filled in Open and toggled by
        /// ChangeBar_2.
        /// </summary>
        private Dictionary<uint, bool> MemSelects = new Dictionary<uint, bool>();

        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Looks up each child by its hierarchy path, sets the localized captions and wires clicks.
        /// The sort button opens the dropdown, and the dropdown's header and both options share
        /// MultiTap, which tells them apart by GameObject name. The dropdown and the empty-list
        /// text start hidden.
        /// </summary>
        public override void Init()
        {
            MemWin.transform.FindChild("WorldBossSoldierRental/Title/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1948);
            MemInBtn = MemWin.transform.FindChild("WorldBossSoldierRental/Botton_In").GetComponent<UIButton>();
            MemInBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1951);
            UIEventListener.Get(MemInBtn.gameObject).onClick = this.OkDelegate;
            MemCloseBtn = MemWin.transform.FindChild("WorldBossSoldierRental/Botton_Out").GetComponent<UIButton>();
            MemCloseBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1949);
            UIEventListener.Get(MemCloseBtn.gameObject).onClick = this.CancelDelegate;
            MemSortBtn = MemWin.transform.FindChild("WorldBossSoldierRental/SortClass").GetComponent<UIButton>();
            UIEventListener.Get(MemSortBtn.gameObject).onClick = this.OpenSort;
            MemMultiDropName = MemWin.transform.FindChild("WorldBossSoldierRental/SortClass/Label").GetComponent<UILabel>();
            MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
            MemMultiDrop = MemWin.transform.FindChild("WorldBossSoldierRental/MultiDrop").gameObject;
            MemMultiName = MemWin.transform.FindChild("WorldBossSoldierRental/MultiDrop/SortClass/Label").GetComponent<UILabel>();
            MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
            MemMultiSortBtn = MemWin.transform.FindChild("WorldBossSoldierRental/MultiDrop/SortClass").gameObject;
            UIEventListener.Get(MemMultiSortBtn.gameObject).onClick = this.MultiTap;
            MemMultiSortRankBtn = MemWin.transform.FindChild("WorldBossSoldierRental/MultiDrop/Select1").gameObject;
            MemMultiSortRankBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
            UIEventListener.Get(MemMultiSortRankBtn.gameObject).onClick = this.MultiTap;
            MemMultiSortLevelBtn = MemWin.transform.FindChild("WorldBossSoldierRental/MultiDrop/Select2").gameObject;
            MemMultiSortLevelBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
            UIEventListener.Get(MemMultiSortLevelBtn.gameObject).onClick = this.MultiTap;
            MemScrollView = MemWin.transform.FindChild("WorldBossSoldierRental/Scroll").GetComponent<UIScrollView3>();
            MemEmptyText = MemWin.transform.FindChild("WorldBossSoldierRental/EmptyText").GetComponent<UILabel>();
            MemEmptyText.text = COtherGameTextXml.GetInstance.GetGameTextData(1950);
            MemExplain = MemWin.transform.FindChild("WorldBossSoldierRental/Explain").GetComponent<UILabel>();
            MemMultiDrop.SetActive(false);
            MemEmptyText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts from empty state: team passive skills, the manager's picked friends, the row list
        /// and the selection map are all cleared before rows are built.
        /// </summary>
        public override void Open()
        {
            CTeamBuffManager.GetInstance.MemFriendPassiveSkill.Clear();
            // Registers Close with the GUI manager so the window can be closed through it; Close
            // removes the registration.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, new INGUICloseType.SubWindowInit(this.Close));
            CWorldBossManager.GetInstance.MemFriendList.Clear();
            MemSoldierBar.Clear();
            MemSelects.Clear();
            base.Open();
            int count = 0;
            foreach (CMyFriendData friend in CMessengerManager.GetInstance.MemFriendList)
            {
                // Remaining wait in ticks, where one tick is 100 ns. A value of zero or less means
                // the friend can be rented now. For example, a boss time 6,000,000,000 ticks past
                // the adjusted now leaves 10 minutes.
                long remain = friend.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                if (0L < remain)
                {
                    continue;
                }
                MemSoldierBar.Add(friend);
                // Dictionary.Add throws on a duplicate key, so each MemFriendCharpk must appear
                // only once in the messenger list.
                MemSelects.Add(friend.MemFriendCharpk, false);
                count++;
            }
            List<CMyFriendData> list = new List<CMyFriendData>();
            foreach (CMyFriendData friend in CMessengerManager.GetInstance.MemFriendList)
            {
                long remain = friend.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                if (0L < remain)
                {
                    list.Add(friend);
                }
            }
            // Waiting friends sorted ascending by boss time, so the one free soonest is listed
            // first.
            IEnumerable<CMyFriendData> waiting = from p in list
                                                 orderby p.MemFriendBossTime
                                                 select p;
            foreach (CMyFriendData friend in waiting)
            {
                MemSoldierBar.Add(friend);
                MemSelects.Add(friend.MemFriendCharpk, false);
                count++;
            }
            // The callback reads the row's friend and its selection flag by index, so
            // MemSoldierBar and MemSelects must stay in step with what the scroll view shows.
            MemScrollView.Init(MemSoldierBar.Count, delegate(UIListItem item, int index)
            {
                item.Target.GetComponent<CGUIWorldBossRentalSoldierBar>().SetData(index, this.MemSoldierBar[index], this.MemSelects[this.MemSoldierBar[index].MemFriendCharpk]);
            });
            MemScrollView.ResetPosition();
            // SortList rebuilds MemSoldierBar from the messenger list; MemSelects keeps the
            // entries added above.
            this.SortList();
            MemState = eSortTabState.RANK_DESCENDING;
            // count covers both loops, so the empty text shows only when the messenger list has no
            // friends at all.
            if (count == 0)
            {
                MemEmptyText.gameObject.SetActive(true);
            }
            else
            {
                MemEmptyText.gameObject.SetActive(false);
            }
            // The manager list was just cleared, so the counter label restarts at zero of two.
            this.ChangeCount(0);
        }

        /// <summary>
        /// Removes the close registration, re-enables the dungeon entry window's enter click and
        /// drops the picked friends.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
            (CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter).MemEnterClick = false;
            CWorldBossManager.GetInstance.MemFriendList.Clear();
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Entry runs only when the player has a battle key and no world boss entry is already
        /// marked in progress. With picks, it first sends a prepare request for the rented friends;
        /// with none, it sends the entry check at once. In both cases MemWorldBossOn is set
        /// afterwards, so a second tap returns early.
        /// </summary>
        private void OkDelegate(GameObject obj_, object data_)
        {
            CDebug.GetInstance.Sm("월드 보스 진행_11");
            // Without a battle key, shows a popup and closes this window instead of entering.
            if (CPlayerManager.GetInstance.MyPlayerData.GetBattleKey() <= 0)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(683), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.SATIATION, null);
                CNGUIMngr.GetInstance.CloseGUI("WorldBossSoldierRentalWin");
                CDebug.GetInstance.Sm("월드 보스 진행_22");
                return;
            }
            CDebug.GetInstance.Sm("월드 보스 진행_33");
            if (CWorldBossManager.GetInstance.MemWorldBossOn)
            {
                return;
            }
            CDebug.GetInstance.Sm("월드 보스 진행_44");
            if (0 < CWorldBossManager.GetInstance.MemFriendList.Count)
            {
                // One request per picked friend, at the same index as in MemFriendList; a null
                // entry leaves its slot at the default value.
                _stFriendBattlePrepareRequest[] requests = new _stFriendBattlePrepareRequest[CWorldBossManager.GetInstance.MemFriendList.Count];
                for (int i = 0; i < CWorldBossManager.GetInstance.MemFriendList.Count; i++)
                {
                    CMyFriendData cMyFriendData = CWorldBossManager.GetInstance.MemFriendList[i];
                    if (cMyFriendData != null)
                    {
                        requests[i] = default(_stFriendBattlePrepareRequest);
                        requests[i].friendcharpk = cMyFriendData.MemFriendCharpk;
                        if (cMyFriendData.MercenaryList != null)
                        {
                            requests[i].vecMercenaryPk = new List<_stMercenaryPk>();
                            for (int j = 0; j < cMyFriendData.MercenaryList.Count; j++)
                            {
                                // Only mercenaries with a non-null MemMercenary contribute a PK to
                                // the request.
                                if (cMyFriendData.MercenaryList[j] != null)
                                {
                                    if (cMyFriendData.MercenaryList[j].MemMercenary != null)
                                    {
                                        _stMercenaryPk item = default(_stMercenaryPk);
                                        item.pk_ = cMyFriendData.MercenaryList[j].MemMerPK;
                                        requests[i].vecMercenaryPk.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                FrmClient.GetInstance.OnSendPrepareFriendMercenary(2, requests);
            }
            else
            {
                this.OnSendEnterCheckWorldBoss();
            }
            CDebug.GetInstance.Sm("월드 보스 진행_66");
            CWorldBossManager.GetInstance.MemWorldBossOn = true;
        }

        /// <summary>
        /// Shows the small loading indicator and sends the entry check with the current room's
        /// charpk, a click random value and up to two friend PKs.
        /// </summary>
        public void OnSendEnterCheckWorldBoss()
        {
            CDebug.GetInstance.Sm("월드 보스 진행_55");
            CNGUIMngr.GetInstance.OpenSmallLoad();
            int clickRandom = CBuffManager.GetInstance.GetClickRandom();
            // Slots without a pick stay 0. For example, with one friend picked the call gets (pk,
            // 0).
            uint[] friendPks = new uint[2];
            for (int i = 0; i < friendPks.Length; i++)
            {
                if (CWorldBossManager.GetInstance.MemFriendList.Count <= i)
                {
                    break;
                }
                friendPks[i] = CWorldBossManager.GetInstance.MemFriendList[i].MemFriendCharpk;
            }
            FrmClient.GetInstance.OnEnterCheckWorldBoss(CWorldBossManager.GetInstance.MemNowRoom.charpk, clickRandom, friendPks[0], friendPks[1]);
        }

        private void CancelDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.CloseGUI("WorldBossSoldierRentalWin");
        }

        /// <summary>
        /// Flips the stored selection for one friend, then asks the scroll view to rebind rows at
        /// the current count. The indexer throws KeyNotFoundException if the PK was not registered
        /// by Open.
        /// </summary>
        public void ChangeBar_2(uint pk_)
        {
            if (MemSelects[pk_])
            {
                MemSelects[pk_] = false;
            }
            else
            {
                MemSelects[pk_] = true;
            }
            MemScrollView.ReSelectDataSavePos(MemSoldierBar.Count);
        }

        /// <summary>
        /// The [rrggbb] tags color the count green and the remaining text tan; the fixed "/2"
        /// matches the two-pick limit in the bar's click handler.
        /// </summary>
        public void ChangeCount(int count_)
        {
            MemExplain.text = COtherGameTextXml.GetInstance.GetGameTextData(868) + "[7aff38]" + count_ + "[ddba8c]/2)";
        }

        private void OpenSort(GameObject obj_, object data_)
        {
            MemMultiDrop.SetActive(true);
        }

        /// <summary>
        /// Dispatches on the tapped object's name. SortClass only closes the dropdown, while
        /// Select1 and Select2 also set the caption on both the button and the dropdown header,
        /// change the mode and rebuild the list.
        /// </summary>
        private void MultiTap(GameObject obj_, object data_)
        {
            if ("SortClass" == obj_.name)
            {
                MemMultiDrop.SetActive(false);
            }
            if ("Select1" == obj_.name)
            {
                MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
                MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1687);
                MemMultiDrop.SetActive(false);
                MemState = eSortTabState.RANK_DESCENDING;
                this.SortList();
            }
            if ("Select2" == obj_.name)
            {
                MemMultiDropName.text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
                MemMultiName.text = COtherGameTextXml.GetInstance.GetGameTextData(1686);
                MemMultiDrop.SetActive(false);
                MemState = eSortTabState.LEVEL_DESCENDING;
                this.SortList();
            }
        }

        private void Sort()
        {
            switch (MemState)
            {
                case eSortTabState.RANK_DESCENDING:
                    MemSoldierBar.Sort(new Comparison<CMyFriendData>(this.Sort_Rank));
                    break;
                case eSortTabState.LEVEL_DESCENDING:
                    MemSoldierBar.Sort(new Comparison<CMyFriendData>(this.Sort_Level));
                    break;
            }
            MemScrollView.ReSelectData(MemSoldierBar.Count);
        }

        /// <summary>
        /// Rebuilds rather than re-sorting in place, so friends whose wait ended since the last
        /// pass move into the free group. Only the free group is sorted by MemState; the waiting
        /// group is appended by boss time.
        /// </summary>
        private void SortList()
        {
            MemSoldierBar.Clear();
            foreach (CMyFriendData friend in CMessengerManager.GetInstance.MemFriendList)
            {
                long remain = friend.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                if (0L < remain)
                {
                    continue;
                }
                MemSoldierBar.Add(friend);
            }
            switch (MemState)
            {
                case eSortTabState.RANK_DESCENDING:
                    MemSoldierBar.Sort(new Comparison<CMyFriendData>(this.Sort_Rank));
                    break;
                case eSortTabState.LEVEL_DESCENDING:
                    MemSoldierBar.Sort(new Comparison<CMyFriendData>(this.Sort_Level));
                    break;
            }
            List<CMyFriendData> list = new List<CMyFriendData>();
            foreach (CMyFriendData friend in CMessengerManager.GetInstance.MemFriendList)
            {
                long remain = friend.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                if (0L < remain)
                {
                    list.Add(friend);
                }
            }
            IEnumerable<CMyFriendData> waiting = from p in list
                                                 orderby p.MemFriendBossTime
                                                 select p;
            foreach (CMyFriendData friend in waiting)
            {
                MemSoldierBar.Add(friend);
            }
            MemScrollView.ReSelectData(MemSoldierBar.Count);
        }

        /// <summary>
        /// Orders by total mercenary rank descending, then by combined level (mercenary levels plus
        /// the friend's own level) descending, then by nickname through string.Compare. For
        /// example, rank sums 5 and 7 return 1, so the friend with 7 comes first. Every
        /// MercenaryList entry and its MemMercenary are read.
        /// </summary>
        private int Sort_Rank(CMyFriendData a, CMyFriendData b)
        {
            int levelA = 0;
            int levelB = 0;
            int leaderA = 0;
            int leaderB = 0;
            for (int i = 0; i < a.MercenaryList.Count; i++)
            {
                levelA += a.MercenaryList[i].MemLevel;
            }
            for (int i = 0; i < b.MercenaryList.Count; i++)
            {
                levelB += b.MercenaryList[i].MemLevel;
            }
            leaderA = a.MemFriendLevel;
            leaderB = b.MemFriendLevel;
            levelA += leaderA;
            levelB += leaderB;
            int rankA = 0;
            int rankB = 0;
            for (int i = 0; i < a.MercenaryList.Count; i++)
            {
                rankA += (int)a.MercenaryList[i].MemMercenary.MemRank;
            }
            for (int i = 0; i < b.MercenaryList.Count; i++)
            {
                rankB += (int)b.MercenaryList[i].MemMercenary.MemRank;
            }
            if (rankA < rankB)
            {
                return 1;
            }
            if (rankA == rankB)
            {
                if (levelA < levelB)
                {
                    return 1;
                }
                if (levelA == levelB)
                {
                    return string.Compare(a.MemFriendNick, b.MemFriendNick);
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Same keys as Sort_Rank in the other order: combined level descending, then rank sum
        /// descending, then nickname. For example, levels 40 and 40 with rank sums 9 and 6 return
        /// -1, which keeps a ahead.
        /// </summary>
        private int Sort_Level(CMyFriendData a, CMyFriendData b)
        {
            int levelA = 0;
            int levelB = 0;
            int leaderA = 0;
            int leaderB = 0;
            leaderA = a.MemFriendLevel;
            leaderB = b.MemFriendLevel;
            for (int i = 0; i < a.MercenaryList.Count; i++)
            {
                levelA += a.MercenaryList[i].MemLevel;
            }
            for (int i = 0; i < b.MercenaryList.Count; i++)
            {
                levelB += b.MercenaryList[i].MemLevel;
            }
            levelA += leaderA;
            levelB += leaderB;
            int rankA = 0;
            int rankB = 0;
            for (int i = 0; i < a.MercenaryList.Count; i++)
            {
                rankA += (int)a.MercenaryList[i].MemMercenary.MemRank;
            }
            for (int i = 0; i < b.MercenaryList.Count; i++)
            {
                rankB += (int)b.MercenaryList[i].MemMercenary.MemRank;
            }
            if (levelA < levelB)
            {
                return 1;
            }
            if (levelA == levelB)
            {
                if (rankA < rankB)
                {
                    return 1;
                }
                if (rankA == rankB)
                {
                    return string.Compare(a.MemFriendNick, b.MemFriendNick);
                }
                return -1;
            }
            return -1;
        }
    }
}
