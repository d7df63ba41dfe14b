/*
 * Holds the fixed definition of one card: its cost, identity, rank, display strings, skill and
 * summon codes and shop prices. The enums classify how a card acts and what it targets. The copy
 * constructor copies most fields but leaves MemCardCost and MemCardClass at their defaults (0 and
 * null). Reset returns the fields it touches to fixed starting values.
 */
namespace ObleBex
{
    using System;

    public class CBaseCard
    {
        public enum eCardActBuffState
        {
            NORMAL,
            BUFF,
            DEBUFF,

        }
        public enum eCardActProperty
        {
            MAGIC,
            PHYSICS,

        }
        public enum eCardActRange
        {
            ONLYONE,
            ALL,

        }
        public enum eCardActTarget
        {
            MYTEAM,
            ENEMY,

        }
        public enum eCardActType
        {
            GROUND,
            AIR,

        }
        public enum eCardCharacter
        {
            ATTACK,
            DEFENSE
        }

        /// <summary>
        /// The enum values rise in the order the ranks are declared: RANK_None is 0, RANK_D is 1
        /// and so on up to RANK_SSS at 7. Numeric comparisons of ranks therefore follow that order.
        /// </summary>
        public enum eCardRank
        {
            RANK_None,
            RANK_D,
            RANK_C,
            RANK_B,
            RANK_A,
            RANK_S,
            RANK_SS,
            RANK_SSS
        }

        /// <summary>
        /// The copy constructor does not copy this field, and neither does it copy MemCardClass.
        /// </summary>
        public int MemCardCost;
        public int MemCardID;
        public eCardType MemCardType;
        public int MemCardGrade;
        public eCardRank MemCardRank;
        public string MemCardName;
        public string MemCardClass;
        public string MemCardSpeech;
        public string MemCardUIimageNum;
        public string MemSmallUIImageNum;
        public int MemSummonCode;
        public int MemSkillCode;
        public int MemBuyPrice;
        public int MemSellPrice;
        public eCardCharacter MemCardCharacter;
        public UInt64  MemCubbyholeItem;   // 개체별 인장 

        public CBaseCard()
        {
        }
        /// <summary>
        /// Does a field-by-field copy from Card_, so a null argument throws NullReferenceException.
        /// The string fields end up sharing the same references, which is harmless because strings
        /// are immutable.
        /// </summary>
        public CBaseCard(CBaseCard Card_)
        {
            this.MemCardID              = Card_.MemCardID;
            this.MemCardType            = Card_.MemCardType;
            this.MemCardGrade           = Card_.MemCardGrade;
            this.MemCardRank            = Card_.MemCardRank;
            this.MemCardName            = Card_.MemCardName;
            this.MemCardSpeech          = Card_.MemCardSpeech;
            this.MemCardUIimageNum      = Card_.MemCardUIimageNum;
            this.MemSmallUIImageNum     = Card_.MemSmallUIImageNum;
            this.MemSummonCode          = Card_.MemSummonCode;
            this.MemSkillCode           = Card_.MemSkillCode;
            this.MemBuyPrice            = Card_.MemBuyPrice;
            this.MemSellPrice           = Card_.MemSellPrice;
            this.MemCardCharacter       = Card_.MemCardCharacter;
            this.MemCubbyholeItem       = Card_.MemCubbyholeItem;
        }

        /// <summary>
        /// Sets every field except MemCardClass to a fixed start value. The rank becomes RANK_D,
        /// not RANK_None, and the type becomes SKILL.
        /// </summary>
        public void Reset()
        {
            this.MemCardCost            = 0;
            this.MemCardID              = 0;
            this.MemCardGrade           = 0;
            this.MemSummonCode          = 0;
            this.MemSkillCode           = 0;
            this.MemSmallUIImageNum     = string.Empty;

            this.MemCardType            = eCardType.SKILL;
            this.MemCardRank            = eCardRank.RANK_D;
            this.MemCardName            = string.Empty;
            this.MemCardSpeech          = string.Empty;
            this.MemCardUIimageNum      = string.Empty;
            this.MemBuyPrice            = 0;
            this.MemSellPrice           = 0;
            this.MemCardCharacter       = eCardCharacter.ATTACK;
            this.MemCubbyholeItem       = 0;
        }
    }
}
