/*
 * Runs the main screen's top-right menu panel. Init looks up each button by its child path, sets
 * its label from a game text id and wires most clicks to DungeonDelegate, which picks an action by
 * the clicked object's name. Open refreshes the badges, the first-pay event button and the
 * bonus-card countdown from the player and world-boss managers. Update runs each frame to toggle
 * the boss icon effect, finish lock-removal tweens, tick the bonus-card countdown and show the
 * time to the next mission step. Close clears the lock state and destroys the finger pointer, so
 * Open has to find the lock objects again before any lock effect can start.
 */
using UnityEngine;
using System;
using System.Linq;
using AsyncSocketSampleApp;


namespace ObleBex
{
    public class CGUIMainTopRight : INGUIWin
    {

        public TweenPosition	MemAni          = null;
        public bool             MemViewWindow	= false;
        private UIButton MemDungeon;
        private UIButton MemWorldBoss;
        private UILabel MemWorldBossRwdCnt;
        private UIButton MemNormalDungeon;
        private UIButton MemPvP;
        private GameObject MemLockPvP;
        private GameObject MemLockTower;
        public bool MemIsmailboxopen = false;
        /// <summary>
        /// True while the PvP lock's fade and scale tweens play; Update watches the alpha and calls
        /// LockPvPEftEnd when it reaches zero.
        /// </summary>
        private bool MemLockPvPEft = false;
        private bool MemLockTowerEft = false;
        private GameObject MemWorldBossEffect = null;
        private GameObject MemWorldBossEffect2 = null;
        private GameObject MemFinger = null;


        GameObject MemHotEventDungeon;
        GameObject MemHotEventTower;

        GameObject MemEventInfo;

        GameObject MemMission;
        GameObject MemMissionNew;
        UILabel MemMissionTimeValue;

        GameObject MemAttendance;

        GameObject MemAccrueCashEventNew;

        UILabel Mem30BonusCardRemainDay;
        /// <summary>
        /// Earliest time the event list may be requested again. It starts at DateTime.MinValue, so
        /// the first EventInfo click always sends a request.
        /// </summary>
        DateTime MemSendRequestInfoTime;

        GameObject MemEvent;

        public CGUIMiniMap MemMiniMap = new CGUIMiniMap();

        public override void Init()
        {
            base.Init();

            // Fixed local position for the panel inside its parent, applied once on Init.
            MemWin.transform.localPosition = new Vector3(641f, 361f, 0);


            // Each FindChild path must match the prefab hierarchy. A missing child returns null,
            // and the chained GetComponent or text call then throws and stops the rest of Init.
            MemWorldBoss = MemWin.transform.FindChild("WorldBoss").GetComponent<UIButton>();
            MemWorldBoss.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1789);
            // Every button wired to DungeonDelegate is told apart only by its GameObject name.
            // Renaming a child in the prefab leaves it clickable but doing nothing.
            UIEventListener.Get(MemWorldBoss.gameObject).onClick = DungeonDelegate;

            MemWorldBossRwdCnt = MemWin.transform.FindChild("WorldBoss/NewCount").GetComponent<UILabel>();

            MemDungeon = MemWin.transform.FindChild("Tower").GetComponent<UIButton>();
            MemDungeon.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1790);
            UIEventListener.Get(MemDungeon.gameObject).onClick = DungeonDelegate;

            MemHotEventTower = MemDungeon.transform.FindChild("HotEvent").gameObject;
            MemHotEventTower.SetActive(false);

            MemNormalDungeon = MemWin.transform.FindChild("Dungeon").GetComponent<UIButton>();
            MemNormalDungeon.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1791);
            UIEventListener.Get(MemNormalDungeon.gameObject).onClick = DungeonDelegate;

            MemHotEventDungeon = MemNormalDungeon.transform.FindChild("HotEvent").gameObject;
            MemHotEventDungeon.SetActive(false);

            MemPvP = MemWin.transform.FindChild("PvP").GetComponent<UIButton>();
            MemPvP.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1792);
            UIEventListener.Get(MemPvP.gameObject).onClick = DungeonDelegate;

            MemWorldBossEffect = MemWin.transform.FindChild("hfx-ui-bossicon01").gameObject;
            MemWorldBossEffect2 = MemWin.transform.FindChild("hfx-ui-bossicon01_i").gameObject;


            MemLockPvP = MemWin.transform.FindChild("PvPLock").gameObject;
            MemLockTower = MemWin.transform.FindChild("TowerLock").gameObject;

            // The boxed parameter tells LockEvent which lock was tapped: 1 for the tower and 2 for
            // PvP.
            UIEventListener.Get(MemLockTower.gameObject).onClick = LockEvent;
            UIEventListener.Get(MemLockTower.gameObject).parameter = 1;

            UIEventListener.Get(MemLockPvP.gameObject).onClick = LockEvent;
            UIEventListener.Get(MemLockPvP.gameObject).parameter = 2;


            MemEventInfo = MemWin.transform.FindChild("EventInfo").gameObject;
            MemEventInfo.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(407);
            UIEventListener.Get(MemEventInfo).onClick = DungeonDelegate;

            MemMission = MemWin.transform.FindChild("Mission").gameObject;
            MemMission.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1841);
            UIEventListener.Get(MemMission).onClick = DungeonDelegate;

            MemMissionNew = MemWin.transform.FindChild("Mission/New").gameObject;
            MemMissionTimeValue = MemWin.transform.FindChild("Mission/Time").GetComponent<UILabel>();

            MemAttendance = MemWin.transform.FindChild("Attendance").gameObject;
            MemAttendance.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1550);
            UIEventListener.Get(MemAttendance).onClick = DungeonDelegate;

            MemWin.transform.FindChild("30BonusCard/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(214);
            UIEventListener.Get(MemWin.transform.FindChild("30BonusCard").gameObject).onClick = DungeonDelegate;
            Mem30BonusCardRemainDay = MemWin.transform.FindChild("30BonusCard/Day").GetComponent<UILabel>();

            MemEvent = MemWin.transform.FindChild("AccrueCashEvent").gameObject;
            MemAccrueCashEventNew = MemEvent.transform.FindChild("New").gameObject;
            MemEvent.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(408);
            UIEventListener.Get(MemEvent).onClick = DungeonDelegate;

            // Velrovo_Home is the only button here that does not go through DungeonDelegate.
            UIEventListener.Get(MemWin.transform.FindChild("Velrovo_Home").gameObject).onClick = ClickVelrovoHome;
        }

        private void ClickVelrovoHome(GameObject go, object data_)
        {
            Singleton<GPGSMng>.INSTANCE.test();
        }

        private void LockEvent(GameObject obj_, object para_)
        {
            // Unboxes the parameter set in Init. Any value other than 1 falls to the PvP message,
            // which differs only in its body text id (921 instead of 914).
            if ((int)para_ == 1)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(914),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                    string.Empty, ePopUpWhere.NONE, null);
            }
            else
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(921),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                    string.Empty, ePopUpWhere.NONE, null);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            base.Open();

            // EftRelese, run from Close, sets both lock fields to null, so they are looked up
            // again here before LockPvPEftStart or LockTowerEftStart can use them.
            MemLockPvP = MemWin.transform.FindChild("PvPLock").gameObject;
            MemLockTower = MemWin.transform.FindChild("TowerLock").gameObject;

            SetEvent();

            // Each badge shows only when the player manager reports a count above zero.
            SetNewMissionReward(CPlayerManager.GetInstance.GetTotalSpecialRewardNewCnt > 0);
            SetNewAccrueCashEvent(CPlayerManager.GetInstance.GetTotalSpecialRewardTwoNewCnt > 0);

            SetWorldBossRwdCnt(CWorldBossManager.GetInstance.MemBossRoomRewardCnt);

            SetHotEvent();


            // State 2 is the value Update writes once the countdown runs out; while it holds, the
            // day label stays hidden.
            if (CPlayerManager.GetInstance.Mem30BonusCardState == 2)
                Mem30BonusCardRemainDay.gameObject.SetActive(false);
            else
            {
                Mem30BonusCardRemainDay.gameObject.SetActive(true);
                Mem30BonusCardRemainDay.text = Comp30BonusCardTime();
            }
        }

        public override void Close()
        {

            base.Close();

            EftRelese();


        }

        string Comp30BonusCardTime()
        {
            // Remaining ticks are the expiry minus the local clock plus MemCompTick, the same
            // correction Update applies to the world-boss time.
            TimeSpan t = new TimeSpan(CPlayerManager.GetInstance.Mem30BonusCardExpireTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks);
            if (t.Ticks<=0)
            {
                // An empty string marks expiry; Update checks for it to switch the card to state
                // 2.
                return string.Empty;
            }

            // Picks the largest unit that is at least 1. For 1 day 5 hours, TotalDays is 1.2, so
            // day is 1 and text 209 gets "1". For 2 h 30 m, day is 0 and hour is 2, so text 210
            // gets "2".
            byte day = (byte)t.TotalDays;

            if (0 < day)
                return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(209), day.ToString());

            byte hour = (byte)t.TotalHours;

            if (0 < hour)
                return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(210), hour.ToString());

            byte min = (byte)t.TotalMinutes;

            // Below one hour, t.Minutes equals the whole minute count. With under a minute left,
            // the label still shows "1" in the minute format.
            if (0 < min)
                return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(220), t.Minutes.ToString());

            return string.Format(COtherGameTextXml.GetInstance.GetGameTextData(220), "1");
        }

        public void EftRelese()
        {
            // Clearing the flags first keeps Update from ending an effect on a lock object that is
            // about to be released.
            MemLockPvPEft = false;
            MemLockTowerEft = false;
            MemLockPvP = null;
            MemLockTower = null;
            DestroyFinger();
        }

        public override void Update()
        {

            if (null != MemWorldBossEffect && null != MemWorldBossEffect2)
            {
                // The value stays positive while the boss-room time lies ahead of the corrected
                // clock, so the two icon effects show only until then.
                long chkTime = CWorldBossManager.GetInstance.LastBossRoomTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                OnOffWorldBossEffect(0 < chkTime);
            }

            // The lock effect ends the first frame its TweenAlpha value reaches zero or below.
            if (MemLockPvPEft && null != MemLockPvP && 0 >= MemLockPvP.GetComponent<TweenAlpha>().value)
            {
                LockPvPEftEnd();


            }

            if (MemLockTowerEft && null != MemLockTower && 0 >= MemLockTower.GetComponent<TweenAlpha>().value)
            {
                LockTowerEftEnd();

            }

            // The countdown is recomputed every frame, but only while the label is active in the
            // hierarchy.
            if (null != Mem30BonusCardRemainDay)
            {
                if (Mem30BonusCardRemainDay.gameObject.activeInHierarchy)
                {

                    Mem30BonusCardRemainDay.text = Comp30BonusCardTime(); ;

                    if (string.IsNullOrEmpty(Mem30BonusCardRemainDay.text))
                    {
                        // On expiry, state 2 and a check count of 1 are written to the player
                        // manager. Open and Update30BonusCardRemainDay then keep the label hidden.
                        CPlayerManager.GetInstance.Mem30BonusCardCheckCount = 1;
                        CPlayerManager.GetInstance.Mem30BonusCardState = 2;
                        Mem30BonusCardRemainDay.gameObject.SetActive(false);
                    }

                }
            }

            if (null != MemMissionTimeValue)
            {
                // Minutes since MemConnetUpdateTime, added to the stored MemConnetTime, give the
                // total connected minutes compared with the mission steps.
                TimeSpan ref2 = new TimeSpan(DateTime.Now.Ticks - CPlayerManager.GetInstance.MyPlayerData.MemConnetUpdateTime);
                int totalMin = (int)ref2.TotalMinutes;
                int realMin = totalMin + CPlayerManager.GetInstance.MyPlayerData.MemConnetTime;

                // Connected-minute thresholds; the first one above realMin is the next step
                // counted down to.
                int[] checkMin = new int[] { 1, 3, 5, 10, 20, 30, 45, 60 };

                int min = 0;
                int sec = 0;

                for (int i = 0; i < checkMin.Length; i++)
                {
                    // For example, realMin 7 makes 10 the next step, 3 minutes away. If ref2.Seconds
                    // is 15, 2:45 remains and the label shows "02:45". The remainder is never 0
                    // here, because Seconds is 0 to 59.
                    if (realMin < checkMin[i])
                    {
                        int remain = (checkMin[i] - realMin) * 60 - ref2.Seconds;
                        min = remain / 60;
                        sec = remain % 60;

                        break;
                    }
                }

                // When realMin is 60 or more, no threshold matches, min and sec stay 0 and the
                // label is cleared.
                if (0 == min && 0 == sec)
                {

                    MemMissionTimeValue.text = string.Empty;
                }
                else
                {
                    MemMissionTimeValue.text = string.Format("{0:00}:{1:00}", min, sec);
                }
            }

        }

        /// <summary>
        /// Repeats the bonus-card logic at the end of Open so other code can refresh the label
        /// without reopening the panel.
        /// </summary>
        public void Update30BonusCardRemainDay()
        {
            if (CPlayerManager.GetInstance.Mem30BonusCardState == 2)
                Mem30BonusCardRemainDay.gameObject.SetActive(false);
            else
            {
                Mem30BonusCardRemainDay.gameObject.SetActive(true);
                Mem30BonusCardRemainDay.text = Comp30BonusCardTime();
            }
        }

        /// <summary>
        /// Assumes both effect objects exist; Update checks them for null before calling.
        /// </summary>
        public void OnOffWorldBossEffect(bool value_)
        {
            MemWorldBossEffect.SetActive(value_);
            MemWorldBossEffect2.SetActive(value_);
        }

        /// <summary>
        /// Hides both hot-event markers; nothing in this class turns them on.
        /// </summary>
        public void SetHotEvent()
        {
            MemHotEventTower.SetActive(false);
            MemHotEventDungeon.SetActive(false);
        }

        void FingerLoad(Vector3 vec_, float rotate_)
        {
            // The finger is created once and reused. Later calls only move and rotate it until
            // DestroyFinger releases it.
            if (null == MemFinger)
                MemFinger = GameObject.Instantiate(Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-finger01")) as GameObject;


            // The finger goes under the child of UI camera 5 that has the same name as this
            // panel's parent, so the position from ParentVector is read in that space. The camera
            // depth is raised to 15 on each call.
            Camera cam = CNGUIMngr.GetInstance.GetUICamera(5);
            cam.depth = 15;
            MemFinger.transform.parent = cam.transform.FindChild(MemWin.transform.parent.name);
            MemFinger.transform.localScale = new Vector3(300, 300, 1);
            MemFinger.transform.eulerAngles = new Vector3(0, 180, rotate_);
            MemFinger.transform.localPosition = vec_;
        }

        /// <summary>
        /// Reports whether a finger object exists, not whether it is currently active.
        /// </summary>
        public bool GetFingerState()
        {
            if (null == MemFinger)
                return false;

            return true;
        }

        public void SetFingerActive(bool state_)
        {
            if (null == MemFinger)
                return;

            MemFinger.SetActive(state_);
        }

        public void DestroyFinger()
        {
            if (null != MemFinger)
            {
                GameObject.Destroy(MemFinger);
            }

            // Clearing the field makes the next FingerLoad create a new instance.
            MemFinger = null;
        }

        /// <summary>
        /// Order matters: hide the lock, rewind both tweens so a later start plays from the start,
        /// clear the flag so Update stops calling this, then point the finger at the PvP button,
        /// rotated -44 degrees.
        /// </summary>
        void LockPvPEftEnd()
        {
            LockPvPOff();
            MemLockPvP.GetComponent<TweenAlpha>().ResetToBeginning();
            MemLockPvP.GetComponent<TweenScale>().ResetToBeginning();
            MemLockPvPEft = false;
            FingerLoad(ParentVector(MemPvP.gameObject), -44);
        }

        /// <summary>
        /// Needs MemLockPvP to be set, meaning after Open and before Close, since EftRelese sets it
        /// to null.
        /// </summary>
        public void LockPvPEftStart()
        {
            MemLockPvPEft = true;
            MemLockPvP.GetComponent<TweenAlpha>().PlayForward();
            MemLockPvP.GetComponent<TweenScale>().PlayForward();
        }

        public void LockPvPOff()
        {
            MemLockPvP.SetActive(false);
            MemPvP.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            // Restores full white on the background and the orange label colour (232, 144, 63)
            // that marks an unlocked button.
            MemPvP.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(232.0f / 255.0f, 144.0f / 255.0f, 63.0f / 255.0f);
        }

        public void LockTowerEftStart()
        {

            MemLockTowerEft = true;
            MemLockTower.GetComponent<TweenAlpha>().PlayForward();
            MemLockTower.GetComponent<TweenScale>().PlayForward();
        }

        void LockTowerEftEnd()
        {
            LockTowerOff();
            MemLockTower.GetComponent<TweenAlpha>().ResetToBeginning();
            MemLockTower.GetComponent<TweenScale>().ResetToBeginning();
            MemLockTowerEft = false;
            // Same sequence as LockPvPEftEnd, but the finger points at the tower button with no
            // rotation.
            FingerLoad(ParentVector(MemDungeon.gameObject), 0);
        }

        public void LockTowerOff()
        {
            MemLockTower.SetActive(false);
            MemDungeon.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            MemDungeon.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(232.0f / 255.0f, 144.0f / 255.0f, 63.0f / 255.0f);
        }

        /// <summary>
        /// Adds up local x and y from the target up to, and including, the first ancestor whose
        /// name contains "Win". A button at (10, 20) under a group at (100, -50) under a Win at
        /// (641, 361) gives (751, 331). Scale and rotation are ignored, and such an ancestor must
        /// exist.
        /// </summary>
        Vector3 ParentVector(GameObject target_)
        {
            float sum_x = target_.transform.localPosition.x;
            float sum_y = target_.transform.localPosition.y;
            Transform root = target_.transform.parent;
            while (false == root.name.Contains("Win"))
            {
                sum_x += root.localPosition.x;
                sum_y += root.localPosition.y;
                root = root.transform.parent;
            }

            sum_x += root.localPosition.x;
            sum_y += root.localPosition.y;

            return new Vector3(sum_x, sum_y, 0);
        }

        public void OpenNormalDungeon()
        {

            CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST;

            // chkid becomes the largest first NextID among all opened maps, which is the map
            // searched for in the page grid below.
            int chkid = 0;
            foreach (uint key in CMapDataManager.GetInstance.MemOpenMapList.Keys)
            {
                if (chkid < CMapDataManager.GetInstance.MemMiniMapInfo[key].NextID[0])
                {
                    chkid = CMapDataManager.GetInstance.MemMiniMapInfo[key].NextID[0];
                }
            }

            // Each page holds a 3 by 6 grid of map ids. The break leaves only the inner loop, so
            // scanning goes on and the last page that holds chkid becomes the current page.
            for (int iCnt = 0; iCnt < CDungeonIconData.GetInstance.MemDunCntList.Count; iCnt++)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        uint mapid = (uint)CDungeonIconData.GetInstance.MemDunCntList[iCnt].DunPosList[i][j];
                        if (0 < mapid && (uint)chkid == mapid)
                        {
                            CMapDataManager.GetInstance.MemNowDunPage = iCnt;
                            break;
                        }
                    }
                }
            }

            // If the field window is already showing during a game frame, it is not opened again.
            // The page index above has still been updated.
            if (null != CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"].MemWin && CFrameManager.GetInstance.CurrentFrame is CFrameGame && CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"].MemWin.activeSelf)
            {
                return;
            }

            CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
            CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
        }

        void DungeonDelegate(GameObject obj_, object data_)
        {
            // While MemTownNonTouchUI is set, every button handled here ignores clicks.
            if (CRankBattleManager.GetInstance.MemTownNonTouchUI)
            {
                return;
            }
            else
            {
                if (obj_.name == "Tower")
                {
                    // Tower, WorldBoss and PvP stay inactive until the player's tutorial progress
                    // reaches TUTORIAL_10.
                    if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial<CTutorialMng.TUTORIAL_CHECK.TUTORIAL_10)
                    {
                        return;
                    }
                    CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST;

                    CUITowerOfGhostsMgr.GetInstance.Open();
                }

                if (obj_.name == "Dungeon")
                {
                    OpenNormalDungeon();
                }

                if (obj_.name == "WorldBoss")
                {
                    if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < CTutorialMng.TUTORIAL_CHECK.TUTORIAL_10)
                    {
                        return;
                    }
                    // Shows the small loading indicator before asking for the world-boss list.
                    CNGUIMngr.GetInstance.OpenSmallLoad();

                    FrmClient.GetInstance.OnWorldBossList();
                    CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.WORLDBOSS;
                }

                if (obj_.name == "PvP")
                {
                    if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial < CTutorialMng.TUTORIAL_CHECK.TUTORIAL_10)
                    {
                        return;
                    }

                    CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.RANKBATTLE;
                    FrmClient.GetInstance.RankingServerCheck();

                }

                if (obj_.name.Equals("EventInfo"))
                {
                    // CompareTo returns 1 when now is later than the stored time. A new event list
                    // is requested at most once every 10 minutes; between requests the popup opens
                    // without one.
                    if (DateTime.Now.CompareTo(MemSendRequestInfoTime) == 1)
                    {
                        FrmClient.GetInstance.OnSendEventList();
                        MemSendRequestInfoTime = DateTime.Now.AddMinutes(10);
                    }
                    else
                        CNGUIMngr.GetInstance.OpenGUI("EventInfoPopUpWin");
                }

                if (obj_.name.Equals("Mission"))
                {
                    CNGUIMngr.GetInstance.OpenGUI("MissionRewardPopUpWin");
                }

                if (obj_.name.Equals("Attendance"))
                {
                    CNGUIMngr.GetInstance.OpenGUI("AttendanceWin");
                }

                if (obj_.name.Equals("30BonusCard"))
                {
                    CNGUIMngr.GetInstance.OpenGUI("30BonusCardWin");
                }

                if (obj_.name.Equals("AccrueCashEvent"))
                {
                    CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
                    (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.FirstBuy);
                }

            }
        }

        public void SetNewMissionReward(bool IsNewChk_)
        {
            // Either badge object may be unset if Init has not run, so both setters skip quietly.
            if (null == MemMissionNew)
                return;

            MemMissionNew.SetActive(IsNewChk_);
        }

        public void SetNewAccrueCashEvent(bool IsNewChk_)
        {
            if (null == MemAccrueCashEventNew)
                return;

            MemAccrueCashEventNew.SetActive(IsNewChk_);
        }

        public void SetWorldBossRwdCnt(int cnt_)
        {

            // A count of zero or less hides the reward badge instead of showing "0".
            if (0 < cnt_)
            {
                MemWorldBossRwdCnt.gameObject.SetActive(true);
                MemWorldBossRwdCnt.text = cnt_.ToString();
            }
            else
            {
                MemWorldBossRwdCnt.gameObject.SetActive(false);
            }
        }

        public void SetEvent()
        {
            // The event button shows, with its sprite set, only when the billing event list
            // contains EVENT_FIRST_PAY; otherwise it is hidden.
            if (CPlayerManager.GetInstance.MemBillingEventTypeList.FindIndex(p => p == eEVENT_TYPE.EVENT_FIRST_PAY) != -1)
            {
                MemEvent.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "Main_Menu_Event";
                MemEvent.SetActive(true);
                return;
            }
            else
                MemEvent.SetActive(false);
        }

        public GameObject GetNormalDungeon()
        {
            return MemNormalDungeon.gameObject;
        }
    }
}
