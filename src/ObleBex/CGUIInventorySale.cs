/*
 * Orders owned items in ascending order by use level or grade, and drives the sell-confirmation
 * popup for a soldier or an item. SetData stores the owned type in MemType and fills either a
 * soldier view or an item view. It must come before Sell, because SaleCheck and SendPacket branch
 * on that stored type. Sell dispatches the OK and Cancel clicks. SaleCheck routes soldier sales
 * through a high-rank confirmation and a check on equipped items. SendPacket then sends a
 * one-entry sell request, plays the coin effect and sound, and closes the popup. The item or
 * soldier being sold is always read back from the inventory manager's last pick, not held here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace ObleBex
{

    /// <summary>
    /// Compares ascending by the base item's MemUseLevel and returns 0 for equal levels; both
    /// arguments are dereferenced, so a null item throws.
    /// </summary>
    class ItemLevelSort : IComparer<COwnItem>
    {
        public ItemLevelSort()
        {
        }

        public int Compare(COwnItem x, COwnItem y)
        {
            if (x.MemBaseItem.MemUseLevel < y.MemBaseItem.MemUseLevel)
                return -1;
            //값이 작은것이 왼쪽으로 가게된다
            if (x.MemBaseItem.MemUseLevel > y.MemBaseItem.MemUseLevel)
                return 1;
            return 0;

        }
    }
    /// <summary>
    /// Compares ascending by MemGrade, e.g. grades 3 and 1 give 1, moving the grade-3 item to the
    /// right.
    /// </summary>
    class ItemGradeSort : IComparer<COwnItem>
    {
        public ItemGradeSort()
        {
            
        }

        public int Compare( COwnItem x, COwnItem y )
        {
            if (x.MemGrade < y.MemGrade)
                return -1;
            //값이 작은것이 왼쪽으로 가게된다
            if (x.MemGrade > y.MemGrade)
                return 1;
            return 0;
            
        }
    }
    
    public class CGUIInventorySale 
    {
        GameObject MemObj;

        UIButton MemSaleBtn;
        UIButton MemCancleBtn;
        UILabel MemName;
        UILabel MemDetail;
        UILabel MemMoney;

        UITexture MemTexture;
        UILabel MemEnchant;
        UIImagesIcon MemGrade;
        UILabel MemLevel;
        UILabel MemGradeText;
        /// <summary>
        /// Holds the eOwnType value from the last SetData call; SaleCheck and SendPacket act only
        /// on SOLDIER or ITEM_PACKET.
        /// </summary>
        int MemType;
        GameObject MemGoldInEffect;

        /// <summary>
        /// NGUI hex color tags, prefixed to the item name so the label renders it in the grade's
        /// color.
        /// </summary>
        string MemMagicColor = "[5E9EFF]" ;
        string MemRareColor = "[FFA247]" ;
        string MemLegendColor = "[A63CFF]" ;

        public CGUIInventorySale()
        {
        }

        public void Init(Transform obj_)
        {
            MemObj = obj_.gameObject;
            MemSaleBtn = obj_.FindChild("OkBtn").GetComponent<UIButton>();
            MemSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1915 );
            // Both buttons call Sell, which tells them apart by object name, so the child names
            // "OkBtn" and "CancleBtn" must not change.
            UIEventListener.Get(MemSaleBtn.gameObject).onClick = Sell;
            MemCancleBtn = obj_.FindChild("CancleBtn").GetComponent<UIButton>();
            MemCancleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1901 );
            UIEventListener.Get(MemCancleBtn.gameObject).onClick = Sell;

            MemName = obj_.FindChild("Name").GetComponent<UILabel>();
            MemDetail = obj_.FindChild("Detail").GetComponent<UILabel>();
            MemMoney = obj_.FindChild("Money/text").GetComponent<UILabel>();

            MemTexture = obj_.FindChild("Info/tex_Item").GetComponent<UITexture>();
            MemEnchant = obj_.FindChild("Info/enchant").GetComponent<UILabel>();
            MemGrade = obj_.FindChild("Info/Grade").GetComponent<UIImagesIcon>();
            MemLevel = obj_.FindChild("Info/level").GetComponent<UILabel>();
            MemGradeText = obj_.FindChild("Info/Grade/Label").GetComponent<UILabel>();

            MemGoldInEffect = UnityEngine.GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinin01").gameObject;

        }

        public void SetData(int type_)
        {
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name, this.Close);

            CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eItem_sale_PopUp);
            MemObj.SetActive(true);
            // The coin effect is turned off on open so that SendPacket can activate it again and
            // replay it.
            if( MemGoldInEffect.activeInHierarchy )
            {
                MemGoldInEffect.SetActive( false );
            }

            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);

            MemType = type_;

			// In the soldier view the grade widgets are hidden, and the price is the mercenary's
			// sale proceeds formatted by ComputeMoney.
			if ( MemType == ( int )eOwnType.SOLDIER )	//용병일떄
            {
                MemGrade.gameObject.SetActive(false);
                MemGradeText.gameObject.SetActive(false);

                CSoldierDataBase data = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();

                MemMoney.text = ComputeMoney.GetInstance.Getmoney( data.mercenaryBase_.MemSaleProceeds );

                // The icon material is swapped only when the resource loads; otherwise the
                // material from the previous use stays.
                Object temp = Resources.Load("Material/Char_IconMaterial");
                if (null != temp)
                {
                    MemTexture.material = temp as Material;
                }
                MemTexture.sellectTextureNum = ( int )data.mercenaryBase_.MemTextureNumber;


                // Level 5 with enchant 0 gives "LV.5 Name"; enchant 3 gives "LV.5 Name +3" and an
                // enchant label of "+3". Detail inserts the same string into text 1107 as its {0}.
                if (0 == data.enchant_)
                {
                    MemEnchant.text = string.Empty;
                    MemName.text = "LV."+data.level +" "+ data.mercenaryBase_.MemName;
                    MemDetail.text = string.Format( COtherGameTextXml.GetInstance.GetGameTextData(1107), "LV." + data.level + " " + data.mercenaryBase_.MemName );
                }
                else
                {
                    MemEnchant.text = "+" + data.enchant_.ToString();
                    MemName.text = "LV." + data.level + " " + data.mercenaryBase_.MemName + " +" + data.enchant_;
                    MemDetail.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1107), "LV." + data.level + " " + data.mercenaryBase_.MemName + " +" + data.enchant_);
                }

                MemLevel.text = "LV."+data.level.ToString();

                // Returning skips the item branch; a type matching neither branch leaves the popup
                // shown with the old widget contents.
                return;
            }
			else if ( MemType == ( int )eOwnType.ITEM_PACKET )				//아이템일때
            {
                MemGrade.gameObject.SetActive(true);
                MemGradeText.gameObject.SetActive(true);

                COwnItem itemdata = CGUIInventoryMngr.GetInstance.GetLastPick_Item();


                // The color defaults to the magic color, so a grade outside the four checked
                // values gets that color and an empty grade text.
                string strcolor = MemMagicColor;
                string strgrade = string.Empty;

                if ( ( int )eItemGrade.NORMAL == itemdata.MemGrade)
                {
                    strcolor = "[FFFFFF]";
                    strgrade =  COtherGameTextXml.GetInstance.GetGameTextData(1726);
                }
                else if ( ( int )eItemGrade.MAGIC == itemdata.MemGrade)
                {
                    strcolor = MemMagicColor;
                    strgrade = COtherGameTextXml.GetInstance.GetGameTextData( 1709 );
                }
                else if ( ( int )eItemGrade.RARE == itemdata.MemGrade)
                {
                    strcolor = MemRareColor;
                    strgrade = COtherGameTextXml.GetInstance.GetGameTextData( 1731 );
                }
                else if ( ( int )eItemGrade.LEGEND == itemdata.MemGrade)
                {
                    strcolor = MemLegendColor;
                    strgrade = COtherGameTextXml.GetInstance.GetGameTextData( 1723 );
                }
                MemMoney.text = ComputeMoney.GetInstance.Getmoney( itemdata.MemBaseItem.MemSaleProceeds );

                Object temp = Resources.Load("Material/Item_IconMaterial");
                if (null != temp)
                {
                    MemTexture.material = temp as Material;
                }
                MemTexture.sellectTextureNum = itemdata.MemBaseItem.MemUINumber;

                if( 0 == itemdata.MemEnchantSlot )
                {
                    MemEnchant.text = string.Empty;
                    // A rare item with enchant 2 becomes MemRareColor + "[" + grade text + "]" +
                    // name + " +2"; the detail text omits the color prefix.
                    MemName.text = strcolor + "[" + strgrade.ToString() + "]" + itemdata.MemBaseItem.MemItemName;
                    MemDetail.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1107), "[" + strgrade.ToString() + "]" + itemdata.MemBaseItem.MemItemName );
                }
                else
                {
                    MemEnchant.text = "+" + itemdata.MemEnchantSlot.ToString();
                    MemName.text = strcolor + "[" + strgrade.ToString() + "]" + itemdata.MemBaseItem.MemItemName + " +" + itemdata.MemEnchantSlot;
                    MemDetail.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1107), "[" + strgrade.ToString() + "]" + itemdata.MemBaseItem.MemItemName + " +" + itemdata.MemEnchantSlot);
                }

                MemLevel.text = string.Empty;

                // The lookup only gates the grade icon and text below; when the result is not a
                // CEquipItem, `as` gives null and the grade widgets keep the state set above.
                CEquipItem baseitem = COtherXMLParser.GetInstance.GetItemData( itemdata.MemBaseItem.MemItemCode ) as CEquipItem;

                if (null == baseitem)
                {
                }
                else
                {
                    string strgraade = string.Empty;

                    // Unlike the name prefix, NORMAL yields an empty grade label here.
                    switch (itemdata.MemGrade)
                    {
                        case (int)eItemGrade.NORMAL: 
                            break;
                        case (int)eItemGrade.MAGIC:
                            strgraade = COtherGameTextXml.GetInstance.GetGameTextData( 1709 );
                            break;
                        case (int)eItemGrade.RARE:
                            strgraade = COtherGameTextXml.GetInstance.GetGameTextData( 1731 );
                            break;
                        case (int)eItemGrade.LEGEND:
                            strgraade = COtherGameTextXml.GetInstance.GetGameTextData( 1723 );
                            break;
                    }

                    MemGradeText.text = strgraade;

                    // Grades below MAGIC hide the icon; otherwise the icon index is the grade
                    // value minus one.
                    if (itemdata.MemGrade < ( int )eItemGrade.MAGIC)
                    {
                        MemGrade.gameObject.SetActive(false);
                    }
                    else
                    {
                        MemGrade.gameObject.SetActive(true);
                        //선택시 아이콘

                        MemGrade.sellectIconNum = itemdata.MemGrade-1;

                        //선택시 폰트 칼라 변경
                        ItemGradeFontColor item = new ItemGradeFontColor();
                        // The fill and outline colors both come from the grade, so the label
                        // matches the grade icon.
                        MemGradeText.color = item.GetItemGradeColor(itemdata.MemGrade);
                        MemGradeText.effectColor = item.GetItemGradeOutLineColor(itemdata.MemGrade);

                    }
                }



                return;
            }
            
            

        }

        /// <summary>
        /// Hides the popup and its background without unregistering the close delegate.
        /// </summary>
        public void FirstInit()
        {
            MemObj.SetActive(false);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
        }


        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);
            MemObj.SetActive(false);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
        }

        public void Sell(GameObject ptr_, object obj_)
        {
            if ("OkBtn" == ptr_.name)
            {
                SaleCheck();
            }

            if ("CancleBtn" == ptr_.name)
            {
                Close();
            }
        }

        void SaleCheck()
        {
            if (MemType == ( int )eOwnType.SOLDIER)
            {
                // The popup closes before any confirmation opens, so a follow-up popup replaces it
                // on screen.
                Close();
                CSoldierDataBase data = CGUIInventoryMngr.GetInstance.GetLastPick_Soldier();
                // A soldier at RANK_MYTH or above gets a SMALL confirmation with RankerSoldierSale
                // passed as its callback, and is not sold until that runs.
                if ((int)data.mercenaryBase_.MemRank >= (int)eCharacterRank.RANK_MYTH)
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1540), COtherGameTextXml.GetInstance.GetGameTextData(779), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, null, RankerSoldierSale, null);
                }
                else
                {
                    // When SoldierItemCheck reports true, only an ONLYOK notice is shown and no
                    // request is sent.
                    if (CGUIInventoryMngr.GetInstance.SoldierItemCheck(data) )
                    {

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(819), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null, null, null);
                    }
                    else
                    {
                        SendPacket();
                    }
                }

                return;
            }

            if (MemType == ( int )eOwnType.ITEM_PACKET)
            {
                SendPacket();
            }
            
        }


        /// <summary>
        /// Closes the confirmation and repeats the same SoldierItemCheck gate, so a high-rank
        /// soldier passes the same equipment check before selling.
        /// </summary>
        void RankerSoldierSale(GameObject obj_, object para_)
        {
            CPopupManager.GetInstance.PopupClose();
            CSoldierDataBase data = CGUIInventoryMngr.GetInstance.GetLastPick_Soldier();
            if (CGUIInventoryMngr.GetInstance.SoldierItemCheck(data))
            {

                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(819), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, null, null, null);
            }
            else
            {
                SendPacket();
            }
        }

        /// <summary>
        /// Closes the shared popup, then sends the sale without further checks.
        /// </summary>
        void EquipSoldierSale(GameObject obj_, object para_)
        {
            CPopupManager.GetInstance.PopupClose();
            SendPacket();
        }

        void SendPacket()
        {
            // Each request holds exactly one entry with count 1; soldiers send pk_ as
            // MERCENARY_COS, and items send MemItemIndex as ONLY_ITEM.
            if (MemType == ( int )eOwnType.SOLDIER)
            {
                CSoldierDataBase data = CGUIInventoryMngr.GetInstance.GetLastPick_Soldier();

                _stSellItemReq[] stSellItemReq_ = new _stSellItemReq[1];
                // Fields are set in place on the array element, which relies on _stSellItemReq
                // being a value type, since new slots of a reference type would be null.
                stSellItemReq_[0].itemindex = data.pk_;
                stSellItemReq_[0].categorize = ( int )eGameItemCategorize.MERCENARY_COS;
                stSellItemReq_[0].count = 1;
                AsyncSocketSampleApp.FrmClient.GetInstance.OnSellItem( stSellItemReq_ );

                // The effect is activated before Close, and Close leaves it alone, so the coin
                // animation keeps playing after the popup hides.
                MemGoldInEffect.SetActive( true );
                Close();
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1110");
                return;
            }

            if (MemType == ( int )eOwnType.ITEM_PACKET)
            {
                COwnItem data = CGUIInventoryMngr.GetInstance.GetLastPick_Item();

                _stSellItemReq[] stSellItemReq_ = new _stSellItemReq[1];
                stSellItemReq_[0].itemindex = data.MemItemIndex;
                stSellItemReq_[0].categorize = ( int )eGameItemCategorize.ONLY_ITEM;
                stSellItemReq_[0].count = 1;
                AsyncSocketSampleApp.FrmClient.GetInstance.OnSellItem( stSellItemReq_ );

                MemGoldInEffect.SetActive( true );
                Close();
                CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1110");
                return;
            }
        }
    
    }
}
