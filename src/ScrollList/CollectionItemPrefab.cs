/*
 * One equipment collection row in a scroll list, drawn either as a title bar with a reward button
 * or as a row of up to 11 item slots. Init picks the mode from the data list. A single entry with
 * a non-empty title gives the bar; anything else fills slots. Reward states 0, 1 and 2 set whether
 * the button takes clicks, its tint and the edge label, and UpdateDataReward applies them again
 * after Init has cached the widgets. Slot clicks send that entry to the CGUICollection manager,
 * and the reward button sends MemServerRewardPK to the client.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

namespace ScrollList
{
    public class CollectionItemPrefab : cUIScrollListBase
    {
        GameObject MemTitle = null;
        GameObject MemSlot = null;

        UILabel MemTitleCount = null;
        UILabel MemTitleName = null;

        GameObject MemRewardOkBtn = null;
        UISprite MemRewardBG = null;
        UILabel MemRewardText = null;
        UILabel MemRewardCount = null;
        UITexture MemRewardIcon = null;

        GameObject MemEdgeReward = null;

        /// <summary>
        /// Only set in title mode, so a slot-mode row keeps its default of 0.
        /// </summary>
        public ulong MemServerRewardPK;

        SlotData[] MemSlotData = null;
        struct SlotData
        {
            public UIButton Btn;
            public GameObject New;
            public GameObject Cover;
            public UITexture Img;
        }

        //array
        List<EquipCollectionData> MemSoldierData = null;

        CGUICollection MemManager = null;
        public void Init(CGUICollection mng_, List<EquipCollectionData> data_)
        {
            // A null or empty list returns before any widget is looked up, so later calls on this
            // row would find null references.
            if (data_ == null)
            {
                return;
            }

            if (data_.Count < 1)
            {
                return;
            }

            MemManager = mng_;

            MemSoldierData = data_;

            //11개 생성 
            MemSlotData = new SlotData[11];

            //페이지
            MemTitle = this.transform.FindChild("Collection_Bar_Title").gameObject;

            //페이지가 아닌 장비
            MemSlot = this.transform.FindChild("Row_0").gameObject;

            MemTitleName = this.transform.FindChild("Collection_Bar_Title/Title/text").GetComponent<UILabel>();
            MemTitleCount = this.transform.FindChild("Collection_Bar_Title/Title/Cnt").GetComponent<UILabel>();
            MemRewardOkBtn = this.transform.FindChild("Collection_Bar_Title/OK_Reward").gameObject;

            MemRewardOkBtn.transform.FindChild("Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1841);

            // Hooked in both modes, but the button only takes clicks in title mode with reward
            // state 1.
            UIEventListener.Get(MemRewardOkBtn).onClick = ClickReciveReward;

            MemRewardBG = MemRewardOkBtn.transform.FindChild("BG").GetComponent<UISprite>();
            MemRewardText = MemRewardOkBtn.transform.FindChild("Text").GetComponent<UILabel>();
            MemRewardCount = MemRewardOkBtn.transform.FindChild("Cnt").GetComponent<UILabel>();
            MemRewardIcon = MemRewardOkBtn.transform.FindChild("Icon").GetComponent<UITexture>();

            MemEdgeReward = this.transform.FindChild("Collection_Bar_Title/Edge").gameObject;
            MemEdgeReward.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);

            for (int i = 0; i < MemSlotData.Length; ++i)
            {
                MemSlotData[i].Btn = this.transform.FindChild("Row_0/Slot" + i).GetComponent<UIButton>();
                MemSlotData[i].New = this.transform.FindChild("Row_0/Slot" + i + "/New").gameObject;
                MemSlotData[i].Cover = this.transform.FindChild("Row_0/Slot" + i + "/Cover").gameObject;
                MemSlotData[i].Img = this.transform.FindChild("Row_0/Slot" + i + "/tex_Item").GetComponent<UITexture>();
            }

            int NumInsert = 0;

            // Title mode needs both conditions: a list of 3 entries goes to slot mode even if the
            // first one has a title.
            if (data_[0].MemTitleName != string.Empty
                && data_.Count == 1)
            {
                MemServerRewardPK = data_[0].MemPK;

                MemSlot.SetActive(false);
                MemTitle.SetActive(true);

                MemTitleName.text = data_[0].MemTitleName;
                // NGUI color codes show the current count in green and the rest in white, e.g. 3
                // of 10 gives "[9AFF40]3[FFFFFF] / 10".
                MemTitleCount.text = "[9AFF40]" + data_[0].MemTitleCount + "[FFFFFF] / " + data_[0].MemTitleCountMax;



                MemRewardIcon.sellectTextureNum = data_[0].MemRewardIconNum;
                MemRewardCount.text = data_[0].MemRewardCount.ToString();

                // State 0 greys the button and disables its collider, state 1 makes it white and
                // clickable, and state 2 makes it white but disabled and shows the edge label. Any
                // other value leaves the widgets as they were.
                switch (data_[0].MemState)
                {
                    case 0:
                        {
                            MemEdgeReward.SetActive(false);
                            MemRewardOkBtn.collider.enabled = false;

                            MemRewardBG.color = Color.gray;
                            MemRewardText.color = Color.gray;
                            MemRewardIcon.color = Color.gray;
                            MemRewardCount.color = Color.gray;
                            break;
                        }

                    case 1:
                        {
                            MemEdgeReward.SetActive(false);
                            MemRewardOkBtn.collider.enabled = true;

                            MemRewardBG.color = Color.white;
                            MemRewardText.color = Color.white;
                            MemRewardIcon.color = Color.white;
                            MemRewardCount.color = Color.white;
                            break;
                        }

                    case 2:
                        {
                            MemEdgeReward.SetActive(true);
                            MemRewardOkBtn.collider.enabled = false;

                            MemRewardBG.color = Color.white;
                            MemRewardText.color = Color.white;
                            MemRewardIcon.color = Color.white;
                            MemRewardCount.color = Color.white;
                            break;
                        }
                }

            }

            else
            {
                MemTitle.SetActive(false);
                MemSlot.SetActive(true);
                // Slots at or past the data count are blanked instead of hidden. With 4 entries,
                // slots 0 to 3 are filled and 4 to 10 get alpha 0 and no click handler.
                for (int i = 0; i < 11; ++i)
                {

                    if (i >= data_.Count)
                    {
                        MemSlotData[i].New.gameObject.SetActive(false);

                        MemSlotData[i].Cover.SetActive(false);
                        MemSlotData[i].Img.alpha = 0;

                        // Zeroing the button's tint alphas keeps hover and press effects from
                        // showing on a blank slot.
                        MemSlotData[i].Btn.hover.a = 0;
                        MemSlotData[i].Btn.pressed.a = 0;
                        MemSlotData[i].Btn.disabledColor.a = 0;


                    }

                    else
                    {

                        MemSlotData[i].Img.alpha = 1;
                        MemSlotData[i].Btn.hover.a = 1;
                        MemSlotData[i].Btn.pressed.a = 1;
                        MemSlotData[i].Btn.disabledColor.a = 1;
                        
                        // Both flags are compared to the character '1', not to a number.
                        if (data_[i].MemNewInsert == '1')
                        {
                            MemSlotData[i].New.SetActive(true);
                        }
                        else
                        {
                            MemSlotData[i].New.SetActive(false);
                        }
                        
                        // Cover stays on for an entry not yet collected and is removed once the
                        // entry is.
                        if (data_[i].MemInsert == '1')
                        {
                            MemSlotData[i].Cover.SetActive(false);

                            ++NumInsert;
                        }
                        else
                        {
                            MemSlotData[i].Cover.SetActive(true);
                        }

                        MemSlotData[i].Img.sellectTextureNum = data_[i].MemItemData.MemUINumber;

                        UIEventListener.Get(MemSlotData[i].Btn.gameObject).onClick = SlotClick;
                        // The slot index is stored as the listener parameter, and SlotClick uses
                        // it to index MemSoldierData.
                        UIEventListener.Get(MemSlotData[i].Btn.gameObject).parameter = i;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same state table as Init. It depends on Init having run the title-mode path,
        /// because it writes through the reward widget references.
        /// </summary>
        public void UpdateDataReward(byte state_)
        {
            switch (state_)
            {
                case 0:
                    {
                        MemEdgeReward.SetActive(false);
                        MemRewardOkBtn.collider.enabled = false;

                        MemRewardBG.color = Color.gray;
                        MemRewardText.color = Color.gray;
                        MemRewardIcon.color = Color.gray;
                        MemRewardCount.color = Color.gray;
                        break;
                    }

                case 1:
                    {
                        MemEdgeReward.SetActive(false);
                        MemRewardOkBtn.collider.enabled = true;

                        MemRewardBG.color = Color.white;
                        MemRewardText.color = Color.white;
                        MemRewardIcon.color = Color.white;
                        MemRewardCount.color = Color.white;
                        break;
                    }

                case 2:
                    {
                        MemEdgeReward.SetActive(true);
                        MemRewardOkBtn.collider.enabled = false;

                        MemRewardBG.color = Color.white;
                        MemRewardText.color = Color.white;
                        MemRewardIcon.color = Color.white;
                        MemRewardCount.color = Color.white;
                        break;
                    }
            }
        }

        void SlotClick(GameObject obj_, object para_)
        {
            int Para = (int)para_;

            // Only filled slots get a handler, so this guard is for an index past the list length.
            if (Para >= MemSoldierData.Count)
            {
                return;
            }

            MemManager.SendPopupItemData(MemSoldierData[Para]);
            // Opening an entry hides its new badge for this row.
            MemSlotData[Para].New.SetActive(false);

            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
        }

        void ClickReciveReward(GameObject obj_, object para_)
        {
            // Sends the reward key stored in title mode.
            AsyncSocketSampleApp.FrmClient.GetInstance.OnSendSpesialRewardCompensate(MemServerRewardPK);
        }
    }
}
