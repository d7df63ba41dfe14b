/*
 * Shows one row of the request reward list with the friend's nickname and a reward button. Init
 * stores the owning list and the reward record, binds the button and fills the label. Clicking the
 * button checks for inventory room. When there is room, it records this row and its data on the
 * request manager and sends a reward request for the record's pk_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ScrollList
{
    public class CRequest_RewardPrefab : cUIScrollListBase
    {
        public ObleBex.RequestPopUp_Reward MemManager;

        UILabel MemAgentName;

        UIButton MemBtnReward;

        _stClientUserRequestReward Memdata;

        public void Init(ObleBex.RequestPopUp_Reward mng_, _stClientUserRequestReward data_)
        {
            MemManager = mng_;
            Memdata = data_;

            MemAgentName = this.transform.FindChild("Friend_info_Text").GetComponent<UILabel>();
            MemBtnReward = transform.FindChild("OK_Btn").GetComponent<UIButton>();
            MemBtnReward.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1937);
            UIEventListener.Get(MemBtnReward.gameObject).onClick = RewardDelegate;

            DataConnect(data_);
        }

        void DataConnect(_stClientUserRequestReward data_)
        {
            // The label text is an opening bracket, then the nickname, then game text 946.
            MemAgentName.text = "[" + data_.friendnick_ + COtherGameTextXml.GetInstance.GetGameTextData(946);
        }

        public void RewardDelegate(GameObject obj_, object data_)
        {
            ObleBex.CInventoryData inven = ObleBex.CInventoryManager.GetInstance.MemInven;

            // Entries whose keys match equipped item indexes are removed from the shared inventory
            // dictionary before it is counted.
            for (int i = 0; i < ObleBex.CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
            {
                if (inven.MemInven.ContainsKey(ObleBex.CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_))
                {
                    inven.MemInven.Remove(ObleBex.CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_);
                }
            }

            // The limit is Global Inventory. If the remaining count is equal to or above it, an
            // error popup with texts 808 and 1630 is shown and no request is sent.
            if (ObleBex.Global.GetInstance.Inventory <= inven.MemInven.Count)
            {
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(808),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630));
                return;
            }

            ObleBex.CRequestManager.GetInstance.MemRewardData = Memdata;
            ObleBex.CRequestManager.GetInstance.MemRewardPrefab = this;

            

			 AsyncSocketSampleApp.FrmClient.GetInstance.RequestReward(3, Memdata.pk_);
        }
    }
}
