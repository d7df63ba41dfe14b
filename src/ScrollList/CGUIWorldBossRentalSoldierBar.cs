/*
 * Binds one scroll row to a friend and handles its pick button. SetData fills the leader portrait
 * and level, the nickname and up to three mercenary slots. It locks the row while the friend's
 * boss wait is positive and shows the button as picked or not from the window's selection flag. A
 * tap adds the friend to or removes it from CWorldBossManager.MemFriendList, up to two. Each
 * change is reported back to the rental window, which toggles its selection map and updates its
 * counter. Update then polls locked rows until their wait ends and unlocks them.
 */
using System;
using ObleBex;

namespace ScrollList
{
    public class CGUIWorldBossRentalSoldierBar : cUIScrollListBase
    {
        private UnityEngine.GameObject ThisObj;
        private UnityEngine.GameObject MemSelect;
        private UnityEngine.GameObject MemBtnObj;
        private UIImagesIcon MemBtn;
        private UnityEngine.GameObject MemBtn_block;
        private UILabel MemBtn_text;
        /// <summary>
        /// Three mercenary slots per row, indexed like MercenaryList.
        /// </summary>
        private UnityEngine.GameObject[] MemSoldier = new UnityEngine.GameObject[3];
        private UILabel[] MemSoldieer_enchant = new UILabel[3];
        private UILabel[] MemSoldier_level = new UILabel[3];
        private UITexture[] MemSoldier_tex = new UITexture[3];
        private UITexture MemLeader_tex;
        private UILabel MemLeader_level;
        private UILabel MemNickName;
        private UISprite MemLock;
        private int MemIndex;
        private CMyFriendData MemData;
        private bool MemIsSelected;
        /// <summary>
        /// True while the row is locked and Update must poll the remaining wait.
        /// </summary>
        private bool MemUpdateOn;
        /// <summary>
        /// Seconds accumulated toward the next per-second step in Update.
        /// </summary>
        private float MemTime;
        
        /// <summary>
        /// Child lookups run only on the first bind, when ThisObj is still null; the row object is
        /// reused for other indices afterwards.
        /// </summary>
        public void SetData(int index_, CMyFriendData data_, bool select_)
        {
            if (ThisObj == null)
            {
                FindObject();
            }
            MemIndex = index_;
            MemData = data_;
            MemIsSelected = select_;
            MemBtn.sellectIconNum = 0;
            long remain = data_.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            // Convert.ToInt64 rounds the fractional minute count to the nearest whole number
            // rather than truncating it.
            long minutes = Convert.ToInt64(new TimeSpan(remain).TotalMinutes);
            // A positive wait locks the row: lock sprite and block overlay shown, button collider
            // off, selection highlight hidden, and polling turned on.
            if (0L < remain)
            {
                MemLock.gameObject.SetActive(true);
                MemBtn_block.SetActive(true);
                if (remain > 0L)
                {
                    if (minutes > 0L)
                    {
                        MemBtn_text.text = remain + COtherGameTextXml.GetInstance.GetGameTextData(1665) + minutes + COtherGameTextXml.GetInstance.GetGameTextData(1778);
                    }
                    else
                    {
                        MemBtn_text.text = remain + COtherGameTextXml.GetInstance.GetGameTextData(1665);
                    }
                }
                else
                {
                    MemBtn_text.text = minutes + COtherGameTextXml.GetInstance.GetGameTextData(1778);
                }
                MemBtnObj.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                MemUpdateOn = true;
                MemSelect.SetActive(false);
            }
            else
            {
                // A free row re-enables the collider and takes its picked or unpicked look from
                // the flag passed in from MemSelects.
                MemLock.gameObject.SetActive(false);
                MemBtn_block.SetActive(false);
                MemBtnObj.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                if (MemIsSelected)
                {
                    MemBtn.sellectIconNum = 1;
                    MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1535);
                    MemSelect.SetActive(true);
                }
                else
                {
                    MemBtn.sellectIconNum = 0;
                    MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
                    MemSelect.SetActive(false);
                }
            }
            UIEventListener.Get(MemBtnObj).onClick = this.BtnDelegate;
            // Maps MemFriendJob to the leader texture index: 3 gives 2, 2 gives 4, 4 gives 3, and
            // any other job uses its own value.
            if (data_.MemFriendJob == 3)
            {
                MemLeader_tex.sellectTextureNum = 2;
            }
            else if (data_.MemFriendJob == 2)
            {
                MemLeader_tex.sellectTextureNum = 4;
            }
            else if (data_.MemFriendJob == 4)
            {
                MemLeader_tex.sellectTextureNum = 3;
            }
            else
            {
                MemLeader_tex.sellectTextureNum = data_.MemFriendJob;
            }
            MemLeader_level.text = "LV." + data_.MemFriendLevel;
            MemNickName.text = data_.MemFriendNick;
            // Slots beyond MercenaryList.Count are hidden; a friend with one mercenary shows only
            // Soldier0.
            for (int i = 0; i < 3; i++)
            {
                if (i < data_.MercenaryList.Count)
                {
                    MemSoldier[i].SetActive(true);
                    MemSoldier_tex[i].sellectTextureNum = (int)data_.MercenaryList[i].MemMercenary.MemTextureNumber;
                    // An enchant of 0 leaves the label blank instead of showing "+0".
                    if (data_.MercenaryList[i].MemEnchant != 0)
                    {
                        MemSoldieer_enchant[i].text = "+" + data_.MercenaryList[i].MemEnchant;
                    }
                    else
                    {
                        MemSoldieer_enchant[i].text = string.Empty;
                    }
                    MemSoldier_level[i].text = "LV." + data_.MercenaryList[i].MemLevel;
                }
                else
                {
                    MemSoldier[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Paths are relative to this row's GameObject and must match the row prefab's hierarchy.
        /// </summary>
        private void FindObject()
        {
            ThisObj = gameObject;
            MemSelect = ThisObj.transform.Find("BG_Select").gameObject;
            MemBtnObj = ThisObj.transform.Find("Botton").gameObject;
            MemBtn = ThisObj.transform.Find("Botton/Botton").GetComponent<UIImagesIcon>();
            MemBtn_block = ThisObj.transform.Find("Botton/Botton/Block").gameObject;
            MemBtn_text = ThisObj.transform.Find("Botton/Botton/text").GetComponent<UILabel>();
            MemLeader_tex = ThisObj.transform.Find("Leader/tex_Char").GetComponent<UITexture>();
            MemLeader_level = ThisObj.transform.Find("Leader/level").GetComponent<UILabel>();
            MemSoldier[0] = ThisObj.transform.Find("Soldier0").gameObject;
            MemSoldieer_enchant[0] = ThisObj.transform.Find("Soldier0/enchant").GetComponent<UILabel>();
            MemSoldier_level[0] = ThisObj.transform.Find("Soldier0/level").GetComponent<UILabel>();
            MemSoldier_tex[0] = ThisObj.transform.Find("Soldier0/tex_Char").GetComponent<UITexture>();
            MemSoldier[1] = ThisObj.transform.Find("Soldier1").gameObject;
            MemSoldieer_enchant[1] = ThisObj.transform.Find("Soldier1/enchant").GetComponent<UILabel>();
            MemSoldier_level[1] = ThisObj.transform.Find("Soldier1/level").GetComponent<UILabel>();
            MemSoldier_tex[1] = ThisObj.transform.Find("Soldier1/tex_Char").GetComponent<UITexture>();
            MemSoldier[2] = ThisObj.transform.Find("Soldier2").gameObject;
            MemSoldieer_enchant[2] = ThisObj.transform.Find("Soldier2/enchant").GetComponent<UILabel>();
            MemSoldier_level[2] = ThisObj.transform.Find("Soldier2/level").GetComponent<UILabel>();
            MemSoldier_tex[2] = ThisObj.transform.Find("Soldier2/tex_Char").GetComponent<UITexture>();
            MemNickName = ThisObj.transform.Find("Sprite/level").GetComponent<UILabel>();
            MemLock = ThisObj.transform.Find("lock").GetComponent<UISprite>();
        }

        /// <summary>
        /// Unpicks this row: it restores the button look, removes the friend from the manager list,
        /// toggles the window's selection flag and refreshes the counter with the new list size.
        /// </summary>
        public void ResetButton()
        {
            MemBtn.MemIndex = 0;
            MemBtn.sellectIconNum = 0;
            MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
            MemSelect.SetActive(false);
            CWorldBossManager.GetInstance.MemFriendList.Remove(MemData);
            (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeBar_2(MemData.MemFriendCharpk);
            (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeCount(CWorldBossManager.GetInstance.MemFriendList.Count);
        }

        /// <summary>
        /// While fewer than two friends are picked, the icon state decides between picking and
        /// unpicking. At two picks, tapping an already picked row unpicks it through ResetButton,
        /// and tapping any other row only resets its icon. For example, with friends A and B
        /// picked, tapping C adds nothing.
        /// </summary>
        private void BtnDelegate(UnityEngine.GameObject obj, object data_)
        {
            if (2 > CWorldBossManager.GetInstance.MemFriendList.Count)
            {
                if (MemBtn.sellectIconNum == 0)
                {
                    MemBtn.MemIndex = 1;
                    MemBtn.sellectIconNum = 1;
                    MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1535);
                    MemSelect.SetActive(true);
                    CWorldBossManager.GetInstance.MemFriendList.Add(MemData);
                    (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeBar_2(MemData.MemFriendCharpk);
                    (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeCount(CWorldBossManager.GetInstance.MemFriendList.Count);
                }
                else
                {
                    MemBtn.MemIndex = 0;
                    MemBtn.sellectIconNum = 0;
                    MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
                    MemSelect.SetActive(false);
                    CWorldBossManager.GetInstance.MemFriendList.Remove(MemData);
                    (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeBar_2(MemData.MemFriendCharpk);
                    (CNGUIMngr.GetInstance.MemGUIList["WorldBossSoldierRentalWin"] as CGUIWorldBossRentalSoldier).ChangeCount(CWorldBossManager.GetInstance.MemFriendList.Count);
                }
            }
            else
            {
                foreach (CMyFriendData cMyFriendData in CWorldBossManager.GetInstance.MemFriendList)
                {
                    if (cMyFriendData == MemData)
                    {
                        this.ResetButton();
                        return;
                    }
                }
                MemBtn.MemIndex = 0;
                MemBtn.sellectIconNum = 0;
            }
        }

        /// <summary>
        /// Runs only for rows locked by SetData. While the wait is positive it redraws the hours
        /// and minutes from the TimeSpan components; once the wait ends it unlocks the row,
        /// restores its picked look and stops polling.
        /// </summary>
        public override void Update()
        {
            if (MemUpdateOn)
            {
                long num = MemData.MemFriendBossTime - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                if (0L < num)
                {
                    MemLock.gameObject.SetActive(true);
                    MemBtn.sellectIconNum = 0;
                    MemBtn_block.SetActive(true);
                    TimeSpan timeSpan = new TimeSpan(num);
                    long minutes = timeSpan.Minutes;
                    long hours = timeSpan.Hours;
                    if (0L < num)
                    {
                        MemLock.gameObject.SetActive(true);
                        MemBtn_block.SetActive(true);
                        if (hours > 0L)
                        {
                            if (minutes > 0L)
                            {
                                MemBtn_text.text = hours + COtherGameTextXml.GetInstance.GetGameTextData(1665) + minutes + COtherGameTextXml.GetInstance.GetGameTextData(1778);
                            }
                            else
                            {
                                MemBtn_text.text = hours + COtherGameTextXml.GetInstance.GetGameTextData(1665);
                            }
                        }
                        else
                        {
                            MemBtn_text.text = minutes + COtherGameTextXml.GetInstance.GetGameTextData(1778);
                        }
                    }
                    MemBtnObj.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                    MemSelect.SetActive(false);
                }
                else
                {
                    MemLock.gameObject.SetActive(false);
                    MemBtn_block.SetActive(false);
                    MemBtnObj.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                    if (MemIsSelected)
                    {
                        MemBtn.sellectIconNum = 1;
                        MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1535);
                        MemSelect.SetActive(true);
                    }
                    else
                    {
                        MemBtn.sellectIconNum = 0;
                        MemBtn_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
                        MemSelect.SetActive(false);
                    }
                    MemUpdateOn = false;
                }
                // Accumulates frame time; once at least one second has built up, it lowers
                // MemFriendBossTime by one and restarts the accumulator.
                if (MemTime < 1f)
                {
                    MemTime += UnityEngine.Time.deltaTime;
                }
                else
                {
                    MemData.MemFriendBossTime--;
                    MemTime = 0f;
                }
            }
        }
    }
}
