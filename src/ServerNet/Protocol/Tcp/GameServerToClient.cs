/*
 * Defines protobuf-net message contracts for TCP traffic. Each is a value-type struct implementing
 * IProtocol, with numbered ProtoMember fields and an Initialize method. Many carry a RESULT_T
 * result alongside lists of item, card, quest, achievement, reward or title records. Initialize
 * replaces any null list with an empty one and sets the trailing check byte to 1. Call it on the
 * variable itself, because structs copy by value, before filling or reading a message's lists. The
 * wire form is fixed by the tag numbers, not by field names or declaration order, so tags must
 * stay in step with whatever peer encodes or decodes them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp {
    #region Game
    /// <summary>
    /// Decomposition reply with two repeated fields, destroyitem and outputitem. materialcount is a
    /// byte, so it holds 0 to 255, and it travels beside a signed 32-bit materialcode.
    /// </summary>
    [ProtoContract]
	public struct X2G_IT_DECOMPOSITION_TRY_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stDestroyItem> destroyitem;
        [ProtoMember(3)] public byte materialcount;
        [ProtoMember(4)] public Int32 materialcode;
        [ProtoMember(5)] public List<_stItemData> outputitem;
        [ProtoMember(6)] public byte check;

        /// <summary>
        /// Only lists that are null get a new instance, so lists already filled by the caller or by
        /// deserialization keep their contents and a second call changes nothing. check is then set
        /// to 1 whatever it held before.
        /// </summary>
        public void Initialize() {
            if ( null == destroyitem ) { destroyitem = new List<_stDestroyItem>(); };
            if ( null == outputitem ) { outputitem = new List<_stItemData>(); };

            // protobuf-net omits zero-valued scalars by default, so a nonzero check means the
            // field is written even when every other field is zero or empty. A default struct has
            // check at 0 until Initialize runs.
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Item
    [ProtoContract]
    public struct X2G_IT_REPAIR_REQ : IProtocol {
        /// <summary>
        /// A single UInt32 named repairitem. The reply reuses that name for a list of _stItemData
        /// under a different tag, so the two fields do not match on the wire.
        /// </summary>
        [ProtoMember(1)] public UInt32 repairitem;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    /// <summary>
    /// Repair reply: money is a signed Int32 at tag 2 and repairitem is a repeated field at tag 3.
    /// A repeated field with no elements writes nothing, so after decoding the list can be null
    /// until Initialize runs.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_REPAIR_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public Int32 money;
        [ProtoMember(3)] public List<_stItemData> repairitem;
        [ProtoMember(4)] public byte check;

        /// <summary>
        /// Allocates repairitem only when null, then sets check, so a list filled before the call
        /// keeps its entries.
        /// </summary>
        public void Initialize() {
            if ( null == repairitem ) { repairitem = new List<_stItemData>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }

    #region Item
    /// <summary>
    /// Combine request carrying an item index and a count.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_ITEM_COMBINE_REQ : IProtocol {
        [ProtoMember(1)] public UInt32 itemindex;
        /// <summary>
        /// usecount is a byte: the largest count it can carry is 255, and an int above that wraps
        /// when cast into it.
        /// </summary>
        [ProtoMember(2)] public byte usecount;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Item
    /// <summary>
    /// Three lists share the element type _stItemData and differ only by tags 2, 3 and 4. The field
    /// names differ in case, but renaming them leaves the wire form unchanged as long as the tags
    /// stay.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_ITEM_COMBINE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stItemData> UpdateItem;
        [ProtoMember(3)] public List<_stItemData> InsertItem;
        [ProtoMember(4)] public List<_stItemData> Deleteitem;
        [ProtoMember(5)] public byte check;

        /// <summary>
        /// Each of the three lists is checked on its own, so a decoded message where only some
        /// lists arrived gets empty lists for the rest.
        /// </summary>
        public void Initialize() {
            if ( null == UpdateItem ) { UpdateItem = new List<_stItemData>(); };
            if ( null == InsertItem ) { InsertItem = new List<_stItemData>(); };
            if ( null == Deleteitem ) { Deleteitem = new List<_stItemData>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Card
    /// <summary>
    /// Soulstone request keyed by a UInt32 pk_ with a byte count, so at most 255 stones fit in one
    /// message.
    /// </summary>
    [ProtoContract]
    public struct X2G_CARD_USE_SOULSTONE_EXP_UP_REQ : IProtocol {
        [ProtoMember(1)] public UInt32 pk_;                  //용병 pk
        [ProtoMember(2)] public byte stonecount;        //사용 개수
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Card
    /// <summary>
    /// Soulstone reply: it echoes the request's UInt32 pk_ at tag 2 and adds the needed money,
    /// level, experience and two item lists.
    /// </summary>
    [ProtoContract]
    public struct X2G_CARD_USE_SOULSTONE_EXP_UP_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public UInt32 pk_;
        [ProtoMember(3)] public Int32 needmoney;
        /// <summary>
        /// level_ is a byte, so levels above 255 cannot be carried. exp_ is a signed 32-bit value.
        /// </summary>
        [ProtoMember(4)] public byte level_;
        [ProtoMember(5)] public Int32 exp_;
        [ProtoMember(6)] public List<_stItemData> max_data;
        [ProtoMember(7)] public List<_stItemData> sto_data;
        [ProtoMember(8)] public byte usedb_;
        [ProtoMember(9)] public byte success_;
        [ProtoMember(10)] public byte check;

        /// <summary>
        /// Both max_data and sto_data are replaced only if null, leaving decoded entries in place.
        /// </summary>
        public void Initialize() {
            if ( null == max_data ) { max_data = new List<_stItemData>(); };
            if ( null == sto_data ) { sto_data = new List<_stItemData>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Mailbox
    /// <summary>
    /// pk here is a signed 64-bit long, wider than the UInt32 keys used elsewhere in this file. The
    /// reply below uses the same long type at tag 2.
    /// </summary>
    [ProtoContract]
    public struct X2G_NEW_MAILBOX_RECEIPT_REQ : IProtocol {
        [ProtoMember(1)] public long pk;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Mailbox
    /// <summary>
    /// Same content as the plain mailbox receipt reply further down, plus a long pk at tag 2. The
    /// other fields shift to tags 3 to 7, so bytes encoded as one type misread fields if decoded as
    /// the other.
    /// </summary>
    [ProtoContract]
    public struct X2G_NEW_MAILBOX_RECEIPT_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public long pk;
        [ProtoMember(3)] public byte type;
        [ProtoMember(4)] public UInt32 value;
        [ProtoMember(5)] public List<_stItemData> vecItemData;
        [ProtoMember(6)] public List<_stMercenaryData> vecCardData;
        [ProtoMember(7)] public byte check;

        /// <summary>
        /// Replaces null item and card lists so callers can enumerate both without null checks.
        /// </summary>
        public void Initialize() {
            if ( null == vecItemData ) { vecItemData = new List<_stItemData>(); };
            if ( null == vecCardData ) { vecCardData = new List<_stMercenaryData>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    /// <summary>
    /// Carries a value type, account and character keys, and a signed Int32 value, followed by
    /// check at tag 5.
    /// </summary>
    [ProtoContract]
    public struct X2G_GET_WEALTH_REQ : IProtocol	{
        [ProtoMember(1)] public byte valuetype;
        [ProtoMember(2)] public UInt32 accountpk;
        [ProtoMember(3)] public UInt32 charpk;
        [ProtoMember(4)] public Int32 value;
        [ProtoMember(5)] public byte check;

        public void Initialize(){
			check = 1;
		}
        #region 서버전용
        #endregion
	}

    /// <summary>
    /// Reply holding only a result and check. With check at 1, the encoded message is never empty
    /// even if result is zero.
    /// </summary>
    [ProtoContract]
    public struct X2G_GET_WEALTH_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public byte check;

        public void Initialize(){
			check = 1;
		}
        #region 서버전용
        #endregion
	}

    /// <summary>
    /// Mirrors valuetype and value from the request at tags 1 and 2 but omits the account and
    /// character keys. Its tags therefore do not line up with the request's.
    /// </summary>
    [ProtoContract]
    public struct X2G_GET_WEALTH_NTF : IProtocol{
        [ProtoMember(1)] public byte valuetype;
        [ProtoMember(2)] public Int32 value;
        [ProtoMember(3)] public byte check;

        public void Initialize(){
			check = 1;
		}
        #region 서버전용
        #endregion
	}

    #region Shop
    /// <summary>
    /// eventflag is an unsigned 32-bit value; the reply echoes it at tag 2 next to the result.
    /// </summary>
    [ProtoContract]
    public struct X2G_SHOP_EVENT_UPDATE_REQ : IProtocol	{
        [ProtoMember(1)] public UInt32 eventflag;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Shop
    /// <summary>
    /// Shop event reply echoing eventflag after the result.
    /// </summary>
    [ProtoContract]
    public struct X2G_SHOP_EVENT_UPDATE_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public UInt32 eventflag;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Item
    /// <summary>
    /// Reply naming one mercenary by a UInt32 key together with the result.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_DELETE_INVENCARD_ACK : IProtocol	{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public UInt32 mercenarypk;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Quest 
    /// <summary>
    /// questcode is a UInt16, so codes range from 0 to 65535. The delete reply uses the same type,
    /// so a code round-trips unchanged.
    /// </summary>
    [ProtoContract]
    public struct X2G_QT_CHAR_QUEST_DELETE_REQ : IProtocol	{
        [ProtoMember(1)] public UInt16 questcode;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Quest 
    /// <summary>
    /// Quest delete reply echoing questcode after the result.
    /// </summary>
    [ProtoContract]
    public struct X2G_QT_CHAR_QUEST_DELETE_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public UInt16 questcode;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Quest
    /// <summary>
    /// Quest update message made of a single list and check; it has no result field.
    /// </summary>
    [ProtoContract]
    public struct X2G_QT_CHAR_QUEST_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public List<_stQuestUpdate> questdata;
        [ProtoMember(2)] public byte check;

        /// <summary>
        /// Replaces a null questdata with an empty list. A message sent with no quest entries
        /// decodes to an empty list once this runs.
        /// </summary>
        public void Initialize() {
            if ( null == questdata ) { questdata = new List<_stQuestUpdate>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Quest
    /// <summary>
    /// Progress counterpart of the quest update message, with the same two-field shape.
    /// </summary>
    [ProtoContract]
    public struct X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public List<_stQuestProgressUpdate> progressdata;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            if ( null == progressdata ) { progressdata = new List<_stQuestProgressUpdate>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Item
    /// <summary>
    /// Sell request carrying a list of _stSellItemReq entries.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_SELL_ITEM_REQ : IProtocol	{
        [ProtoMember(1)] public List<_stSellItemReq> itemsell;
        [ProtoMember(2)] public byte check;

        /// <summary>
        /// An empty itemsell writes no bytes, so the receiver can see null; calling Initialize
        /// after decoding turns that into an empty list.
        /// </summary>
        public void Initialize() {
            if ( null == itemsell ) { itemsell = new List<_stSellItemReq>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Item
    /// <summary>
    /// Sell reply splitting sold entries into item and card lists and returning charmoney as a
    /// signed Int32.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_SELL_ITEM_ACK : IProtocol	{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stSellItem> sellitem;
        [ProtoMember(3)] public List<_stSellCard> sellcard;
        [ProtoMember(4)] public Int32 charmoney;
        [ProtoMember(5)] public byte check;

        /// <summary>
        /// Both sell lists are replaced only when null, then check is set.
        /// </summary>
        public void Initialize() {
            if ( null == sellitem ) { sellitem = new List<_stSellItem>(); };
            if ( null == sellcard ) { sellcard = new List<_stSellCard>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

	#region Option
	/// <summary>
	/// The battle option is a signed Int32; the reply carries a result and a money value.
	/// </summary>
	[ProtoContract]
    public struct X2G_WD_BATTLEOPTION_REQ : IProtocol	{
        [ProtoMember(1)] public Int32 battleoption;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Option
    /// <summary>
    /// Battle option reply: result, then a signed Int32 money at tag 2.
    /// </summary>
    [ProtoContract]
    public struct X2G_WD_BATTLEOPTION_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public Int32 money;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

	#region Item
	/// <summary>
	/// Collection insert reply: a result plus a list of _stItemCollection entries.
	/// </summary>
	[ProtoContract]
    public struct X2G_IT_ITEM_COLLECTION_INSERT_ACK : IProtocol	{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stItemCollection> itemcollection;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            if ( null == itemcollection ) { itemcollection = new List<_stItemCollection>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Card
    /// <summary>
    /// Same shape as the item collection reply, but the list holds _stCardCollection entries.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_CARD_COLLECTION_INSERT_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stCardCollection> cardcollection;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            if ( null == cardcollection ) { cardcollection = new List<_stCardCollection>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    /// <summary>
    /// Fields end in underscores unlike its sibling above, but names do not reach the wire. Here
    /// type_ sits at tag 2, where the other receipt reply has pk.
    /// </summary>
    [ProtoContract]
    public struct X2G_MAILBOX_RECEIPT_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result_;
        [ProtoMember(2)] public byte type_;
        [ProtoMember(3)] public UInt32 value_;
        [ProtoMember(4)] public List<_stItemData> vecItemData;
        [ProtoMember(5)] public List<_stMercenaryData> vecCardData;
        [ProtoMember(6)] public byte check;

        /// <summary>
        /// Allocates the item and card lists only when null, then sets check.
        /// </summary>
        public void Initialize() {

            if ( null == vecItemData ) { vecItemData = new List<_stItemData>(); };
            if ( null == vecCardData ) { vecCardData = new List<_stMercenaryData>(); };
            
            check = 1;
		}
        #region 서버전용
        #endregion
	}

    #region Recommend
    /// <summary>
    /// Recommender reward request with a byte count, so 0 to 255.
    /// </summary>
    [ProtoContract]
    public struct X2G_RECOMMENDER_REWARD_REQ : IProtocol	{
        [ProtoMember(1)] public byte count;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    #region Recommend
    /// <summary>
    /// Reply carrying only a result and check.
    /// </summary>
    [ProtoContract]
    public struct X2G_RECOMMENDER_REWARD_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
	}
    #endregion

    /// <summary>
    /// Random buff request holding a single savetype byte.
    /// </summary>
    [ProtoContract]
    public struct X2G_WD_RANDOMBUFFINFO_REQ : IProtocol{
        [ProtoMember(1)] public byte savetype;
        [ProtoMember(2)] public byte check;

        public void Initialize(){
            check = 1;
        }
        #region 서버전용
        #endregion
    }


    /// <summary>
    /// Reply echoing savetype and adding a randbufftype byte and a signed Int32 money.
    /// </summary>
    [ProtoContract]
    public struct X2G_WD_RANDOMBUFFINFO_ACK : IProtocol{
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public byte savetype;
        [ProtoMember(3)] public byte randbufftype;
        [ProtoMember(4)] public Int32 money;
        [ProtoMember(5)] public byte check;

        public void Initialize(){
            check = 1;
        }
        #region 서버전용
        #endregion
    }


    #region Achievement
    /// <summary>
    /// Insert and update achievement messages share an identical layout: one _stAchievement list at
    /// tag 1 and check at tag 2. Bytes of one decode cleanly as the other, so only the type chosen
    /// by the receiver tells them apart.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_INSERT_ACK : IProtocol {
        [ProtoMember(1)] public List<_stAchievement> vecAchievement;
        [ProtoMember(2)] public byte check;

        /// <summary>
        /// Replaces a null vecAchievement so the receiver can iterate an empty list instead of
        /// null.
        /// </summary>
        public void Initialize() {
            if ( null == vecAchievement ) { vecAchievement = new List<_stAchievement>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Update counterpart with the same tags and types as the insert message above.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public List<_stAchievement> vecAchievement;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            if ( null == vecAchievement ) { vecAchievement = new List<_stAchievement>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Achievement
    /// <summary>
    /// achievementPK is an unsigned 64-bit key.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ : IProtocol {
        [ProtoMember(1)] public UInt64 achievementPK;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Reward reply pairs a byte type with a UInt32 value at tags 3 and 4. It puts the achievement
    /// list at tag 2, before them.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stAchievement> vecAchievement;
        [ProtoMember(3)] public byte type;
        [ProtoMember(4)] public UInt32 value;
        [ProtoMember(5)] public byte check;

        public void Initialize() {
            if ( null == vecAchievement ) { vecAchievement = new List<_stAchievement>(); };

            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Achievement
    /// <summary>
    /// check is the only field. Without Initialize setting it to 1, the message would encode to
    /// zero bytes.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_CLIENT_UPDATE_REQ : IProtocol {
        [ProtoMember(1)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Reply with only a result and check.
    /// </summary>
    [ProtoContract]
    public struct X2G_AC_CHAR_ACHIEVEMENT_CLIENT_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }
        

        #region 서버전용
        #endregion
    }
    #endregion

    #region SpesialReward
    /// <summary>
    /// Initialize here sets check before allocating the list. The two steps are independent, so
    /// their order has no effect.
    /// </summary>
    [ProtoContract]
    public struct X2G_SR_SPESIAL_REWARD_LOAD_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stSpesialReward> lstSpesialReward;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstSpesialReward) { lstSpesialReward = new List<_stSpesialReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region EventReward
    /// <summary>
    /// Event reward load reply with two signed Int32 totals after the reward list.
    /// </summary>
    [ProtoContract]
    public struct X2G_EVENT_REWARD_LOAD_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stEventReward> lstEventReward;
        [ProtoMember(3)] public Int32 totalacccash;
        [ProtoMember(4)] public Int32 totalusecash;
        [ProtoMember(5)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstEventReward) { lstEventReward = new List<_stEventReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region SpesialReward
    /// <summary>
    /// Adds aliveminute at tag 3, which moves check to tag 4, whereas the load reply keeps check at
    /// tag 3.
    /// </summary>
    [ProtoContract]
    public struct X2G_SR_SPESIAL_REWARD_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stSpesialReward> lstSpesialReward;
        [ProtoMember(3)] public Int32 aliveminute;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstSpesialReward) { lstSpesialReward = new List<_stSpesialReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region EventReward
    /// <summary>
    /// Same tags and types as the event reward load reply, so the two encode alike.
    /// </summary>
    [ProtoContract]
    public struct X2G_EVENT_REWARD_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stEventReward> lstEventReward;
        [ProtoMember(3)] public Int32 totalacccash;
        [ProtoMember(4)] public Int32 totalusecash;
        [ProtoMember(5)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstEventReward) { lstEventReward = new List<_stEventReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region SpesialReward
    /// <summary>
    /// Compensation request keyed by a UInt64 pk.
    /// </summary>
    [ProtoContract]
    public struct X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ : IProtocol {
        [ProtoMember(1)] public UInt64 pk;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region SpesialReward
    /// <summary>
    /// Compensation reply returning the special reward list under the same tag as the load reply.
    /// </summary>
    [ProtoContract]
    public struct X2G_SR_SPESIAL_REWARD_COMPENSATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stSpesialReward> lstSpesialReward;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstSpesialReward) { lstSpesialReward = new List<_stSpesialReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region EventReward
    /// <summary>
    /// eventPk is a UInt32, narrower than the UInt64 pk in the special-reward compensation request.
    /// eventType and code travel with it at tags 2 and 3.
    /// </summary>
    [ProtoContract]
    public struct X2G_EVENT_REWARD_COMPENSATE_REQ : IProtocol {
        [ProtoMember(1)] public UInt32 eventPk;
        [ProtoMember(2)] public byte eventType;
        [ProtoMember(3)] public UInt32 code;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region EventReward
    /// <summary>
    /// Compensation reply with the event reward list at tag 2.
    /// </summary>
    [ProtoContract]
    public struct X2G_EVENT_REWARD_COMPENSATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stEventReward> lstEventReward;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstEventReward) { lstEventReward = new List<_stEventReward>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region GameEvent
    /// <summary>
    /// Event list request whose only field is check.
    /// </summary>
    [ProtoContract]
    public struct X2G_ET_EVENT_LIST_REQ : IProtocol {
        [ProtoMember(1)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region GameEvent
    /// <summary>
    /// Event list reply carrying _stGameEvent entries. The list is created if null after check is
    /// set.
    /// </summary>
    [ProtoContract]
    public struct X2G_ET_EVENT_LIST_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stGameEvent> lstGameEvent;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstGameEvent) { lstGameEvent = new List<_stGameEvent>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Title list and title update replies have identical layouts: result, then a
    /// _stCharTitleCondition list, then check.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_LIST_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stCharTitleCondition> lstTitle;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstTitle) { lstTitle = new List<_stCharTitleCondition>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Same tags and types as the title list reply.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_UPDATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stCharTitleCondition> lstTitle;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstTitle) { lstTitle = new List<_stCharTitleCondition>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Title compensation request keyed by a UInt64 pk.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_COMPENSATE_REQ : IProtocol {
        [ProtoMember(1)] public UInt64 pk;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Adds titleHonor, a UInt32 at tag 3, which pushes check to tag 4.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_COMPENSATE_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public List<_stCharTitleCondition> lstTitle;
        [ProtoMember(3)] public UInt32 titleHonor;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
            if (null == lstTitle) { lstTitle = new List<_stCharTitleCondition>(); };
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Equip request naming the title by a UInt64 pk.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_EQUIP_REQ : IProtocol {
        [ProtoMember(1)] public UInt64 pk;
        [ProtoMember(2)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// Equip reply echoing the same UInt64 pk after the result.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_EQUIP_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public UInt64 pk;
        [ProtoMember(3)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region Title
    /// <summary>
    /// No field uses tag 3, so check travels under tag 4. A peer must decode it under tag 4 as
    /// well.
    /// </summary>
    [ProtoContract]
    public struct X2G_TL_TITLE_CHANGE_NTF : IProtocol {
        [ProtoMember(1)] public UInt32 charpk;
        [ProtoMember(2)] public UInt32 titleCode;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region InvenSize
    /// <summary>
    /// Card inventory enlarge request with no payload beyond check.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_INCREASECARDINVEN_REQ : IProtocol {
        [ProtoMember(1)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region InvenSize
    /// <summary>
    /// Reply with a signed Int32 cash and a UInt16 maxinventorycount, so capacity tops out at
    /// 65535. The layout is identical to the item inventory reply.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_INCREASECARDINVEN_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public Int32 cash;
        [ProtoMember(3)] public UInt16 maxinventorycount;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region InvenSize
    /// <summary>
    /// Item inventory enlarge request whose only field is check.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_INCREASEITEMINVEN_REQ : IProtocol {
        [ProtoMember(1)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion

    #region InvenSize
    /// <summary>
    /// Shares tags and types with the card inventory reply, so only the type chosen by the receiver
    /// tells the two apart.
    /// </summary>
    [ProtoContract]
    public struct X2G_IT_INCREASEITEMINVEN_ACK : IProtocol {
        [ProtoMember(1)] public RESULT_T result;
        [ProtoMember(2)] public Int32 cash;
        [ProtoMember(3)] public UInt16 maxinventorycount;
        [ProtoMember(4)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion


    #region Rank
    /// <summary>
    /// Rank battle check-in request whose only field is check, which Initialize sets to 1.
    /// </summary>
    [ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ : IProtocol {
        [ProtoMember(1)] public byte check;

        public void Initialize() {
            check = 1;
        }

        #region 서버전용
        #endregion
    }
    #endregion
}
