/*
 * Holds the local player's character state on top of the shared player fields. This covers gold,
 * cash, honor, equipment, progress flags, and two regenerating counters, satiation and battle key,
 * with their refill timestamps. Data arrives either from a server record or as a copy of another
 * instance. The record path loads the base chain first, so the level is known before the level
 * table supplies the counters' maxima. Most setters for visible values also push the new value to
 * the main status window when it is registered with the GUI manager. The check methods compare a
 * cost with the current counter and open a warning popup when it falls short.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace ObleBex
{
    public class CMyCharacter : CPlayerCharacter
    {
        public byte MemSlot;
        /// <summary>
        /// Holds the sum of free and paid gold from the record. Outside this class it is read and
        /// written only through GetMoney, SetMoney and SetMoneyByBuff.
        /// </summary>
        private int MemMoney;
        public byte MemSoldier;
        /// <summary>
        /// Holds the sum of free and paid cash from the record, reached from outside through
        /// GetCashMoney and SetCashMoney.
        /// </summary>
        private int MemCashMoney;
        private int MemHonor;
        public ulong MemSouljem;
        public _stItemData MemItemData;
        public ushort MemGood;
        public ushort MemEvil;
        public ushort MemMiddle;
        public ushort MemFame;
        public uint MemPartyIndex;
        public uint MemGameOption;
        /// <summary>
        /// The counter tested by SetSatiationDown. Its maximum comes from the level table when a
        /// record loads.
        /// </summary>
        public ushort MemSatiation;
        public ushort MemMaxSatiation;
        /// <summary>
        /// The counter tested by SetCheckBattleKeyDown and SetBattleKeyDownWhenNotTown.
        /// </summary>
        public ushort MemBattleKey;
        public ushort MemMaxBattleKey;
        public long MemNowTime;
        /// <summary>
        /// Tick offset that PointTimer adds to a start time. PointTimer reads it from the player
        /// manager's data, not from this instance.
        /// </summary>
        public TimeSpan MemCompTick;
        public uint MemAttendance;
        public bool Reconnect;
        public ATTENDANCE_CHECK_TYPE MemAttendanceType;
        public bool MemLuckyOk = true;
        /// <summary>
        /// Tick values, in 100 ns units, that serve as the base of the refill countdowns in
        /// GetSatisfyTime and GetBattleKeyTime.
        /// </summary>
        public long MemStartSatisfyTime;
        public long MemStartBattleTime;
        public bool MemIsAttendance;
        public long Memluckygachatime;
        public byte MemNpcMerrentCheck;
        public byte MemBuffType;
        public byte MemBuffType2;
        public ushort MemBestFloorTowerOfGhosts;
        public bool MemIsPlayTowerOfGhosts;
        public uint MemCharPk;
        public bool MemPackgaeOpen;
        /// <summary>
        /// Set when SatiationUpPopup runs while no main status window is registered, leaving the
        /// level-up notice pending.
        /// </summary>
        public bool MemLevelUpActionKeyMax;
        public bool MemLevelUpActionWinRequest;
        /// <summary>
        /// Set by SatiationUpPopup when an NPC talk or quest reward window is open. It stops that
        /// method from opening the level-up window.
        /// </summary>
        public bool MemLevelUpTalkReady;
        public bool MemSatiationFlag;
        public bool MemBattleFlag;
        public int MemConnetTime;
        /// <summary>
        /// Local clock ticks stamped each time data loads, never copied from the source.
        /// </summary>
        public long MemConnetUpdateTime;
        public List<_stItemData> equipData;
        public byte MemDungeonLevelOfDifficultyBest;
        public byte MemDungeonLevelOfDifficulty;
        public CGUILevelUpText.eTextDataType MemComplateDungeonLevelOfDifficulty;
        public uint MemTitleHonor;
        public int MemTotalAccCash;
        public int MemTotalUseCash;

        /// <summary>
        /// The equipment list starts empty rather than null, so SetData(_stItemData) can append at
        /// once. The best tower floor starts at 1.
        /// </summary>
        public CMyCharacter()
        {
            equipData = new List<_stItemData>();

            MemDungeonLevelOfDifficulty = 0;
            MemDungeonLevelOfDifficultyBest = 0;
            MemBestFloorTowerOfGhosts = 1;
            MemIsPlayTowerOfGhosts = false;
            MemLevelUpActionKeyMax = false;
            MemTitleHonor = 0;
            MemTotalAccCash = 0;
            MemTotalUseCash = 0;

            MemComplateDungeonLevelOfDifficulty = CGUILevelUpText.eTextDataType.NONE;
        }

        /// <summary>
        /// Stores the caller's list by reference, so later changes the caller makes to that list
        /// also show here.
        /// </summary>
        public void SetData(List<_stItemData> EquipList_)
        {
            equipData = EquipList_;
        }

        /// <summary>
        /// Appends a separate instance holding the listed fields of Equip_. Any field not listed
        /// keeps its default in the stored entry.
        /// </summary>
        public void SetData(_stItemData Equip_)
        {
            var equip = new _stItemData();
            equip.itemindex_ = Equip_.itemindex_;
            equip.itemcode_ = Equip_.itemcode_;
            equip.equippart_ = Equip_.equippart_;
            equip.itemcount_ = Equip_.itemcount_;
            equip.enchantslot_ = Equip_.enchantslot_;
            equip.itemslot1 = Equip_.itemslot1;
            equip.itemslotvlue1 = Equip_.itemslotvlue1;
            equip.itemslot2 = Equip_.itemslot2;
            equip.itemslotvlue2 = Equip_.itemslotvlue2;
            equip.itemslot3 = Equip_.itemslot3;
            equip.itemslotvlue3 = Equip_.itemslotvlue3;
            equip.itemslot4 = Equip_.itemslot4;
            equip.itemslotvlue4 = Equip_.itemslotvlue4;
            equip.itemslot5 = Equip_.itemslot5;
            equip.itemslotvlue5 = Equip_.itemslotvlue5;
            equip.grade = Equip_.grade;
            equip.durability = Equip_.durability;
            equip.pk_ = Equip_.pk_;

            equipData.Add(equip);
        }

        /// <summary>
        /// base.SetData resolves to the CPlayerCharacter overload, which copies identity, level,
        /// experience and player stats. The assignments here cover wallet, counters, timers and
        /// progress. The connect update time is stamped with the current clock instead of being
        /// copied.
        /// </summary>
        public void SetData(CMyCharacter data)
        {
            base.SetData(data);
            MemSlot = data.MemSlot;
            MemMoney = data.MemMoney;
            MemSoldier = data.MemSoldier;
            MemCashMoney = data.MemCashMoney;
            MemHonor = data.MemHonor;
            MemGood = data.MemGood;
            MemEvil = data.MemEvil;
            MemMiddle = data.MemMiddle;
            MemFame = data.MemFame;
            MemSatiation = data.MemSatiation;
            MemMaxSatiation = data.MemMaxSatiation;
            MemBattleKey = data.MemBattleKey;
            MemMaxBattleKey = data.MemMaxBattleKey;
            MemTutorial = data.MemTutorial;
            MemReview = data.MemReview;
            MemMovie = data.MemMovie;
            MemPartyIndex = data.MemPartyIndex;
            MemGameOption = data.MemGameOption;
            MemStartSatisfyTime = data.MemStartSatisfyTime;
            MemStartBattleTime = data.MemStartBattleTime;
            Memluckygachatime = data.Memluckygachatime;
            MemNpcMerrentCheck = data.MemNpcMerrentCheck;
            MemBuffType = data.MemBuffType;
            MemBestFloorTowerOfGhosts = data.MemBestFloorTowerOfGhosts;
            MemCharPk = data.MemCharPk;
            MemReview = data.MemReview;
            MemConnetTime = data.MemConnetTime;
            MemConnetUpdateTime = DateTime.Now.Ticks;
            MemTitleHonor = data.MemTitleHonor;
            MemTotalAccCash = data.MemTotalAccCash;
            MemTotalUseCash = data.MemTotalUseCash;
        }

        /// <summary>
        /// The base chain runs first and sets MemLevel, which the level-table lookup below needs.
        /// Gold and cash are stored as totals: 300 free plus 200 paid gold gives 500.
        /// </summary>
        public override void SetData(_stCharData data)
        {
            base.SetData(data);
            MemSlot = data.slot_;
            MemMoney = data.freemoney_ + data.paymoney_;
            MemCashMoney = data.freecash_ + data.paycash_;
            MemHonor = data.honorpoint;
            MemSatiation = data.satiation;
            // When the level has no table entry, both maxima keep their previous values.
            var temp = COtherXMLParser.GetInstance.GetExpData(MemLevel);
            if (temp != null)
            {
                MemMaxSatiation = temp.MemActionKeyMax;
                MemMaxBattleKey = temp.MemBattleKeyMax;
            }
            MemStartSatisfyTime = data.satiationupdatetime;
            // Copied from the manager's own player data. When this instance is that data, the
            // value stays the same.
            MemNowTime = CPlayerManager.GetInstance.MyPlayerData.MemNowTime;
            MemBattleKey = data.battlepower;
            MemStartBattleTime = data.battlepowerupdatetime;
            Memluckygachatime = data.luckygachatime;
            MemNpcMerrentCheck = data.npcmerrentcheck;
            MemTutorial = (eTutorialState)data.tutorial_;
            MemReview = data.review;
            MemMovie = data.movie_;
            MemBuffType = data.randbufftype;
            MemBuffType2 = data.randbufftype2;
            MemBestFloorTowerOfGhosts = data.bestfloor_;
            MemCharPk = data.charpk;
            MemConnetTime = data.aliveminute;
            MemConnetUpdateTime = DateTime.Now.Ticks;
            MemTitleHonor = data.titlehonor;
            MemTotalAccCash = data.totalacccash;
            MemTotalUseCash = data.totalusecash;
        }

        /// <summary>
        /// Time left until the counter's refill point: start plus the compensation tick, minus now.
        /// Start 1,000,000,000, offset 50,000,000 and now 1,040,000,000 give 10,000,000 ticks, one
        /// second. The span turns negative once that point has passed.
        /// </summary>
        public TimeSpan PointTimer(long starttime_)
        {
            return new TimeSpan(((starttime_ + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks)) - (DateTime.Now.Ticks));
        }

        /// <summary>
        /// Countdown for satiation, measured from its stored start tick.
        /// </summary>
        public TimeSpan GetSatisfyTime()
        {
            return PointTimer(MemStartSatisfyTime);
        }

        /// <summary>
        /// Countdown for the battle key, measured from its stored start tick.
        /// </summary>
        public TimeSpan GetBattleKeyTime()
        {
            return PointTimer(MemStartBattleTime);
        }

        /// <summary>
        /// Only changes the base tick of the countdown; no display is refreshed.
        /// </summary>
        public void SetSatisfyTime(long StartSatisfyTime_)
        {
            MemStartSatisfyTime = StartSatisfyTime_;
        }

        public void SetBattletime(long StartBattleTime_)
        {
            MemStartBattleTime = StartBattleTime_;
        }

        /// <summary>
        /// Stores the value, then refreshes the hunger display only if the main status window is
        /// registered. Otherwise only the field changes.
        /// </summary>
        public void SetSatiation(ushort satiation_)
        {
            MemSatiation = satiation_;
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMeunHungry
                    (MemSatiation);
            }
        }

        /// <summary>
        /// Same pattern as SetSatiation, refreshing the battle key display instead.
        /// </summary>
        public void SetBattleKey(ushort battlekey_)
        {
            MemBattleKey = battlekey_;
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMeunBattle
                    (MemBattleKey);
            }
        }

        public override void SetStatePoint(short statepoint_)
        {
            MemStatePoint = statepoint_;
        }

        public ushort GetSatiation()
        {
            return MemSatiation;
        }

        public ushort GetBattleKey()
        {
            return MemBattleKey;
        }

        /// <summary>
        /// The maxima change only here and on record load. The current counters are not clamped to
        /// them.
        /// </summary>
        public void SetActionKeyMax(ushort actionkey_)
        {
            MemMaxSatiation = actionkey_;
        }

        public void SetBattleKeyMax(ushort battlekey_)
        {
            MemMaxBattleKey = battlekey_;
        }

        public ushort GetMaxSatiation()
        {
            return MemMaxSatiation;
        }

        public ushort GetMaxBattleKey()
        {
            return MemMaxBattleKey;
        }

        public void SetBuffType( byte bufftype_ )
        {
            MemBuffType = bufftype_;
        }

        public byte GetBuffType()
        {
            return MemBuffType;
        }

        /// <summary>
        /// These read and write MemItemData fields directly. The getters widen the stored values to
        /// float or int.
        /// </summary>
        public void SetItemOpVlue1(ushort item_)
        {
            MemItemData.itemslotvlue1 = item_;
        }
        public void SetItemOpVlue2(ushort item_)
        {
            MemItemData.itemslotvlue2 = item_;
        }
        public float GetItemOp1()
        {
            return MemItemData.itemslotvlue1;
        }
        public float GetItemOp2()
        {
            return MemItemData.itemslotvlue2;
        }

        public void SetItemOpSlot1(byte item_)
        {
            MemItemData.itemslot1 = item_;
        }
        public void SetItemOPSlot2(byte item_)
        {
            MemItemData.itemslot2 = item_;
        }
        public int GetItemOpSlot1()
        {
            return MemItemData.itemslot1;
        }
        public int GetItemOpSlot2()
        {
            return MemItemData.itemslot2;
        }

        /// <summary>
        /// Stores the gold, then updates the gold display if the main status window is registered.
        /// </summary>
        public void SetMoney(int money_)
        {
            MemMoney = money_;
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuGold(MemMoney);
            }
        }

        /// <summary>
        /// Changes gold without touching the status window, unlike SetMoney.
        /// </summary>
        public void SetMoneyByBuff(int money_)
        {
            MemMoney = money_;
        }

        /// <summary>
        /// Stores the cash, then updates the cash display if the main status window is registered.
        /// </summary>
        public void SetCashMoney(int cashmoney_)
        {
            MemCashMoney = cashmoney_;
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuCash(MemCashMoney);
            }
        }

        /// <summary>
        /// The first log line runs before the assignment, so it shows the previous honor. The
        /// second shows the incoming value, which is then stored and displayed.
        /// </summary>
        public void SetHonor(int Honor_)
        {
            CDebug.GetInstance.JW("௞෾ ‰£ : " + MemHonor);
            CDebug.GetInstance.JW("‰Űยź À£ : " + Honor_);

            MemHonor = Honor_;
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuHonor(MemHonor);
            }
        }

        public long GetLuckyTime()
        {
            return Memluckygachatime;
        }

        public int GetCashMoney()
        {
            return MemCashMoney;
        }

        public int GetMoney()
        {
            return MemMoney;
        }

        public int GetHonor()
        {
            return MemHonor;
        }

        public byte GetNpcMerrentCheck()
        {
            return MemNpcMerrentCheck;
        }

        public void SetNpcMerrentCheck(byte check_)
        {
            MemNpcMerrentCheck = check_;
        }

        /// <summary>
        /// Sets the refill start before the count, so the display refresh in SetSatiation comes
        /// after both are updated. In an unchecked context the cast keeps the low 16 bits, so 70000
        /// would be stored as 4464.
        /// </summary>
        public void ResettingSatiation(uint value_, long remaintime_)
        {
            SetSatisfyTime(remaintime_);
            SetSatiation((ushort)value_);
        }

        /// <summary>
        /// Same order and cast as ResettingSatiation, applied to the battle key and its timer.
        /// </summary>
        public void ResettingBattleKey(uint value_, long remaintime_)
        {
            SetBattletime(remaintime_);
            SetBattleKey((ushort)value_);
        }

        /// <summary>
        /// Checks only and never deducts. A cost above the current satiation, such as 5 needed with
        /// 3 held, closes an active soldier rental popup, opens a warning and returns false. An
        /// equal or smaller cost returns true and changes nothing.
        /// </summary>
        public bool SetSatiationDown(int mysatiation_)
        {
            if (mysatiation_ > MemSatiation)
            {
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonSoldierRentalPopUpWin") &&
                    CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"].MemWin != null &&
                    CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"].MemWin.activeInHierarchy)
                {
                    (CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"] as CUI_RentalSoldier).Close();
                }

                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(682),
                COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.SATIATION);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether to show the level-up notice now. An open NPC talk or quest reward window
        /// sets MemLevelUpTalkReady, which stops the window from opening here. This method never
        /// clears that flag. Without a main status window it only marks MemLevelUpActionKeyMax.
        /// </summary>
        public void SatiationUpPopup()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NpcTalkWin2"))
            {
                // The second test uses Unity's implicit bool conversion, which is also false for a
                // destroyed object.
                if ((CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin != null &&
                    (CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk).MemWin)
                {
                    MemLevelUpTalkReady = true;
                }
            }

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NpcTalkPopupWin"))
            {
                if ((CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin != null
                    && (CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"] as CUIQuestRwdPopup).MemWin)
                {
                    MemLevelUpTalkReady = true;
                }
            }

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMeunHungry(MemSatiation);

                // The level-up text is filled in before the early return, so it is ready even when
                // opening is deferred.
                if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin")) 
                {
                    CDebug.GetInstance.Yh("¸… «¿Áæﬂ 30¿œªÁStationUpPopup");
                    (CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText).SetTextData(CGUILevelUpText.eTextDataType.LEVEL_UP, COtherGameTextXml.GetInstance.GetGameTextData(633));
                }

                if (MemLevelUpTalkReady) 
                    return;

                // Reached only when neither talk window marked the flag during this or an earlier
                // call.
                CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
            }
            else
            {
                MemLevelUpActionKeyMax = true;
            }
            
        }

        /// <summary>
        /// Same check as SetSatiationDown, made against the battle key with its own message text.
        /// No popup is closed.
        /// </summary>
        public bool SetCheckBattleKeyDown(int battlekey)
        {
            if (battlekey > MemBattleKey)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(683),
                     COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.SATIATION);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A silent variant with no popup and no display refresh. A value not above the current
        /// count is stored as the new count. A larger value returns false and leaves the count
        /// unchanged.
        /// </summary>
        public bool SetBattleKeyDownWhenNotTown(ushort battlekey)
        {
            if (battlekey > MemBattleKey)
            {
                return false;
            }
            MemBattleKey = Convert.ToUInt16(battlekey);
            return true;
        }
    }
}
