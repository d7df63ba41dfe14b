/*
 * Collects the rewards of the mails taken in one receive-all pass and turns them into a single
 * summary popup. The mailbox passes each qualifying mail to SetData, which adds its amount to a
 * per-type running total. OpenPopup then writes one text line for each non-zero total, refreshes
 * the mailbox count, shows the popup and calls ResetData. ResetData zeroes the totals and also
 * clears the mailbox's MemAlldelegateCheck. Calling SetData for each mail and then OpenPopup once
 * is what lets the next receive-all start from clean totals and an unblocked button.
 */
namespace ObleBex
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 메일 전체 수령시 팝업에 넣어질 저장될 우편물 내역 
    /// </summary>
    public class CAllRecieveMailPopupData
    {
        /// <summary>
        /// Running totals for one receive-all pass; OpenPopup writes a line only for the ones that
        /// are not zero.
        /// </summary>
        public int MemGoldCnt = 0;
        public int MemSoulJamCnt = 0;
        public int MemCashCnt = 0;
        public int MemPotionOneCnt = 0;
        public int MemPotionTwoCnt = 0;
        public int MemPotionThreeCnt = 0;
        public int MemPotionfourCnt = 0;
        public int MemDkeyCnt = 0;
        public int MemPkeyCnt = 0;
        public int MemItemCnt = 0;
        /// <summary>
        /// The mailbox raises this once for each mail it queues, and ResetData sets it back to
        /// zero.
        /// </summary>
        public int MemReciveCnt = 0;
        public int MemReciveItem = 0;
        public List<long> MemSavePkList = new List<long>();
        public string MemItemName = string.Empty;
        /// <summary>
        /// Maps an item name to its summed count, so two mails with the same item name become one
        /// line; for example, counts of 3 and 2 for one item give a single entry of 5.
        /// </summary>
        private Dictionary<string, int> MemItemInfo = new Dictionary<string, int>();
        /// <summary>
        /// Popup body that OpenPopup builds up line by line and ResetData empties again.
        /// </summary>
        private string MemPopupData = string.Empty;

        /// <summary>
        /// 전체 수령시 넣어지는 데이터 
        /// </summary>       
        public void SetData(eMailIncludeItemType type, uint value, uint count)
        {
            // Currency and key types add the mail's value, while the four consumable types and
            // ITEM add its count. Casting a uint to int wraps values above int.MaxValue to
            // negatives. Types with no case here, such as the gacha and CARD types, add nothing.
            switch (type)
            {
                case eMailIncludeItemType.MONEY:
                    this.MemGoldCnt += (int)value;
                    break;
                case eMailIncludeItemType.SOULJAM:
                    this.MemSoulJamCnt += (int)value;
                    break;
                case eMailIncludeItemType.CASH:
                    this.MemCashCnt += (int)value;
                    break;
                case eMailIncludeItemType.D_KEY:
                    this.MemDkeyCnt += (int)value;
                    break;
                case eMailIncludeItemType.P_KEY:
                    this.MemPkeyCnt += (int)value;
                    break;
                case eMailIncludeItemType.COMSUMEONE:
                    this.MemPotionOneCnt += (int)count;
                    break;
                case eMailIncludeItemType.COMSUMETWO:
                    this.MemPotionTwoCnt += (int)count;
                    break;
                case eMailIncludeItemType.COMSUMETHREE:
                    this.MemPotionThreeCnt += (int)count;
                    break;
                case eMailIncludeItemType.COMSUMEFOUR:
                    this.MemPotionfourCnt += (int)count;
                    break;
                case eMailIncludeItemType.ITEM:
                    // The item id is looked up in the item table, and the item's name is the
                    // dictionary key; MemItemName is left holding the name of the last item added.
                    CBaseItem GetData = COtherXMLParser.GetInstance.GetItemData((int)value);
                    this.MemItemName = GetData.MemItemName;
                    if (this.MemItemInfo.ContainsKey(this.MemItemName))
                    {
                        this.MemItemInfo[this.MemItemName] += (int)count;
                    }
                    else
                    {
                        this.MemItemInfo.Add(this.MemItemName, (int)count);
                    }

                    break;
                // Operation money and operation cash go into the same totals as normal gold and
                // cash, so they share one summary line with them.
                case eMailIncludeItemType.OPERATIONMONEY:
                    this.MemGoldCnt += (int)value;
                    break;
                case eMailIncludeItemType.OPERATIONCASH:
                    this.MemCashCnt += (int)value;
                    break;
            }
        }

        /// <summary>
        /// 팝업창 띄울때
        /// </summary>
        public void OpenPopup()
        {
            // Each block appends one newline-ended line by formatting a game-text template with a
            // label and the total, so the order of these blocks sets the order of the lines in the
            // popup.
            if (this.MemGoldCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1527) + "\n", COtherGameTextXml.GetInstance.GetGameTextData(1697), this.MemGoldCnt.ToString());
            }

            if (this.MemSoulJamCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1405) + "\n", COtherGameTextXml.GetInstance.GetGameTextData(1510), this.MemSoulJamCnt.ToString());
            }

            if (this.MemCashCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherGameTextXml.GetInstance.GetGameTextData(1671), this.MemCashCnt.ToString());
            }

            if (this.MemItemInfo.Count != 0)
            {
                foreach (string keys in this.MemItemInfo.Keys)
                {
                    // For items, the name and the count go together into the first format
                    // argument, and the second argument is empty.
                    this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", keys + " " + this.MemItemInfo[keys].ToString(), string.Empty);
                }
            }

            if (this.MemPotionOneCnt != 0)
            {
                // Consumable lines take their label from the fixed item ids 10201 to 10204, the
                // same ids the single receive popup uses for these types.
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherXMLParser.GetInstance.GetItemData(10201).MemItemName + " ", this.MemPotionOneCnt);
            }

            if (this.MemPotionTwoCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherXMLParser.GetInstance.GetItemData(10202).MemItemName + " ", this.MemPotionTwoCnt);
            }

            if (this.MemPotionThreeCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherXMLParser.GetInstance.GetItemData(10203).MemItemName + " ", this.MemPotionThreeCnt);
            }

            if (this.MemPotionfourCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherXMLParser.GetInstance.GetItemData(10204).MemItemName + " ", this.MemPotionfourCnt);
            }

            if (this.MemDkeyCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherGameTextXml.GetInstance.GetGameTextData(1534), this.MemDkeyCnt);
            }

            if (this.MemPkeyCnt != 0)
            {
                this.MemPopupData += string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1440) + "\n", COtherGameTextXml.GetInstance.GetGameTextData(1562), this.MemPkeyCnt);
            }

            (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).SetMailCount();

            // The mailbox count has just been refreshed, and the whole built text becomes the body
            // of one OK-only popup.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.BIGONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1489), this.MemPopupData, COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ePopUpWhere.NONE, null);

            // Clearing happens only after the popup has taken the text, so a second OpenPopup with
            // no new SetData calls shows an empty body.
            this.ResetData();
        }

        /// <summary>
        /// 전체 수렴 복원
        /// </summary>
        public void ResetData()
        {
            // MemSavePkList and MemItemName are not touched here, so they keep their contents from
            // one pass to the next.
            this.MemGoldCnt = 0;
            this.MemSoulJamCnt = 0;
            this.MemCashCnt = 0;
            this.MemPotionOneCnt = 0;
            this.MemPotionTwoCnt = 0;
            this.MemPotionThreeCnt = 0;
            this.MemPotionfourCnt = 0;
            this.MemItemInfo.Clear();
            this.MemPkeyCnt = 0;
            this.MemDkeyCnt = 0;
            this.MemReciveCnt = 0;
            this.MemReciveItem = 0;
            this.MemPopupData = string.Empty;
            (CNGUIMngr.GetInstance.MemGUIList["MailBoxWin"] as CNGUIMailBox).MemAlldelegateCheck = false;
        }
    }
}
