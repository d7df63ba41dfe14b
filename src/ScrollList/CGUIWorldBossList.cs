/*
 * Fills one row of a world boss list and keeps its countdown moving. SetData binds child widgets
 * once through FindObject and looks up the boss's monster data from its type and level. It then
 * fills HP, icon, names and levels in one of two modes: a reward mode when MemDirection is set, or
 * an entry mode that shows a timer and reflects the room's live, dead or release state on the OK
 * button. The OK and record buttons carry the row's CWorldBossData as their event parameter.
 * Update redraws the timer each frame from the saved data through PointTimer, which turns the
 * stored end tick into an hours:minutes:seconds string.
 */
using System;
using ObleBex;

namespace ScrollList
{
    public class CGUIWorldBossList : cUIScrollListBase
    {
        private UnityEngine.GameObject ThisObj;
        private UISprite MemBossHp;
        private UILabel MemBossHptext;
        private UITexture MemBossTexture;
        private UILabel MemBossLevel;
        private UILabel MemBossName;
        private UILabel MemBossTitle;
        private UILabel MemBossLastFinishUser;
        private UIButton MemOkBtn;
        private UnityEngine.GameObject MemOkTypeEnd;
        private UnityEngine.GameObject MemOkTypeEnter;
        private UnityEngine.GameObject MemOkTypeReward;
        private UIButton MemRecordBtn;
        private UILabel MemUserLevel;
        private UILabel MemUserName;
        private UILabel MemTimeName;
        private UILabel MemTimeText;
        /// <summary>
        /// Seconds accumulated since Update last lowered the saved end time.
        /// </summary>
        private float MemTime = 0.0f;
        /// <summary>
        /// Data from the latest SetData; Update reads it only after SetData has bound MemTimeText,
        /// so it is set by then.
        /// </summary>
        private CWorldBossData MemDataSave;
        private CMonsterData MemMonData;

        public CGUIWorldBossList() { }

        public void SetData(int index_, UIEventListener.VoidDelegate recorddelegate_, UIEventListener.VoidDelegate clickdelegate_, UIEventListener.VoidDelegate rewarddelegate_, CWorldBossData data_)
        {
            // Widgets are looked up only on the first call; later calls on the same row reuse the
            // cached references.
            if (ThisObj == null)
            {
                FindObject();
            }

            MemDataSave = data_;

            // The monster data ID comes from boss type and level, and max HP, icon and name are
            // all read from that monster data.
            int id = CWorldBossManager.GetInstance.GetBossLevel(data_.MemData.bosstype, data_.MemData.level);
            MemMonData = COtherXMLParser.GetInstance.GetMonsterData(id);

            float hp = 0.0f;
            // Reward mode reads HP from bosshp, hides the timer and wires OK to rewarddelegate_;
            // entry mode reads ihp, shows the timer and wires OK to clickdelegate_.
            if (data_.MemDirection)
            {
                hp = data_.MemData.bosshp;

                // Negative HP is clamped to 0 so the bar never drops below empty; the fill is
                // current over max, e.g. 2500 of 10000 gives 0.25 and the text "2500/10000".
                if (hp < 0) hp = 0;

                MemBossHp.fillAmount = hp / MemMonData.MemHp;
                MemBossHptext.text = hp + "/" + MemMonData.MemHp;
                MemBossTexture.sellectTextureNum = MemMonData.MemIconNum;
                MemBossLevel.text = "Lv." + data_.MemData.level.ToString();
                MemBossName.text = MemMonData.MemName;
                // Any battle entry matching the owner by character key or nickname sets the level
                // label; with several matches the last one wins.
                foreach (stDamageInfo info in data_.MemData.battlelist)
                {
                    if (info.charpk == data_.MemData.charpk ||
                        info.nick == data_.MemData.ownernick)
                    {
                        MemUserLevel.text = "Lv." + info.level.ToString();
                    }
                }
                MemUserName.text = data_.MemData.ownernick;
                MemTimeName.gameObject.SetActive(false);
                MemTimeText.gameObject.SetActive(false);

                UIEventListener.Get(MemOkBtn.gameObject).onClick = rewarddelegate_;
                UIEventListener.Get(MemOkBtn.gameObject).parameter = data_;
            }

            else
            {
                hp = data_.MemData.ihp;

                if (hp < 0) hp = 0;

                MemBossHp.fillAmount = hp / MemMonData.MemHp;
                MemBossHptext.text = hp + "/" + MemMonData.MemHp;
                MemBossTexture.sellectTextureNum = MemMonData.MemIconNum;
                MemBossLevel.text = "Lv." + data_.MemData.level.ToString();
                MemBossName.text = MemMonData.MemName;
                MemUserName.text = data_.MemData.ownernick;
                // Entry mode first shows the local player's level, and a matching battle entry
                // then overrides it.
                MemUserLevel.text = "Lv." + CPlayerManager.GetInstance.MyPlayerData.GetLevel();
                foreach (stDamageInfo info in data_.MemData.battlelist)
                {
                    if (info.charpk == data_.MemData.charpk ||
                        info.nick == data_.MemData.ownernick)
                    {
                        MemUserLevel.text = "Lv." + info.level.ToString();
                    }
                }
                MemTimeName.gameObject.SetActive(true);
                MemTimeText.gameObject.SetActive(true);
                MemTimeText.text = PointTimer(MemDataSave.MemData.endtime);

                UIEventListener.Get(MemOkBtn.gameObject).onClick = clickdelegate_;
                UIEventListener.Get(MemOkBtn.gameObject).parameter = data_;
            }

            UIEventListener.Get(MemRecordBtn.gameObject).onClick = recorddelegate_;
            UIEventListener.Get(MemRecordBtn.gameObject).parameter = data_;

            // NUL characters are stripped from the killer nickname before it is joined to the
            // caption.
            string lastinfo = data_.MemData.killnick.Replace("\0", string.Empty);
            // Reward mode returns here with the reward face showing and the button clickable, so
            // the room-state switch below is not applied.
            if (data_.MemDirection)
            {
                MemOkBtn.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                MemOkTypeReward.SetActive(true);
                MemOkTypeEnter.SetActive(false);
                MemBossLastFinishUser.text = lastinfo + COtherGameTextXml.GetInstance.GetGameTextData(1272);
                return;
            }

            // The room state sets the button face: live shows the enter face and stays clickable;
            // dead and release hide the timer, show the Block overlay, which sits under Type_enter
            // and so needs that face active too, and disable the collider so the button takes no
            // clicks.
            switch (data_.MemData.isdeadtype)
            {
                case BOSSROONCDITN_TYPE.BOSSROONCDITN_LIVE:
                    {
                        MemOkTypeReward.SetActive(false);
                        MemOkTypeEnd.SetActive(false);
                        MemOkTypeEnter.SetActive(true);
                        MemOkBtn.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                        MemBossLastFinishUser.text = string.Empty;

                        break;
                    }
                case BOSSROONCDITN_TYPE.BOSSROONCDITN_DEAD:
                    {
                        MemTimeName.gameObject.SetActive(false);
                        MemTimeText.gameObject.SetActive(false);
                        MemOkTypeReward.SetActive(false);
                        MemOkTypeEnd.SetActive(true);
                        MemOkTypeEnter.SetActive(true);
                        MemOkBtn.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                        MemBossLastFinishUser.text = lastinfo + COtherGameTextXml.GetInstance.GetGameTextData(1272);

                        break;
                    }
                case BOSSROONCDITN_TYPE.BOSSROONCDITN_RELEASE:
                    {
                        MemTimeName.gameObject.SetActive(false);
                        MemTimeText.gameObject.SetActive(false);
                        MemOkTypeReward.SetActive(false);
                        MemOkTypeEnd.SetActive(true);
                        MemOkTypeEnter.SetActive(true);
                        MemOkBtn.GetComponent<UnityEngine.BoxCollider>().enabled = false;

                        // hp here is the clamped value from above, so a negative HP also counts as
                        // 0 and shows the killer's name.
                        if (hp == 0.0f)
                        {
                            MemBossLastFinishUser.text = lastinfo + COtherGameTextXml.GetInstance.GetGameTextData(1272);
                        }

                        else
                        {
                            MemBossLastFinishUser.text = COtherGameTextXml.GetInstance.GetGameTextData(1042);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Caches the row's widgets by child path and writes the fixed captions from game text
        /// once; each path must exist in the row's hierarchy, because Find returns null otherwise.
        /// </summary>
        private void FindObject()
        {
            ThisObj = this.gameObject;

            MemBossHp = ThisObj.transform.Find("BossHp/hp").GetComponent<UISprite>();
            MemBossHptext = ThisObj.transform.Find("BossHp/text").GetComponent<UILabel>();
            MemBossTexture = ThisObj.transform.Find("BossInfo/tex_Char").GetComponent<UITexture>();
            MemBossLevel = ThisObj.transform.Find("bosslevel").GetComponent<UILabel>();
            MemBossName = ThisObj.transform.Find("bossname").GetComponent<UILabel>();
            MemBossTitle = ThisObj.transform.Find("bosstitle").GetComponent<UILabel>();
            MemBossTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1676);
            MemBossLastFinishUser = ThisObj.transform.Find("lastfinishuser").GetComponent<UILabel>();
            MemOkBtn = ThisObj.transform.Find("OkBtn").GetComponent<UIButton>();
            MemOkTypeEnd = ThisObj.transform.Find("OkBtn/Type_enter/Block").gameObject;
            MemOkTypeEnter = ThisObj.transform.Find("OkBtn/Type_enter").gameObject;
            MemOkTypeEnter.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1936);
            MemOkTypeReward = ThisObj.transform.Find("OkBtn/Type_reward").gameObject;
            MemOkTypeReward.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1937);
            MemRecordBtn = ThisObj.transform.Find("RecordBtn").GetComponent<UIButton>();
            MemRecordBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1935);
            MemUserLevel = ThisObj.transform.Find("userlevel").GetComponent<UILabel>();
            MemUserName = ThisObj.transform.Find("username").GetComponent<UILabel>();
            MemTimeName = ThisObj.transform.Find("text").GetComponent<UILabel>();
            MemTimeName.text = COtherGameTextXml.GetInstance.GetGameTextData(1934);
            MemTimeText = ThisObj.transform.Find("time").GetComponent<UILabel>();
        }

        /// <summary>
        /// Does nothing until the widgets are bound. Each frame it redraws the countdown; once a
        /// second's worth of deltaTime has built up it lowers the saved end time by 1 and restarts
        /// the count.
        /// </summary>
        public override void Update()
        {
            if (MemTimeText == null)
            {
                return;
            }

            MemTimeText.text = PointTimer(MemDataSave.MemData.endtime);
            if (MemTime < 1.0f)
            {
                MemTime += UnityEngine.Time.deltaTime;
            }

            else
            {
                MemDataSave.MemData.endtime -= 1;
                MemTime = 0.0f;
            }
        }

        /// <summary>
        /// Remaining time is the end tick minus the current tick plus the player's MemCompTick
        /// offset, in 100-nanosecond DateTime ticks. Zero or less gives "00:00:00". Hours come from
        /// TotalHours, so they are not capped at 23; e.g. 27 h 5 min 9 s gives "27:05:09".
        /// </summary>
        public string PointTimer(long time_)
        {
            long diff_tick = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            TimeSpan time_span = TimeSpan.FromTicks(diff_tick);

            if (time_span.TotalSeconds <= 0)
            {
                return "00:00:00";
            }

            int hour = (int)time_span.TotalHours;
            int min = time_span.Minutes;
            int sec = time_span.Seconds;

            return hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
        }
    }
}
