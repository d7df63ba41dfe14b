/*
 * Fills one inventory scroll row holding three item slots and finds slots by the item they show.
 * SetData builds the widget arrays from the row's children on first use, then sets the visuals of
 * the slot at index_ from a COwnItem and stores that item as the slot's click parameter.
 * FindFristEquip, FindFristWeapon and FindFristArmor read those parameters back, so they only see
 * what the last SetData calls stored. Empty slots carry a null parameter and are skipped. Slot
 * order 0 to 2 decides which match counts as first.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;
namespace ScrollList
{
    public class CInven_Item_bar : cUIScrollListBase
    {
        /// <summary>
        /// Row-level extend button, shown or hidden by the unlock_ flag of each SetData call.
        /// </summary>
        UIButton UnLock;
        /// <summary>
        /// Each array is indexed by slot position 0 to 2, matching the child names Slot0 to Slot2.
        /// </summary>
        UIButton[] Slot = new UIButton[3];
        UILabel[] Enchant = new UILabel[3];
        UILabel[] GradeText = new UILabel[3];
        UIImagesIcon[] Grade = new UIImagesIcon[3];
        UITexture[] Textur = new UITexture[3];
        UISprite[] Check = new UISprite[3];
        UILabel[] ItemCount = new UILabel[3];
        UISprite[] newitem = new UISprite[3];
        UISprite[] ulock = new UISprite[3];

        /// <summary>
        /// Looks up the unlock button and each slot's child widgets by fixed child paths, so the
        /// row object must contain Slot0 to Slot2 and their named children.
        /// </summary>
        public void Init(GameObject obj_)
        {
            UnLock = obj_.transform.FindChild("UnLock").GetComponent<UIButton>();

            for (int i = 0; i < 3; ++i)
            {
                Slot[i] = obj_.transform.FindChild("Slot" + i.ToString()).GetComponent<UIButton>();
                Enchant[i] = Slot[i].transform.FindChild("enchant").GetComponent<UILabel>();
                GradeText[i] = Slot[i].transform.FindChild("Grade/Label").GetComponent<UILabel>();
                Textur[i] = Slot[i].transform.FindChild("tex_Item").GetComponent<UITexture>();
                Check[i] = Slot[i].transform.FindChild("check").GetComponent<UISprite>();
                Grade[i] = Slot[i].transform.FindChild("Grade").GetComponent<UIImagesIcon>();
                ItemCount[i] = Slot[i].transform.FindChild("itemcount").GetComponent<UILabel>();
                newitem[i] = Slot[i].transform.FindChild("new").GetComponent<UISprite>();
                ulock[i] = Slot[i].transform.FindChild("Lock").GetComponent<UISprite>();
            }
        }

        public void SetData(int index_, COwnItem ownitem_, int StarCount_, UIEventListener.VoidDelegate delegate_, Dictionary<uint, bool> checkmultisale_, bool unlock_, uint jobcode_)
        {
            // Slot[0] stays null until Init runs, so the first SetData on a row triggers it.
            if (Slot[0] == null)
            {
                Init(this.gameObject);
            }
            UnLock.gameObject.SetActive(unlock_);
            // The extend handler is reassigned to the same method on every call.
            UIEventListener.Get(UnLock.transform.gameObject).onClick = CGUIInventoryRender.GetInstance.ItemScrollExtendBtn;              //bagbtn

            // An empty slot hides every overlay, resets the texture to 0 and clears the click
            // handler and parameter, which makes the Find methods skip it.
            if (ownitem_ == null)
            {
                ulock[index_].gameObject.SetActive(false);
                ItemCount[index_].gameObject.SetActive(false);
                newitem[index_].gameObject.SetActive(false);
                Enchant[index_].gameObject.SetActive(false);
                Check[index_].gameObject.SetActive(false);
                Textur[index_].sellectTextureNum = 0;
                Grade[index_].gameObject.SetActive(false);
                GradeText[index_].gameObject.SetActive(false);
                UIEventListener.Get(Slot[index_].transform.transform.gameObject).onClick = null;
                UIEventListener.Get(Slot[index_].transform.transform.gameObject).parameter = null;
                return;
            }


            // At grade 0 the grade badge and label are hidden and only the item texture is set.
            if (ownitem_.MemGrade == 0)
            {
                Grade[index_].gameObject.SetActive(false);
                GradeText[index_].gameObject.SetActive(false);
                Grade[index_].gameObject.SetActive(false);
                Textur[index_].sellectTextureNum = ownitem_.MemBaseItem.MemUINumber;
            }
            else
            {
                Grade[index_].gameObject.SetActive(true);
                GradeText[index_].gameObject.SetActive(true);
                Textur[index_].sellectTextureNum = ownitem_.MemBaseItem.MemUINumber;
                string Progress_str = string.Empty;
                // Grades 1 to 3 each pick a label text. Any other grade leaves the label empty but
                // still shows the badge.
                switch (ownitem_.MemGrade)
                {
                    case 1: Progress_str = COtherGameTextXml.GetInstance.GetGameTextData(1709); break;
                    case 2: Progress_str = COtherGameTextXml.GetInstance.GetGameTextData(1731); break;
                    case 3: Progress_str = COtherGameTextXml.GetInstance.GetGameTextData(1723); break;
                }

                GradeText[index_].text = Progress_str;
                // Badge icons are zero based, so grade 1 uses icon 0 and grade 3 uses icon 2.
                Grade[index_].sellectIconNum = ownitem_.MemGrade - 1;

                ItemGradeFontColor gradeColor = new ItemGradeFontColor();
                GradeText[index_].color = gradeColor.GetItemGradeColor(ownitem_.MemGrade);
                GradeText[index_].effectColor = gradeColor.GetItemGradeOutLineColor(ownitem_.MemGrade);
            }

            Enchant[index_].gameObject.SetActive(true);
            // An enchant of 0 shows nothing. For example, an enchant of 3 shows "+3".
            if (ownitem_.MemEnchantSlot == 0)
            {
                Enchant[index_].text = string.Empty;
            }
            else
            {
                Enchant[index_].text = "+" + ownitem_.MemEnchantSlot.ToString();
            }


            // The lock marker appears when the item's job code, parsed as an int, differs from
            // jobcode_. int.Parse throws if MemJobCode is not a whole number.
            if (int.Parse(ownitem_.MemBaseItem.MemJobCode) == jobcode_)
            {
                ulock[index_].gameObject.SetActive(false);
            }
            else
            {
                ulock[index_].gameObject.SetActive(true);
            }

            // ETC items run after the grade and lock steps and override them. Lock, enchant and
            // grade are hidden and the count is shown instead, except for HIDDENREQUEST items. A
            // count of 0 shows as empty.
            if (ownitem_.MemBaseItem.MemItemType == CBaseItem.eItemType.ETC)
            {
                ulock[index_].gameObject.SetActive(false);
                Enchant[index_].gameObject.SetActive(false);
                GradeText[index_].gameObject.SetActive(false);
                Grade[index_].gameObject.SetActive(false);
                ItemCount[index_].gameObject.SetActive(true);
                if ((ownitem_.MemBaseItem as CEtcItem).MemEtcType == CBaseItem.eEtcType.HIDDENREQUEST)
                {
                    ItemCount[index_].gameObject.SetActive(false);
                    ItemCount[index_].text = string.Empty;
                }
                else if (ownitem_.MemCount == 0)
                {
                    ItemCount[index_].text = string.Empty;
                }
                else
                {
                    ItemCount[index_].text = ownitem_.MemCount.ToString();
                }
            }
            else
            {
                ItemCount[index_].gameObject.SetActive(false);
            }

            if (ownitem_.MemNewItem)
            {
                newitem[index_].gameObject.SetActive(true);
            }
            else
            {
                newitem[index_].gameObject.SetActive(false);
            }

            // Any item that is not a CEquipItem has its grade hidden again here, even if the grade
            // step showed it.
            CEquipItem equip = ownitem_.MemBaseItem as CEquipItem;
            if (equip == null)
            {
                GradeText[index_].gameObject.SetActive(false);
                Grade[index_].gameObject.SetActive(false);
            }

            // The check mark is cleared first. It is shown only when item multi-sale mode is on
            // and checkmultisale_ maps this item's MemItemIndex to true, and a missing key counts
            // as unchecked.
            Check[index_].gameObject.SetActive(false);
            if (CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Item && checkmultisale_.ContainsKey(ownitem_.MemItemIndex) && checkmultisale_[ownitem_.MemItemIndex])
            {
                Check[index_].gameObject.SetActive(true);
            }

            // The click handler receives the COwnItem through the listener parameter, the same
            // value the Find methods read.
            UIEventListener.Get(Slot[index_].transform.transform.gameObject).onClick = delegate_;
            UIEventListener.Get(Slot[index_].transform.transform.gameObject).parameter = ownitem_;
        }

        /// <summary>
        /// Returns the first slot, in order 0 to 2, whose stored item is any CEquipItem, or null if
        /// there is none.
        /// </summary>
        public GameObject FindFristEquip()
        {
            if (Slot == null)
            {
                return null;
            }

            for (int i = 0; i < Slot.Length; ++i)
            {
                if (null == Slot[i])
                {
                    continue;
                }

                COwnItem tItem = UIEventListener.Get(Slot[i].transform.gameObject).parameter as COwnItem;
                if (tItem == null)
                {
                    continue;
                }

                CEquipItem tEq = tItem.MemBaseItem as CEquipItem;
                if (tEq == null)
                {
                    continue;
                }

                return Slot[i].gameObject;
            }

            return null;

        }

        /// <summary>
        /// Same scan as FindFristEquip, but only an equip item whose MemEquipPart is WEAPON
        /// matches.
        /// </summary>
        public GameObject FindFristWeapon()
        {
            if (Slot == null)
            {
                return null;
            }

            for (int i = 0; i < Slot.Length; ++i)
            {
                if (null == Slot[i])
                {
                    continue;
                }

                COwnItem tItem = UIEventListener.Get(Slot[i].transform.gameObject).parameter as COwnItem;
                if (tItem == null)
                {
                    continue;
                }

                CEquipItem tEq = tItem.MemBaseItem as CEquipItem;
                if (tEq == null)
                {
                    continue;
                }

                if (tEq.MemEquipPart != CBaseItem.eEquipType.WEAPON)
                {
                    continue;
                }

                return Slot[i].gameObject;
            }

            return null;

        }

        /// <summary>
        /// Same scan again, matching only ARMOR equip items.
        /// </summary>
        public GameObject FindFristArmor()
        {
            if (Slot == null)
            {
                return null;
            }

            for (int i = 0; i < Slot.Length; ++i)
            {
                if (null == Slot[i])
                {
                    continue;
                }

                COwnItem tItem = UIEventListener.Get(Slot[i].transform.gameObject).parameter as COwnItem;
                if (tItem == null)
                {
                    continue;
                }

                CEquipItem tEq = tItem.MemBaseItem as CEquipItem;
                if (tEq == null)
                {
                    continue;
                }

                if (tEq.MemEquipPart != CBaseItem.eEquipType.ARMOR)
                {
                    continue;
                }

                return Slot[i].gameObject;
            }

            return null;

        }

    }
}
