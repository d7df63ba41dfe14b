/*
 * A scroll-list row with two hidden-request choices shown as icons. Init stores each choice's slot
 * and index values, finds each icon by scanning the inventory for a miscellaneous item with a
 * matching index, and hides the second icon when slot2_ is 0. Clicking an icon passes that
 * choice's pair to CGUIRequest.RecieveHiddenRequest.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

namespace ScrollList
{
    public class RequestHiddenPrefab : cUIScrollListBase
    {
        UITexture MemSlot1 = null;
        UITexture MemSlot2 = null;

        CGUIRequest MemRequestManager = null;

        /// <summary>
        /// Passed back to the request manager with the matching index value when a slot is clicked.
        /// </summary>
        uint SlotData1;
        uint SlotData2;

        uint IndexData1;
        uint IndexData2;

        
        public void Init(CGUIRequest mng_,  uint slot1_,  uint slot2_, uint index1_, uint index2_)
        {
            SlotData1 = slot1_;
            SlotData2 = slot2_;

            IndexData1 = index1_;
            IndexData2 = index2_;

            MemRequestManager = mng_;
            
            MemSlot1 = this.transform.FindChild("Slot_1").GetComponent<UITexture>();
            MemSlot2 = this.transform.FindChild("Slot_2").GetComponent<UITexture>();

            UIEventListener.Get(MemSlot1.gameObject).onClick = SlotClick;
            // Parameters 1 and 2 tell SlotClick which stored pair to send.
            UIEventListener.Get(MemSlot1.gameObject).parameter = 1;

            UIEventListener.Get(MemSlot2.gameObject).onClick = SlotClick;
            UIEventListener.Get(MemSlot2.gameObject).parameter = 2;


            //아이콘 
            int IconNumber1 = 0;
            // Both icons stay at texture 0 when no inventory item matches.
            int IconNumber2 = 0;


            CInventoryData Inven = CInventoryManager.GetInstance.MemInven;

            // Walks the whole inventory and skips any item that is not a CEtcItem. If several
            // items share an index, the last one met in enumeration sets the icon.
            foreach (KeyValuePair<uint, COwnItem> iter in Inven.MemInven)
            {

                //기타 아이템이 아닌 경우
                if (iter.Value.MemBaseItem is CEtcItem == false)
                {
                    continue;
                }

                //슬롯 아이템인 경우
                if (iter.Value.MemItemIndex == index1_)
                {
                    IconNumber1 = iter.Value.MemBaseItem.MemUINumber;

                }

                //슬롯 아이템 인경우
                if (iter.Value.MemItemIndex == index2_)
                {
                    IconNumber2 = iter.Value.MemBaseItem.MemUINumber;
                }
                
            }

            MemSlot1.sellectTextureNum = IconNumber1;
            MemSlot2.sellectTextureNum = IconNumber2;


            MemSlot1.gameObject.SetActive(true);
            MemSlot2.gameObject.SetActive(true);
           
            //두 번째 슬롯 데이터가 0 일 경우에는
            if (slot2_ == 0)
            {
                // The second slot is hidden when its slot value is 0, but its click handler stays
                // attached.
                MemSlot2.gameObject.SetActive(false);
            }

        }
        //숨겨진 퀘스트 하나 선택시에
        void SlotClick(GameObject obj, object data_)
        {
            int I = (int)data_;

            // Parameters other than 1 and 2 are ignored.
            switch (I)
            {
                case 1:
                    MemRequestManager.RecieveHiddenRequest(SlotData1, IndexData1);
                    break;
                case 2:
                    MemRequestManager.RecieveHiddenRequest(SlotData2, IndexData2);
                    break;
            }
        }

    }
}
