/*
 * Fills one scroll-list row of up to three of the player's own items for the exchange registration
 * screen. Init caches the widgets under "Slot1".."Slot3" and stores an item for each slot that has
 * data. Only those filled slots get a click handler. SetData then hides every slot and shows the
 * first count ones. Clicking a filled slot passes its item to CExChangeMyRegister.SaveItemData, so
 * Init must receive the manager before any click.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using ObleBex;

namespace ScrollList
{
    public class CExChangeMyInvenPrefab : cUIScrollListBase
    {
        // 데이터 선언부

        private struct SlotData
        {
            public UILabel Enchant;
            public UIImagesIcon Grade;
            public UILabel GradeText;
            public UITexture Img;
            public UIButton Btn;
            public COwnItem ItemData;
        }

        private SlotData[] MemSlot;
        CExChangeMyRegister MemManager;

        // 초기화부

        public CExChangeMyInvenPrefab()
        {

        }

        /// <summary>
        /// Slot paths are one-based ("Slot" + (i + 1)) while array indexes are zero-based. With
        /// data_.Count of 2, slots 1 and 2 get items and click handlers, and slot 3 stays empty and
        /// hidden.
        /// </summary>
        public void Init(CExChangeMyRegister mng_, List<COwnItem> data_)
        {
            Transform MyTrans = transform;
            MemManager = mng_;

            MemSlot = new SlotData[3];
            for (int i = 0; i < 3; ++i)
            {
                MemSlot[i].Enchant = MyTrans.FindChild("Slot" + (i + 1) + "/enchant").GetComponent<UILabel>();
                MemSlot[i].Grade = MyTrans.FindChild("Slot" + (i + 1) + "/Grade").GetComponent<UIImagesIcon>();
                MemSlot[i].GradeText = MyTrans.FindChild("Slot" + (i + 1) + "/Grade/Label").GetComponent<UILabel>();
                MemSlot[i].Img = MyTrans.FindChild("Slot" + (i + 1) + "/tex_Item").GetComponent<UITexture>();
                MemSlot[i].Btn = MyTrans.FindChild("Slot" + (i + 1)).GetComponent<UIButton>();
                if (data_.Count > i)
                {
                    UIEventListener.Get(MemSlot[i].Btn.gameObject).onClick = ItemClick;
                    // The slot index stored here is what ItemClick unboxes to find the clicked
                    // slot.
                    UIEventListener.Get(MemSlot[i].Btn.gameObject).parameter = i;
                    MemSlot[i].ItemData = data_[i];
                }
            }
            SetData(data_.Count);
        }

        // 랩부
        private void ActiveOnOff(int num_, bool state_)
        {
            MemSlot[num_].Enchant.gameObject.SetActive(state_);
            MemSlot[num_].Grade.gameObject.SetActive(state_);
            MemSlot[num_].GradeText.gameObject.SetActive(state_);
            // Hiding also resets the texture index to 0, so an emptied slot does not keep the
            // previous item's picture.
            if (false == state_)
            {
                MemSlot[num_].Img.sellectTextureNum = 0;
            }
        }

        private void SetData(int count_)
        {
            // Everything is hidden first so a slot filled by an earlier call does not keep stale
            // labels.
            for (int i = 0; i < 3; ++i)
            {
                ActiveOnOff(i, false);
            }

            for (int i = 0; i < count_; ++i)
            {
                CBaseItem BaseItem = MemSlot[i].ItemData.MemBaseItem;
                CEquipItem BaseEquip = BaseItem as CEquipItem;
                // The first item that is not a CEquipItem ends the whole method, leaving that slot
                // and every later slot hidden. For items [equipment, non-equipment, equipment],
                // only slot 1 is shown.
                if (null == BaseEquip)
                {
                    return;
                }
                else
                {
                    ActiveOnOff(i, true);
                }

                string EnchanText = string.Empty;
                // Enchant shows as "+N" only when above zero: 5 gives "+5", and 0 gives an empty
                // label.
                if (0 < MemSlot[i].ItemData.MemEnchantSlot)
                {
                    EnchanText = "+" + MemSlot[i].ItemData.MemEnchantSlot;
                }
                MemSlot[i].Enchant.text = EnchanText;

                string GradeText = string.Empty;
                // Only grades 1 to 3 have text IDs here, and any other grade leaves the label
                // empty.
                switch (MemSlot[i].ItemData.MemGrade)
                {
                    case 1:
                        GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                        break;
                    case 2:
                        GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                        break;
                    case 3:
                        GradeText = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                        break;
                    default:
                        break;
                }
                MemSlot[i].GradeText.text = GradeText;

                // The icon index is the grade minus one, so grade 1 uses icon 0 and grade 3 uses
                // icon 2. The label colour and outline come from the same grade.
                if (1 > MemSlot[i].ItemData.MemGrade)
                {
                    MemSlot[i].Grade.gameObject.SetActive(false);
                }
                else
                {
                    MemSlot[i].Grade.gameObject.SetActive(true);
                    MemSlot[i].Grade.sellectIconNum = MemSlot[i].ItemData.MemGrade - 1;
                    ItemGradeFontColor TempItemGradeFontColor = new ItemGradeFontColor();
                    MemSlot[i].GradeText.color = TempItemGradeFontColor.GetItemGradeColor(MemSlot[i].ItemData.MemGrade);
                    MemSlot[i].GradeText.effectColor = TempItemGradeFontColor.GetItemGradeOutLineColor(MemSlot[i].ItemData.MemGrade);
                }

                // The item picture is chosen by the base item's MemUINumber.
                MemSlot[i].Img.sellectTextureNum = BaseItem.MemUINumber;
            }
        }

        private void ItemClick(GameObject obj, object data_)
        {
            // Handlers exist only on filled slots, so the index always refers to a slot with
            // ItemData.
            int num = (int)data_;
            MemManager.SaveItemData(MemSlot[num].ItemData);
        }
    }
}
