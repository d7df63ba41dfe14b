/*
 * Fills one soldier inventory scroll row of three slots, either from the player's soldiers or from
 * a friend's mercenaries, and picks a slot for a tutorial. SetData and FriendSetData build the
 * widget arrays on first use, set the slot at the given index and store the soldier as its click
 * parameter. Empty input hides that slot's overlays and clears its handler. The two fill paths
 * differ in the click handler, the new marker, the multi-sale check and the unlock button.
 * GetTutorialBtn relies on the ptext labels those methods show or hide.
 */
using UnityEngine;
using System.Collections.Generic;

using ObleBex;
namespace ScrollList
{
    public class CInven_Slodier_bar : cUIScrollListBase
    {
        UIButton UnLock;
        UIButton[] Slot = new UIButton[3];
        UISprite[] Check = new UISprite[3];
        UILabel[] Enchant = new UILabel[3];
        /// <summary>
        /// Overlay toggled together with Ptext, depending on whether the soldier's slot_ is
        /// nonzero.
        /// </summary>
        GameObject[] Gra = new GameObject[3];
        UILabel[] Ptext = new UILabel[3];
        UILabel[] Level = new UILabel[3];
        UITexture[] Textur = new UITexture[3];
        UISprite[] newitem = new UISprite[3];

        /// <summary>
        /// Besides caching widgets, this turns each portrait on and gives every ptext label the
        /// same fixed text once, so the fill methods only toggle its visibility.
        /// </summary>
        public void Init(GameObject obj_)
        {
            UnLock = obj_.transform.FindChild("UnLock").GetComponent<UIButton>();

            for (int i = 0; i < 3; ++i)
            {
                Slot[i] = obj_.transform.FindChild("Slot" + i.ToString()).GetComponent<UIButton>();
                Enchant[i] = Slot[i].transform.FindChild("enchant").GetComponent<UILabel>();
                Gra[i] = Slot[i].transform.FindChild("gra").gameObject;
                Check[i] = Slot[i].transform.FindChild("check").GetComponent<UISprite>();
                Textur[i] = Slot[i].transform.FindChild("tex_Char").GetComponent<UITexture>();
                Textur[i].transform.gameObject.SetActive(true);
                Level[i] = Slot[i].transform.FindChild("level").GetComponent<UILabel>();
                newitem[i] = Slot[i].transform.FindChild("new").GetComponent<UISprite>();
                Ptext[i] = Slot[i].transform.FindChild("ptext").GetComponent<UILabel>();
                Ptext[i].text = COtherGameTextXml.GetInstance.GetGameTextData(1877);
            }
        }

        /// <summary>
        /// Returns the first slot whose ptext label is not active in the hierarchy, which after a
        /// fill means a soldier with slot_ 0 or an empty slot. For example, with slot 0 marked and
        /// slot 1 unmarked it returns slot 1. If all three labels are active it falls back to slot
        /// 2, and before Init it returns null. If the row itself is inactive every label counts as
        /// inactive, so slot 0 is returned.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            if (Slot.Length < 3)
            {
                return null;
            }

            if (Slot[2] == null)
            {
                return null;
            }

            for (int n = 0; n < Ptext.Length; ++n)
            {
                if (Ptext[n] == null)
                {
                    continue;
                }

                if (Ptext[n].gameObject.activeInHierarchy == true)
                {
                    continue;
                }

                return Slot[n].gameObject;
            }

            return Slot[2].gameObject;
        }

        public void SetData(int iIndex_, CSoldierDataBase mercenary_, Dictionary<uint, bool> checkmultisale_, bool unlock_)
        {
            // Slot[0] is null until Init runs, so the first fill of a row triggers it.
            if (Slot[0] == null)
            {
                Init(this.gameObject);
            }
            UnLock.gameObject.SetActive(unlock_);
            UIEventListener.Get(UnLock.transform.gameObject).onClick = CGUIInventoryRender.GetInstance.SoldierScrollExtendBtn;

            if (mercenary_ == null)
            {
                newitem[iIndex_].gameObject.SetActive(false);
                Gra[iIndex_].gameObject.SetActive(false);
                Check[iIndex_].gameObject.SetActive(false);
                Enchant[iIndex_].gameObject.SetActive(false);
                Level[iIndex_].gameObject.SetActive(false);
                Textur[iIndex_].sellectTextureNum = 0;
                Ptext[iIndex_].gameObject.SetActive(false);
                UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).onClick = null;
                UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).parameter = null;
                return;
            }

            Check[iIndex_].gameObject.SetActive(false);
            Enchant[iIndex_].gameObject.SetActive(true);
            Level[iIndex_].gameObject.SetActive(true);
            // A nonzero slot_ shows both the overlay and the ptext label, and 0 hides both.
            if (mercenary_.slot_ != 0)
            {
                Gra[iIndex_].gameObject.SetActive(true);
                Ptext[iIndex_].gameObject.SetActive(true);
            }
            else
            {
                Gra[iIndex_].gameObject.SetActive(false);
                Ptext[iIndex_].gameObject.SetActive(false);
            }

            // An enchant of 0 shows nothing. For example, an enchant of 2 shows "+2".
            if (mercenary_.enchant_ != 0)
            {
                Enchant[iIndex_].text = "+" + mercenary_.enchant_.ToString();
            }
            else
            {
                Enchant[iIndex_].text = string.Empty;
            }

            Check[iIndex_].gameObject.SetActive(false);
            // The check appears only in soldier multi-sale mode and when checkmultisale_ maps this
            // soldier's pk_ to true.
            if (CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Soldier && checkmultisale_.ContainsKey(mercenary_.pk_) && checkmultisale_[mercenary_.pk_])
            {
                Check[iIndex_].gameObject.SetActive(true);
            }

            if (mercenary_.newSoldier)
            {
                newitem[iIndex_].gameObject.SetActive(true);
            }
            else
            {
                newitem[iIndex_].gameObject.SetActive(false);
            }

            Textur[iIndex_].sellectTextureNum = (int)mercenary_.mercenaryBase_.MemTextureNumber;
            Level[iIndex_].text = "LV." + mercenary_.level.ToString();
            // Clicks go to the inventory's SoldierBtn, which gets the soldier through the listener
            // parameter.
            UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).onClick = CGUIInventoryRender.GetInstance.SoldierBtn;
            UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).parameter = mercenary_;

        }
        /// <summary>
        /// Fills a slot from a friend's mercenary for viewing. The unlock button and new marker are
        /// always hidden, no multi-sale check is shown, and the caller's btn_ receives clicks with
        /// the mercenary as parameter.
        /// </summary>
        public void FriendSetData(int iIndex_, CMyFriendMercenary mercenary_, UIEventListener.VoidDelegate btn_)
        {
            if (Slot[0] == null)
            {
                Init(this.gameObject);
            }
            UnLock.gameObject.SetActive(false);

            if (mercenary_ == null)
            {
                newitem[iIndex_].gameObject.SetActive(false);
                Gra[iIndex_].gameObject.SetActive(false);
                Check[iIndex_].gameObject.SetActive(false);
                Enchant[iIndex_].gameObject.SetActive(false);
                Level[iIndex_].gameObject.SetActive(false);
                Textur[iIndex_].sellectTextureNum = 0;
                Ptext[iIndex_].gameObject.SetActive(false);
                UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).onClick = null;
                UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).parameter = null;
                return;
            }

            Check[iIndex_].gameObject.SetActive(false);
            Enchant[iIndex_].gameObject.SetActive(true);
            Level[iIndex_].gameObject.SetActive(true);
            newitem[iIndex_].gameObject.SetActive(false);
            if (mercenary_.slot_ != 0)
            {
                Gra[iIndex_].gameObject.SetActive(true);
                Ptext[iIndex_].gameObject.SetActive(true);
            }
            else
            {
                Gra[iIndex_].gameObject.SetActive(false);
                Ptext[iIndex_].gameObject.SetActive(false);
            }

            if (mercenary_.enchant_ != 0)
            {
                Enchant[iIndex_].text = "+" + mercenary_.enchant_.ToString();
            }
            else
            {
                Enchant[iIndex_].text = string.Empty;
            }

            Textur[iIndex_].sellectTextureNum = (int)mercenary_.mercenaryBase_.MemTextureNumber;
            // Friend data keeps its level in level_ rather than level.
            Level[iIndex_].text = "LV." + mercenary_.level_.ToString();

            UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).parameter = mercenary_;
            UIEventListener.Get(Slot[iIndex_].transform.transform.gameObject).onClick = btn_;

        }
    }
}
