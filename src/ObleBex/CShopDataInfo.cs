/*
 * Describes one shop entry backed by a catalogue item, a card or an owned item; each constructor
 * sets only its own source and leaves the other two null. Every property checks the sources in a
 * fixed order. Card comes first for prices and UI number; the owned item comes before the
 * catalogue item elsewhere. A property falls back to 0, 1 or null when no source answers. Owned
 * items read prices and UI number through MemBaseItem, so that reference must be set.
 */
using UnityEngine;

namespace ObleBex
{
    public class CShopDataInfo
    {
        private ushort MemShopCode;
        private CBaseItem MemItemData;
        private CBaseCard MemCardData;
        private COwnItem MemOwnItem;

        public CShopDataInfo(ushort shopcode_, CBaseItem itemdata_)
        {
            MemShopCode = shopcode_;
            MemItemData = itemdata_;
            MemCardData = null;
            MemOwnItem = null;
        }

        public CShopDataInfo(ushort shopcode_, CBaseCard carddata_)
        {
            MemShopCode = shopcode_;
            MemItemData = null;
            MemCardData = carddata_;
            MemOwnItem = null;
        }

        public CShopDataInfo(ushort shopcode_, COwnItem ownitem_)
        {
            MemShopCode = shopcode_;
            MemItemData = null;
            MemCardData = null;
            MemOwnItem = ownitem_;
        }

        /// <summary>
        /// Only owned items carry an inventory index; card and catalogue entries return 0.
        /// </summary>
        public uint ItemIndex
        {
            get
            {
                if (MemOwnItem != null)
                    return MemOwnItem.MemItemIndex;
                
                return 0;
            }
        }

        /// <summary>
        /// Cards use their own buy price; owned and catalogue items both read MemBuyProceeds from
        /// the base item.
        /// </summary>
        public int BuyPrice
        {
            get
            {
                if (MemCardData != null)
                    return MemCardData.MemBuyPrice;

                if (MemOwnItem != null)
                    return MemOwnItem.MemBaseItem.MemBuyProceeds;

                if (MemItemData == null)
                    return 0;
                
                return MemItemData.MemBuyProceeds;
            }
        }

        public int SellPrice
        {
            get
            {
                if (MemCardData != null)
                    return MemCardData.MemSellPrice;
                
                if (MemOwnItem != null)
                    return MemOwnItem.MemBaseItem.MemSaleProceeds;

                if (MemItemData == null)
                    return 0;

                return MemItemData.MemSaleProceeds;
            }
        }

        /// <summary>
        /// Card UI numbers are stored as text and parsed here, so a non-numeric value makes
        /// int.Parse throw a FormatException.
        /// </summary>
        public int UINumber
        {
            get
            {
                if (MemCardData != null)
                    return int.Parse(MemCardData.MemSmallUIImageNum);
                
                if (MemOwnItem != null)
                    return MemOwnItem.MemBaseItem.MemUINumber;

                if (MemItemData == null)
                    return 0;

                return MemItemData.MemUINumber;
            }
        }

        public ushort ShopCode
        {
            get
            {
                return MemShopCode;
            }
        }

        /// <summary>
        /// Owned items return their base item, so item data is non-null for both item kinds and
        /// null for card entries.
        /// </summary>
        public CBaseItem ItemData
        {
            get
            {
                if (MemOwnItem != null)
                    return MemOwnItem.MemBaseItem;

                if (MemItemData != null)
                    return MemItemData;
                
                return null;
            }
        }

        public CBaseCard CardData
        {
            get
            {
                if (MemCardData == null)
                    return null;
                   
                else
                    return MemCardData;
            }
        }

        /// <summary>
        /// For an owned item the maximum is the count held. For a catalogue item it is the bunch
        /// size, with zero or negative raised to 1. Example: bunch 0 gives 1 and bunch 20 gives 20;
        /// cards give 1.
        /// </summary>
        public int ItemCountMax
        {
            get
            {
                if (MemOwnItem != null)
                {
                    return MemOwnItem.MemCount;
                }

                if (MemItemData != null)
                {
                    if (MemItemData.MemItemBunch <= 0)
                        return 1;

                    return MemItemData.MemItemBunch;
                }
            
                return 1;
            }
        }

        /// <summary>
        /// Owned items report the count held; catalogue and card entries count as a single unit.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (MemOwnItem != null)
                {
                    return MemOwnItem.MemCount;
                }

                return 1;
            }
        }

        public COwnItem OwnItem
        {
            get
            {
                if (MemOwnItem != null)
                {
                    return MemOwnItem;
                }
                return null;
            }
        }
    }
}
