/*
 * Holds the row model for the world boss list and shows a popup with one room's boss HP, portrait,
 * level and name, plus a damage ranking of its battle list. The window's MemData must hold a
 * CWorldBossData before Open runs. Open reads it, looks up monster data from the boss type and
 * level, then calls SetData. SetData fills the labels and rebuilds the ranking that the scroll
 * view rows index into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AsyncSocketSampleApp;
using ScrollList;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// Pairs a room with a flag. CUIWorldBoss.SetData sets MemDirection true only for the rewarded
    /// zero-HP rooms it puts at the top of the list.
    /// </summary>
    public class CWorldBossData
    {
        public bool MemDirection = new bool();
        public stRoomData MemData = new stRoomData();

        public CWorldBossData(bool type_, stRoomData add1_)
        {
            MemDirection = type_;
            MemData = add1_;
        }
    }

    public class CUIWorldBossRecord : INGUIWin
    {
        private List<stDamageInfo> MemRecordData = new List<stDamageInfo>();

        private CWorldBossData MemInputData;

        private UIScrollView2 MemScrollView;
        private UIButton MemOkbtn;
        private UISprite MemBossHp;
        private UILabel MemBossHptext;
        private UITexture MemBossTexture;
        private UILabel MemBossLevel;
        private UILabel MemBossName;

        private CMonsterData MemMonData;

        public CUIWorldBossRecord()
        { }

        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
            base.Init();

            Transform RecordWin = MemWin.transform.FindChild("WorldBoss_Popup");

            #region Title
            UILabel Title = RecordWin.FindChild("Title_Text").GetComponent<UILabel>();
            Title.text = COtherGameTextXml.GetInstance.GetGameTextData(1938);
            #endregion

            MemScrollView = RecordWin.FindChild("Scroll").GetComponent<UIScrollView2>();

            MemOkbtn = RecordWin.FindChild("OK_Btn").GetComponent<UIButton>();
            UILabel OkbtnText = MemOkbtn.transform.FindChild("Label").GetComponent<UILabel>();
            OkbtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1940);
            UIEventListener.Get(MemOkbtn.gameObject).onClick = CloseDelegate;

            MemBossHp = RecordWin.FindChild("BossHp/hp").GetComponent<UISprite>();
            MemBossHptext = RecordWin.FindChild("BossHp/text").GetComponent<UILabel>();

            MemBossTexture = RecordWin.FindChild("BossInfo/tex_Char").GetComponent<UITexture>();
            MemBossLevel = RecordWin.FindChild("BossLevel").GetComponent<UILabel>();
            MemBossName = RecordWin.FindChild("BossName").GetComponent<UILabel>();

        }

        public override void Open()
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            base.Open();

            // MemData must hold a CWorldBossData here, because every later step in Open and
            // SetData reads MemInputData.
            MemInputData = MemData as CWorldBossData;

            // Each row gets its index, the room's charpk, the owner and killer nicknames and the
            // matching damage entry. The lambda reads MemRecordData at call time, so it sees the
            // list that SetData rebuilds next.
            MemScrollView.Init(MemRecordData.Count, (item, index) =>
            {
                var list = item.Target.GetComponent<CGUIWorldBossRecordList>();
                list.SetData(index, MemInputData.MemData.charpk, MemInputData.MemData.ownernick, MemInputData.MemData.killnick, MemRecordData[index]);
            });

            // Monster data must be loaded before SetData, which takes the icon and the name from
            // it.
            int level = CWorldBossManager.GetInstance.GetBossLevel((int)MemInputData.MemData.bosstype, (int)MemInputData.MemData.level);
            MemMonData = COtherXMLParser.GetInstance.GetMonsterData(level);

            SetData();
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
        }

        private void CloseDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        private void SetData()
        {
            MemRecordData.Clear();
            MemRecordData = new List<stDamageInfo>();

            float hp = 0;
            float maxHp = 0;

            // While the world boss is on, HP comes from the manager's last known value instead of
            // the room snapshot. Negative values are clamped to 0 below.
            if (CWorldBossManager.GetInstance.MemWorldBossOn)
            {
                hp = CWorldBossManager.GetInstance.MemLastBossHP;
            }
            else
            {
                hp = MemInputData.MemData.ihp;
            }

            if (hp < 0)
            {
                hp = 0;
            }

            if (MemInputData.MemData.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_REWARD)
            {
                maxHp = CWorldBossManager.GetInstance.GetBossMaxHp((int)MemInputData.MemData.bosstype, (int)MemInputData.MemData.level);
            }
            else
            {
                maxHp = CWorldBossManager.GetInstance.GetBossMaxHp((int)MemInputData.MemData.bosstype, (int)MemInputData.MemData.level);
            }

            // Example: hp 2500 and maxHp 10000 give a quarter-filled bar and the text 2500/10000.
            MemBossHp.fillAmount = hp / maxHp;
            MemBossHptext.text = hp + "/" + maxHp;

            MemBossTexture.sellectTextureNum = MemMonData.MemIconNum;
            MemBossLevel.text = "Lv." + MemInputData.MemData.level.ToString();
            MemBossName.text = MemMonData.MemName;

            List<stDamageInfo> wData = MemInputData.MemData.battlelist;


            // Rows are ranked by damage, highest first. OrderByDescending is stable, so entries
            // with equal damage keep their battlelist order.
            var data = wData.OrderByDescending(p => p.damage);
            foreach (stDamageInfo item in data)
            {
                MemRecordData.Add(item);
                MemScrollView.ReSelectData(MemRecordData.Count);
            }

            // An empty battle list still sizes the scroll view to zero rows.
            if (MemRecordData.Count == 0)
            {
                MemScrollView.ReSelectData(MemRecordData.Count);
            }
        }


        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Update()
        {


        }
    }
}
