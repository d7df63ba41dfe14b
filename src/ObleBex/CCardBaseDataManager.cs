/*
 * Keeps the player's owned cards in one shared dictionary keyed by pk, created on first use of
 * GetInstance, and offers lookups, removals, enchant and slot updates on the stored CCardBaseData
 * objects. The Slot field drives most queries: slot lookups and the fighting-power sum skip Slot
 * 0, and slots 4 to 6 feed the summon icon map. SetCardDeleteState takes a snapshot of the current
 * entries, so CardDataRollBack can restore them later. GetFightingPower scores equipped cards by
 * looking up each card's definition through COtherXMLParser. The four XML data classes at the top
 * are plain field holders with no behaviour here.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObleBex
{
//-------------------------------------------------------------------------
   public class CCardXmlData
   {
      /// <summary>
      /// Flat record that holds the fields of CCardListXmldata followed by those of
      /// CCardSkillXmldata, renamed with a MemCard prefix.
      /// </summary>
      public string MemCardName;
      public int MemCardCode;
      public string MemCardClass;
      public string MemCardType;
      public int MemCardGrade;
      public string MemCardRank;

      public string MemCardSpeech;

      public int MemCardUIimageNum;
      public int MemCardSmallUIimageNum;
      public int MemCardSummonCode;
      public int MemCardSkillCode;
      public int MemCardBuyPrice;
      public int MemCardSellPrice;
      public string MemCardCharacter;
      public int MemCardCost;
      public int MemCardPhysicalDefence;
      public int MemCardMagicDefence;
      public string MemCardSummonType;
      public string MemCardSkillName;
      public string MemCardSkillTargetTeam;
      public string MemCardSkillTargetType;
      public string MemCardSkillTargetScope;
      public int MemCardSkillSpendMp;
      public float MemCardSkillIncreaseacTime;
      public string MemCardSkillCompare;
      public int MemCardSkillDamage;
      public int MemCardSkillAttackCount;
      public int MemCardSkillOptionID;
      public string MemCardSkillAnimationType;
      public string MemCardSkillProperty;
      public string MemCardSkillBuffState;
      public string MemCardSkillText;
      public int MemCardSkillBuffCode;
      public int MemCardSkillGaugeEnergy;
   }

   public class CCardListXmldata
   {
      public string MemCardName;
      public int MemCardCode;
      public string MemCardClass;
      public string MemCardType;
      public int MemCardGrade;
      public string MemCardRank;
      public string MemCardSpeech;

      public int MemCardUIimageNum;
      public int MemCardSmallUIimageNum;
      public int MemCardSummonCode;
      public int MemCardSkillCode;
      public int MemCardBuyPrice;
      public int MemCardSellPrice;
      public string MemCardCharacter;
      public int MemCardCost;
      public int MemCardPhysicalDefence;
      public int MemCardMagicDefence;
      public string MemCardSummonType;
   }

   public class CCardSkillXmldata 
   {
      public string MemSkillName;
      public int MemSkillCode;
      public string MemSkillTargetTeam;
      public string MemSkillTargetType;
      public string MemSkillTargetScope;
      public int MemSkillSpendMp;
      public float MemSkillIncreaseacTime;
      public string MemSkillCompare;
      public int MemSkillDamage;
      public int MemSkillAttackCount;
      public int MemSkillOptionID;
      public string MemSkillAnimationType;
      public string MemSkillProperty;
      public string MemSkillBuffState;
      public string MemSkillText;
      public int MemSkillBuffCode;
      public int MemSkillGaugeEnergy;
   }

   public class CCardSummonReadXmlData 
   {
      public string MemSummonName;
      public int MemSummonChildHeader;
      public string MemSummonFile;
      public int MemSummonHp;
      public int MemSummonDef;
      public int MemSummonMagicDef;
      public int MemSummonHit;
      public int MemSummonEva;
      public int MemSummonCri;
      public int MemSummonAct;
      public int MemSummonOptionID;
   }
//-------------------------------------------------------------------------

   public class CCardBaseDataManager
   {
      /// <summary>
      /// Created on the first GetInstance read and reused after that. The constructor is public, so
      /// separate instances can still be made with new.
      /// </summary>
      private static CCardBaseDataManager Instance;

      public byte MemFirstTotalSendCnt = 0;
      /// <summary>
      /// Public and also handed out by MyCardLoad, so callers read and change this live dictionary
      /// directly.
      /// </summary>
      public Dictionary<uint, CCardBaseData> MemCardData = new Dictionary<uint, CCardBaseData>();
      /// <summary>
      /// Filled by CardDataBackUp with the same object references as MemCardData, not with copies.
      /// </summary>
      private Dictionary<uint, CCardBaseData> MemBackUpCardData = new Dictionary<uint, CCardBaseData>();
      /// <summary>
      /// Only stored and read back here, through SetDestroyCardPk and GetDestroyCardPk.
      /// </summary>
      private uint MemDestroyPk = 0;

      private eCARDDELETESTATE MemCardDeleteState;


      public CCardBaseDataManager ()
      {

      }

      public static CCardBaseDataManager GetInstance
      {
         get
         {
            if (null == Instance)
            {
               Instance = new CCardBaseDataManager();
            }
            return Instance;
         }
      }

      public void Delete(uint cardpk_)
      {
         // Removing a pk that is not present does nothing.
         MemCardData.Remove(cardpk_);
      }

      public void ShopInDelete(uint cardpk_)
      {
      }

      public Dictionary<uint, CCardBaseData> MyCardLoad()
      {
         // Returns the live dictionary, not a copy; adding or removing through it changes this
         // manager's state.
         return MemCardData;
      }

      public void Clear()
      {
         MemCardData.Clear();
      }

      public void SetDestroyCardPk(uint pk_)
      {
         MemDestroyPk = pk_;
      }
      public uint GetDestroyCardPk( )
      {
         return MemDestroyPk;
      }

      public CCardBaseData LoadCardData(uint pk_)
      {
         CCardBaseData tempdata;

         // An unknown pk gives null, so callers must check the result before using it.
         if(false == MemCardData.ContainsKey(pk_))
            return null;

         tempdata = MemCardData[pk_];

         return tempdata;
      }

      //Enchant,Exchange Update
      public void CardEnchantReward(uint pk_,byte enchant_)
      {
         // An unknown pk is ignored without any error.
         if(MemCardData.ContainsKey(pk_))
         {
            MemCardData[pk_].Enchant = enchant_;
         }         
      }

      public void CardExchange(uint pk_,byte number_)
      {
         if(MemCardData.ContainsKey(pk_))
         {
            MemCardData[pk_].Enchant = number_;
         }
      }

      //Slot 
      public CCardBaseData FindCardSlot(ushort slot_)
      {
         // Slot 0 never matches. For any other slot, the first card holding it in the dictionary's
         // enumeration order is returned, or null if none.
         if(0 == slot_)
            return null;

         return MemCardData.Values.FirstOrDefault(p => p.Slot == slot_);         
      }

      public int GetMyCardCount()
      {
         return MemCardData.Count;
      }


      public void SlotChange(uint pk_ , int slot_)
      {
         // The indexer throws KeyNotFoundException for a pk that is not stored; the null check
         // only guards null values. No check is made for another card already in slot_, so two
         // cards can end up sharing a slot.
         if (MemCardData[pk_] != null)
         {
            MemCardData[pk_].Slot = (ushort)slot_;
         }
      }

      public void EquipSlotChange(uint pk_, int slot_)
      {
         if (MemCardData[pk_] != null)
         {
            // The scan covers every card, pk_ included. If any card already holds slot_, nothing
            // changes. For example, with card A in slot 2, EquipSlotChange(B, 2) leaves B where it
            // was.
            bool already_ = false;     

            foreach ( KeyValuePair<uint , CCardBaseData > data_ in MemCardData )
            {
               if (data_.Value.Slot == slot_)
               {
                  already_ = true;
               }
            }

            if (false == already_)
            {
               MemCardData[pk_].Slot = (ushort)slot_;
            }
         }
      }

      public Dictionary<ushort,int > GetEquipSummonData()
      {
         Dictionary<ushort , int> temp_ = new Dictionary<ushort,int>();
         temp_.Clear();

         foreach ( KeyValuePair<uint , CCardBaseData > data_ in MemCardData)
         {
            // The definition is looked up for every card, but only slots 4, 5 and 6 are recorded.
            // The first card met per slot wins. Its MemSmallUIImageNum string is parsed with
            // int.Parse, which throws FormatException on non-numeric text.
            CBaseCard card_  = COtherXMLParser.GetInstance.GetCardData(data_.Value.Code);
            if (4 == data_.Value.Slot)
            {
               if (false == temp_.ContainsKey(data_.Value.Slot))
               {
                  temp_.Add(data_.Value.Slot , int.Parse(card_.MemSmallUIImageNum));
               }
            }

            if (5 == data_.Value.Slot )
            {
               if (false == temp_.ContainsKey(data_.Value.Slot))
               {
                  temp_.Add(data_.Value.Slot, int.Parse(card_.MemSmallUIImageNum));
               }
            }

            if (6 == data_.Value.Slot)
            {
               if (false == temp_.ContainsKey(data_.Value.Slot))
               {
                  temp_.Add(data_.Value.Slot, int.Parse(card_.MemSmallUIImageNum));
               }                
            }
         }

         return temp_;
      }


      private void CardDataBackUp()
      {
         // The old snapshot is cleared first, so Add cannot hit duplicate keys left over from an
         // earlier backup.
         if(null != MemBackUpCardData)
         {
            MemBackUpCardData.Clear();
         }

         foreach(KeyValuePair<uint , CCardBaseData> cardData_ in MemCardData)
         {
            MemBackUpCardData.Add(cardData_.Key , cardData_.Value);
         }
      }

      public void CardDataRollBack()
      {
         // Restores the pk entries saved at the last SetCardDeleteState and then empties the backup.
         // Field changes made to those same objects since the backup stay in place. A second call
         // with no new backup leaves MemCardData empty.
         if(null != MemCardData)
         {
            MemCardData.Clear();
            foreach(KeyValuePair<uint , CCardBaseData > card_ in MemBackUpCardData)
            {
               MemCardData.Add(card_.Key , card_.Value);
            }
            MemBackUpCardData.Clear();
         }
      }

      public void SetCardDeleteState(eCARDDELETESTATE state_)
      {
         // Every call takes a fresh snapshot, so a later rollback restores the entries as they
         // stood at the most recent call.
         MemCardDeleteState = state_;
         CardDataBackUp();
      }

      public eCARDDELETESTATE GetCardDeleteState()
      {
         return MemCardDeleteState;
      }


		public int GetFightingPower()
		{
			// The enchant lists run parallel to the card lists: summonEnchant_[i] belongs to
			// summonList_[i], and the same holds for the skill lists.
			List<CBaseCard> summonList_ = new List<CBaseCard>();
			List<CBaseCard> skillList_ = new List<CBaseCard>();
			List<byte> summonEnchant_ = new List<byte>();
			List<byte> skillEnchant_ = new List<byte>();
			int point_ = 0;

			foreach ( KeyValuePair<uint , CCardBaseData > data_ in MemCardData)
			{
				if(0 == data_.Value.Slot)
					continue;

				CBaseCard card_  = COtherXMLParser.GetInstance.GetCardData(data_.Value.Code);

				if(null == card_)
					continue;

				// Card types other than SUMMON and SKILL add nothing to the score.
				switch(card_.MemCardType)
				{
				case eCardType.SUMMON:
					summonList_.Add(card_);
					summonEnchant_.Add(data_.Value.Enchant);
					break;
				case eCardType.SKILL:
					skillList_.Add(card_);
					skillEnchant_.Add(data_.Value.Enchant);
					break;
				}
			}

			for(int i = 0; i < summonList_.Count; ++i)
			{
				point_ += SummonCalculate(summonList_[i], summonEnchant_[i]);
			}
			for(int i = 0; i < skillList_.Count; ++i)
			{
				point_ += SkillCalculate(skillList_[i], skillEnchant_[i]);
			}
			return point_;
		}

		/// <summary>
		/// Scores 12 per enchant step, plus 20 times the rank value when the card's skill has a
		/// non-zero MemBuffCode. Example: enchant 3 at rank S with a buff gives 3*12 + 5*20 = 136;
		/// without a buff it gives 36.
		/// </summary>
		private int SummonCalculate(CBaseCard card_, byte enchant_)
		{
			CSkillData skillData_ = COtherXMLParser.GetInstance.GetSkillData(card_.MemCardID);
			int result_ = 0;
			result_ += enchant_ * 12;
			if(0 != skillData_.MemBuffCode)
			{
				result_ += RankValue (card_.MemCardRank) *20;
			}

			return result_;
		}

		/// <summary>
		/// Uses the same formula as SummonCalculate, applied to skill cards.
		/// </summary>
		private int SkillCalculate(CBaseCard card_, byte enchant_)
		{
			CSkillData skillData_ = COtherXMLParser.GetInstance.GetSkillData(card_.MemCardID);
			int result_ = 0;
			result_ += enchant_ * 12;
			if(0 != skillData_.MemBuffCode)
			{
				result_ += RankValue (card_.MemCardRank) *20;
			}

			return result_;
		}

		private int RankValue(CBaseCard.eCardRank rank_)
		{
			// Maps ranks D through SSS to 1 through 7. Any other rank gives 0, which removes the
			// rank bonus entirely.
			switch(rank_)
			{
			case CBaseCard.eCardRank.RANK_SSS:
				return 7;
			case CBaseCard.eCardRank.RANK_SS:
				return 6;
			case CBaseCard.eCardRank.RANK_S:
				return 5;
			case CBaseCard.eCardRank.RANK_A:
				return 4;
			case CBaseCard.eCardRank.RANK_B:
				return 3;
			case CBaseCard.eCardRank.RANK_C:
				return 2;
			case CBaseCard.eCardRank.RANK_D:
				return 1;
			default:
				return 0;
			}
		}
   }
}
