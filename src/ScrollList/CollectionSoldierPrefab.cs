/*
 * One mercenary collection row in a scroll list, shown either as a title bar with a name and a
 * count string or as up to 11 soldier slots. Init chooses title mode only for a single entry with
 * a non-empty TitleName. In slot mode each entry's portrait texture number comes from
 * COtherXMLParser by the entry's Code, and the flags set the new badge, cover and level-30 marker.
 * A slot click opens the small loading display and passes the entry to the CGUICollection manager.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

namespace ScrollList
{
    public class CollectionSoldierPrefab : cUIScrollListBase
    {
        GameObject MemTitle = null;
        GameObject MemSlot = null;

        UILabel MemTitleCount = null;
        UILabel MemTitleName = null;

        SlotData[] MemSlotData = null;
        struct SlotData
        {
            public UIButton Btn;
            public UITexture Img;
            public GameObject New;
            public GameObject Cover;
            public GameObject Lv30;
        }

        //array
        List<MercenaryCollectionData> MemSoldierData = null;

        CGUICollection MemManager = null;
        public void Init(CGUICollection mng_, List<MercenaryCollectionData> data_)
        {
            // An empty or null list returns before any widget is cached, leaving the row
            // untouched.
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

            //페이지가 아닌 슬롯
            MemSlot = this.transform.FindChild("Row_0").gameObject;

            MemTitleName = this.transform.FindChild("Collection_Bar_Title/Title/Title_Text").GetComponent<UILabel>();
            MemTitleCount = this.transform.FindChild("Collection_Bar_Title/Bar_Count_Text").GetComponent<UILabel>();

            for (int i = 0; i < MemSlotData.Length; ++i)
            {
                MemSlotData[i].Btn = this.transform.FindChild("Row_0/Slot" + i).GetComponent<UIButton>();
                MemSlotData[i].Img = this.transform.FindChild("Row_0/Slot" + i + "/tex_Char").GetComponent<UITexture>();
                MemSlotData[i].New = this.transform.FindChild("Row_0/Slot" + i + "/New").gameObject;
                MemSlotData[i].Cover = this.transform.FindChild("Row_0/Slot" + i + "/Cover").gameObject;
                MemSlotData[i].Lv30 = this.transform.FindChild("Row_0/Slot" + i + "/30Lv").gameObject;

                if (MemSlotData[i].Lv30 != null)
                {
                    // The level marker and new badge start hidden on every slot. The per-entry
                    // flags below turn them on where needed.
                    MemSlotData[i].Lv30.SetActive(false);
                }

                if (MemSlotData[i].New != null)
                {
                    MemSlotData[i].New.SetActive(false);
                }
            }

            // A single titled entry is the only case that shows the title bar.
            if (data_[0].TitleName != string.Empty 
                && data_.Count == 1)
            {
                MemSlot.SetActive(false);
                MemTitle.SetActive(true);

                MemTitleName.text = data_[0].TitleName;
                // TitleCount is used as a finished string, with no formatting added here.
                MemTitleCount.text = data_[0].TitleCount;
            }

            else
            {

                MemTitle.SetActive(false);
                MemSlot.SetActive(true);

                for (int i = 0; i < 11; ++i)
                {


                    // Slots with no entry get alpha 0 and zeroed button tints, and no click
                    // handler, so they stay blank and do nothing.
                    if (i >= data_.Count)
                    {

                        MemSlotData[i].New.gameObject.SetActive(false);

                        MemSlotData[i].Cover.SetActive(false);
                        MemSlotData[i].Img.alpha = 0;

                        MemSlotData[i].Btn.hover.a = 0;
                        MemSlotData[i].Btn.pressed.a = 0;
                        MemSlotData[i].Btn.disabledColor.a = 0;

                    }

                    else
                    {

                        // Both are switched on here, but the NewInsert and Insert checks below
                        // decide their final state.
                        MemSlotData[i].New.gameObject.SetActive(true);

                        MemSlotData[i].Cover.SetActive(true);
                        MemSlotData[i].Img.alpha = 1;

                        MemSlotData[i].Btn.hover.a = 1;
                        MemSlotData[i].Btn.pressed.a = 1;
                        MemSlotData[i].Btn.disabledColor.a = 1;

                        // Looked up once per filled slot; its texture number sets the slot image
                        // further down.
                        CMercenaryBase Base = COtherXMLParser.GetInstance.GetMercenaryData(data_[i].Code);
                        
                        if (data_[i].NewInsert == '1')
                        {
                            MemSlotData[i].New.SetActive(true);
                        }
                        else
                        {
                            MemSlotData[i].New.SetActive(false);
                        }

                        // An entry with Insert of '1' is uncovered; every other value keeps the
                        // cover on.
                        if (data_[i].Insert == '1')
                        {
                            MemSlotData[i].Cover.SetActive(false);
                        }
                        else
                        {
                            MemSlotData[i].Cover.SetActive(true);
                        }

                        if (data_[i].Level30 == '1')
                        {
                            MemSlotData[i].Lv30.SetActive(true);
                        }

                        else
                        { 
                            MemSlotData[i].Lv30.SetActive(false);
                        }

                        // The mercenary base's texture number is cast to int for the texture
                        // index.
                        MemSlotData[i].Img.sellectTextureNum = (int)Base.MemTextureNumber;
                        
                        UIEventListener.Get(MemSlotData[i].Btn.gameObject).onClick = SlotClick;
                        // The slot index goes in the listener parameter and is read back by
                        // SlotClick.
                        UIEventListener.Get(MemSlotData[i].Btn.gameObject).parameter = i;
                    }
                }
            }
        }

        void SlotClick(GameObject obj_, object para_)
        {
            int Para = (int)para_;

            if (Para >= MemSoldierData.Count)
            {
                return;
            }

            // The loading display opens before the popup request is sent.
            CNGUIMngr.GetInstance.OpenSmallLoad();
            MemManager.SendPopupSoldierData(MemSoldierData[Para]);
            MemSlotData[Para].New.SetActive(false);

            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
        }
    }
}
