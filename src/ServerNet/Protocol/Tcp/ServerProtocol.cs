/*
 * Declares the protobuf-net message structs that peers exchange over TCP. Each one is a value type
 * implementing IProtocol, and its ProtoMember numbers, not its field names, identify each value on
 * the wire. Requests carry keys such as character, item or card identifiers. Most acknowledgements
 * lead with a RESULT_T and then list the changed item, card or battle data, while notices push
 * state without a request. Every struct follows one pattern: after an instance is created or
 * received, Initialize swaps any null List field for an empty one and sets check to 1, leaving all
 * other fields untouched. The structs are copied by value but their List fields are references, so
 * a copy shares its lists with the original, and adding to a list through one copy shows in every
 * copy.
 */
namespace ServerNet.Protocol.Tcp
{
    /// <summary>
    /// The tags 1 to 7 set the identity of each member on the wire, so renumbering one makes peers
    /// still using the old number read the value into a different or unknown field.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_RE_REQUEST_REWARD_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public byte type;
		[ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<_stClientRequestReward> vecCRR;
		[ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<_stItemData> vecItemData;
		[ProtoBuf.ProtoMember(5)]
        public System.Collections.Generic.List<_stItemData> vecShowData;
		[ProtoBuf.ProtoMember(6)]
        public System.Collections.Generic.List<_stItemData> vecUpdateData;
		[ProtoBuf.ProtoMember(7)]
        public byte check;

        /// <summary>
        /// Each list is created only when it is null, and an existing list is kept with its
        /// contents rather than cleared, so calling Initialize on a message already filled for
        /// sending loses nothing. For example, a default instance has four null lists and check 0;
        /// after this call it has four empty lists and check 1.
        /// </summary>
        public void Initialize()
	    {
		    if(null == vecCRR)
		    {
			    vecCRR = new System.Collections.Generic.List<_stClientRequestReward>();
		    }

		    if(null == vecItemData)
		    {
			    vecItemData = new System.Collections.Generic.List<_stItemData>();
		    }

		    if(null == vecShowData)
		    {
			    vecShowData = new System.Collections.Generic.List<_stItemData>();
		    }

		    if(null == vecUpdateData)
		    {
			    vecUpdateData = new System.Collections.Generic.List<_stItemData>();
		    }

		    // Set unconditionally after the lists, so any check value read from the wire is
		    // replaced by 1 once Initialize runs.
		    check = 1;
	    }
	}
    ///<summary>행운의 기물 뽑기 신청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_HNLUCKY_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public LUCKY_GACHA_BOX_TYPE boxtype;
		[ProtoBuf.ProtoMember(3)]
        public LUCKY_GACHA_TYPE type;
		/// <summary>
		/// A signed int, so negative values survive encoding, unlike the unsigned fields elsewhere
		/// in this file.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
        public int values;
		/// <summary>
		/// A ushort, limited to 0 to 65535.
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
        public ushort itemcode;
		[ProtoBuf.ProtoMember(6)]
        public System.Collections.Generic.List<_stMercenaryData> gachacard;
		/// <summary>
		/// Nothing here ties this byte to gachacard.Count; Initialize never reconciles the two, and
		/// the byte caps at 255.
		/// </summary>
		[ProtoBuf.ProtoMember(7)]
        public byte count;
		[ProtoBuf.ProtoMember(8)]
        public byte check;

        /// <summary>
        /// Only gachacard needs a null check; the scalar fields already have default values in a
        /// struct.
        /// </summary>
        public void Initialize()
	    {
		    if(null == gachacard)
		    {
			    gachacard = new System.Collections.Generic.List<_stMercenaryData>();
		    }

		    check = 1;
	    }
	}
    /// <summary>
    /// Carries the result, a list and three scalar values, with check at tag 6.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_TWINKLE_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stLuckyBoxUnit> twinkleList;
		/// <summary>
		/// Both times are raw 64-bit values, and nothing in this struct converts or checks them.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
        public long satiationTime;
		[ProtoBuf.ProtoMember(4)]
        public long battlepowerTime;
		[ProtoBuf.ProtoMember(5)]
        public int cash;
		[ProtoBuf.ProtoMember(6)]
        public byte check;

        public void Initialize()
	    {
		    if(null == twinkleList)
		    {
			    twinkleList = new System.Collections.Generic.List<_stLuckyBoxUnit>();
		    }

		    check = 1;
	    }
	}
    ///<summary>명예 포인트 업데이트 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CH_HONORPOINT_NTF : IProtocol
	{
		/// <summary>
		/// A signed 32-bit total, carried as is.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public int honorpoint;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        /// <summary>
        /// A struct with no list fields, so Initialize reduces to setting check.
        /// </summary>
        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>일반 비밀 친구 요청 응답 (소환) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_NORMAL_REQUEST_CALL_REQ : IProtocol
	{
		/// <summary>
		/// A 64-bit key, wider than the uint keys used by the item and card messages.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public long FriendRequestPK;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>일반 비밀 친구 요청 응답 (소환) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_NORMAL_REQUEST_CALL_ACK : IProtocol
	{
		/// <summary>
		/// Capitalised unlike the other result fields, which has no effect on the wire because only
		/// the tag number is encoded.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T Result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>히든 비밀 친구 요청 응답 (소환) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_HIDDEN_REQUEST_CALL_REQ : IProtocol
	{
		/// <summary>
		/// Same shape as the normal-request REQ above, a long at tag 1 and check at tag 2, so the
		/// two encode to identical bytes for the same values; the message type must be known apart
		/// from the payload.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public long FriendRequestPK;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>히든 비밀 친구 요청 응답 (소환) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_HIDDEN_REQUEST_CALL_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T Result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>히든 비밀 친구 요청 응답 (보관) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_HIDDEN_REQUEST_INSERT_REQ : IProtocol
	{
		/// <summary>
		/// A uint index, unlike the long key in the two call requests.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint Itemindex;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>히든 비밀 친구 요청 응답 (보관) </summary>
    [ProtoBuf.ProtoContract]
    public struct MS2_RE_HIDDEN_REQUEST_INSERT_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T Result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>아이템 삭제 신청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_DESTROY_ITEM_REQ : IProtocol
	{
		/// <summary>
		/// Both keys are uint, so zero is the smallest value that can be sent; nothing here rejects
		/// it.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint charpk;
		[ProtoBuf.ProtoMember(2)]
        public uint itemindex;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>아이템 파괴 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_DESTROY_ITEM_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// Initialize leaves this list empty rather than null, so a receiver can loop over it even
		/// when the result reports failure.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stDestroyItem> destroyitem;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    if(null == destroyitem)
		    {
			    destroyitem = new System.Collections.Generic.List<_stDestroyItem>();
		    }

		    check = 1;
	    }
	}
    ///<summary>친구용병 정보 요청 (단수/복수) </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_FR_MERCENARY_REQ : IProtocol
	{
        /// <summary>
        /// Tag 1 holds the list, so an empty list still yields a valid message after Initialize
        /// with only check set.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stFriendMercenaryRequest> vecFMR;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecFMR)
		    {
			    vecFMR = new System.Collections.Generic.List<_stFriendMercenaryRequest>();
		    }

		    check = 1;
	    }
	}
    ///<summary>친구용병 정보 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_FR_MERCENARY_ACK : IProtocol
	{
		/// <summary>
		/// The result leads and the list follows, the same layout as the other friend
		/// acknowledgements.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
        [ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stFriendMercenary> vecFriendMercenary;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecFriendMercenary)
		    {
			    vecFriendMercenary = new System.Collections.Generic.List<_stFriendMercenary>();
		    }

		    check = 1;
	    }
	}
    ///<summary>전투 준비 - 친구 SNS 캐릭 용병 정보 요청 (단일/복수) </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_FR_BATTLE_PREPARE_REQ : IProtocol
	{
		/// <summary>
		/// Initialize only guarantees a non-null list; it may still hold zero entries.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stFriendBattlePrepareRequest> vecFBPR;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecFBPR)
		    {
			    vecFBPR = new System.Collections.Generic.List<_stFriendBattlePrepareRequest>();
		    }

		    check = 1;
	    }
	}
    ///<summary>전투 준비 - 친구 SNS 캐릭 용병 정보 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_FR_BATTLE_PREPARE_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// Filled by the sender; Initialize never adds entries, it only replaces null.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stFriendPrepare> vecFriendPrepare;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecFriendPrepare)
		    {
			    vecFriendPrepare = new System.Collections.Generic.List<_stFriendPrepare>();
		    }

		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 매칭 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_MATCH_REQ : IProtocol
	{
		/// <summary>
		/// Both request fields end in an underscore; the wire encoding is unaffected because it
		/// uses tag numbers only.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte type_;
		/// <summary>
		/// A 64-bit key, so it matches the width of the long request keys above rather than the
		/// uint keys.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public long revengepk_;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 매칭 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_MATCH_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result_;
        [ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stBattleUserInfo> vecUserInfo;
		[ProtoBuf.ProtoMember(3)]
        public byte type;
		/// <summary>
		/// An unsigned 64-bit value, so it cannot hold a negative number, unlike the signed int
		/// totals elsewhere.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
        public ulong value;
		[ProtoBuf.ProtoMember(5)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecUserInfo)
		    {
			    vecUserInfo = new System.Collections.Generic.List<_stBattleUserInfo>();
		    }

		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 로드 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK : IProtocol
	{
		/// <summary>
		/// Holds the result and a list of _stCharRankBattle, with check at tag 3.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stCharRankBattle> vecCharRankBattle;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecCharRankBattle)
		    {
			    vecCharRankBattle = new System.Collections.Generic.List<_stCharRankBattle>();
		    }

		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 입장/퇴장 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ : IProtocol
	{
		/// <summary>
		/// A single byte selects the case, so at most 256 distinct values fit.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte type;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 입장/퇴장 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK : IProtocol
	{
		/// <summary>
		/// Echoes a type byte next to the result, with the same width as the request's type field.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public byte type;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 매치 결과 요청 : 클라->게임->로그인 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_MATCH_RESULT_REQ : IProtocol
	{
		/// <summary>
		/// Declared as a byte here, while the matching acknowledgement uses RESULT_T for result_;
		/// the two are separate fields of separate messages.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte result_;
		[ProtoBuf.ProtoMember(2)]
        public byte bonus_;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 매치 결과 응답 : 로그인->게임->클라</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_MATCH_RESULT_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result_;
		[ProtoBuf.ProtoMember(2)]
        public byte vs_;
		[ProtoBuf.ProtoMember(3)]
        public byte hpbonus_;
		/// <summary>
		/// An sbyte, so it ranges from -128 to 127 and can report a negative value, while
		/// totalscore_ is a full signed int.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
        public sbyte continuityscore_;
		[ProtoBuf.ProtoMember(5)]
        public int totalscore_;
        /// <summary>
        /// Tags 6 and 7 share one element type, so which list an entry lands in depends only on its
        /// tag.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public System.Collections.Generic.List<_stCharRankBattleRevenge> vecInsertRevenge;
        [ProtoBuf.ProtoMember(7)]
        public System.Collections.Generic.List<_stCharRankBattleRevenge> vecEraseRevenge;
		[ProtoBuf.ProtoMember(8)]
        public byte check;

        /// <summary>
        /// Both revenge lists are created when null, so a receiver can walk insertions and erasures
        /// without null checks.
        /// </summary>
        public void Initialize()
	    {
		    if(null == vecInsertRevenge)
		    {
			    vecInsertRevenge = new System.Collections.Generic.List<_stCharRankBattleRevenge>();
		    }

		    if(null == vecEraseRevenge)
		    {
			    vecEraseRevenge = new System.Collections.Generic.List<_stCharRankBattleRevenge>();
		    }

		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 보상 요청</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ : IProtocol
	{
		/// <summary>
		/// The only member is check at tag 1, so the request carries no data beyond the value
		/// Initialize sets.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>캐릭터 랭크전 보상 응답</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// Four uint fields and a byte rank follow the result, none of them touched by Initialize.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public uint luckybox;
		[ProtoBuf.ProtoMember(3)]
        public uint honor;
		[ProtoBuf.ProtoMember(4)]
        public uint score;
		[ProtoBuf.ProtoMember(5)]
        public uint grade;
		/// <summary>
		/// A byte, so the rank is limited to 0 to 255.
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
        public byte rank;
		[ProtoBuf.ProtoMember(7)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>파괴할 오브젝트 정보 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CH_OBJECT_REWARD_NTF : IProtocol
	{
        /// <summary>
        /// Pushed without a matching request; Initialize makes the list non-null before use.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stObjectRewardInfo> vecObjectReward;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == vecObjectReward)
		    {
			    vecObjectReward = new System.Collections.Generic.List<_stObjectRewardInfo>();
		    }

		    check = 1;
	    }
	}
    ///<summary>유저 제재 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_BAN_NTF : IProtocol
	{
		/// <summary>
		/// Carries only a result code and check.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>패치 캐쉬 아이템 결제 확인 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_DEVELOPER_PAYLOAD_REQ : IProtocol
	{
		/// <summary>
		/// Like the other empty requests, its only content is check at tag 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>패치 캐쉬 아이템 결제 확인 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_DEVELOPER_PAYLOAD_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// Initialize does not touch this string, so it stays null if the sender never set it.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public string payload;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>샵 상품 결제 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_BUY_SHOP_ITEM_REQ : IProtocol
	{
		/// <summary>
		/// A ushort code and a byte count, so at most 65535 and 255 respectively.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public ushort shopcode;
		[ProtoBuf.ProtoMember(2)]
        public byte count;
		/// <summary>
		/// Neither string is set by Initialize, so either can still be null afterwards.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
        public string payload;
		[ProtoBuf.ProtoMember(4)]
        public string orderId;
		[ProtoBuf.ProtoMember(5)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>샵 상품 결제 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_BUY_SHOP_ITEM_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public uint charpk;
		[ProtoBuf.ProtoMember(3)]
        public ushort shopcode;
		/// <summary>
		/// A signed int amount returned beside the shop code.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
        public int money;
		[ProtoBuf.ProtoMember(5)]
        public byte type;
		/// <summary>
		/// A signed int next to the type byte, carried as is.
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
        public int value;
		[ProtoBuf.ProtoMember(7)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>채팅 공지 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_NOTICE_CHAT_NTF : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// The only string field in this file that Initialize replaces when null.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public string message;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    // A null message becomes string.Empty, so receivers can read its length or concatenate
		    // it without a null check.
		    if(null == message)
		    {
    			message = string.Empty;
		    }

		    check = 1;
	    }
	}
    ///<summary>신규 접속 용병 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_INSERT_MERCENARY_NTF : IProtocol
	{
		/// <summary>
		/// Pushed as a notice; Initialize only makes the list non-null.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stMercenaryData> insertList;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == insertList)
		    {
			    insertList = new System.Collections.Generic.List<_stMercenaryData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>카드 뽑기 (소환) 결과 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CARD_GACHA_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public uint charpk;
		[ProtoBuf.ProtoMember(3)]
        public byte category;
		[ProtoBuf.ProtoMember(4)]
        public int money;
		/// <summary>
		/// Initialize guarantees this list is non-null, as it does for the lucky-draw
		/// acknowledgement with the same element type.
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
        public System.Collections.Generic.List<_stMercenaryData> gachacard;
		/// <summary>
		/// A uint index carried after the list, at tag 6.
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
        public uint stoneindex;
		[ProtoBuf.ProtoMember(7)]
        public byte check;

        public void Initialize()
	    {
		    if(null == gachacard)
		    {
			    gachacard = new System.Collections.Generic.List<_stMercenaryData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>카드 분해 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CARD_DECOMPOSITION_TRY_REQ : IProtocol
	{
		/// <summary>
		/// Same layout as the item destroy request, uint, uint, byte at tags 1 to 3, so the bytes
		/// alone do not tell the two apart.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint charpk;
		[ProtoBuf.ProtoMember(2)]
        public uint pk_;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>장비 강화 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_ENCHANT_TRY_REQ : IProtocol
	{
		/// <summary>
		/// Two uint counters sent by the client, neither checked nor adjusted here.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint failcount;
		[ProtoBuf.ProtoMember(2)]
        public uint failcount2;
		/// <summary>
		/// Two bytes sent as received; Initialize leaves them unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
        public byte double_enchant_check;
		[ProtoBuf.ProtoMember(4)]
        public byte enchantston_check;

        /// <summary>
        /// A uint index here, while the acknowledgement's enchantitem at tag 3 is a list of
        /// _stItemData; the same name has a different type in each message.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public uint enchantitem;

		/// <summary>
		/// Tag 6 follows a gap in the layout, but numbering stays contiguous from 1.
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>장비 강화 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_ENCHANT_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public int money;

		/// <summary>
		/// Both result lists share _stItemData and are told apart only by tags 3 and 4.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<_stItemData> enchantitem;

        [ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<_stItemData> enchantston;

		[ProtoBuf.ProtoMember(5)]
        public byte check;

        /// <summary>
        /// Creates each list only when null, so lists filled before sending are kept.
        /// </summary>
        public void Initialize()
	    {
		    if(null == enchantitem)
		    {
			    enchantitem = new System.Collections.Generic.List<_stItemData>();
		    }

		    if(null == enchantston)
		    {
			    enchantston = new System.Collections.Generic.List<_stItemData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>카드 강화 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CARD_ENCHANT_TRY_REQ : IProtocol
	{
		/// <summary>
		/// Two uint keys; the acknowledgement repeats the material key at tag 5 with the same type.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint enchantmerpk;
		[ProtoBuf.ProtoMember(2)]
        public uint meterialmerpk;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>카드 강화 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CARD_ENCHANT_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public uint charpk;
		[ProtoBuf.ProtoMember(3)]
        public int money;
        /// <summary>
        /// Returned as a list even though the request names one card key.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<_stMercenaryData> enchantmer;
		[ProtoBuf.ProtoMember(5)]
        public uint meterialmerpk;
		[ProtoBuf.ProtoMember(6)]
        public byte check;

        public void Initialize()
	    {
		    if(null == enchantmer)
		    {
			    enchantmer = new System.Collections.Generic.List<_stMercenaryData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>카드 분해 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CARD_DECOMPOSITION_TRY_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public ushort itemcode;
		[ProtoBuf.ProtoMember(3)]
        public byte itemcount;
		/// <summary>
		/// Element type _stMercenaryPk, unlike the _stItemData output list at tag 5.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<_stMercenaryPk> destroycardpk;
        [ProtoBuf.ProtoMember(5)]
        public System.Collections.Generic.List<_stItemData> outputitem;
		[ProtoBuf.ProtoMember(6)]
        public byte check;

        /// <summary>
        /// Each of the two lists gets its own null check, so one list already set does not stop the
        /// other from being created.
        /// </summary>
        public void Initialize()
	    {
		    if(null == destroycardpk)
		    {
			    destroycardpk= new System.Collections.Generic.List<_stMercenaryPk>();
		    }

		    if(null == outputitem)
		    {
			    outputitem= new System.Collections.Generic.List<_stItemData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>아이템 장착 / 해제 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_EQUIP_UPDATE_REQ : IProtocol
	{
		/// <summary>
		/// Four fields, each at its own tag, with check at tag 5.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte type_;
		[ProtoBuf.ProtoMember(2)]
        public uint pk_;
		/// <summary>
		/// A byte, so the part value is limited to 0 to 255.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
        public byte equippart_;
		[ProtoBuf.ProtoMember(4)]
        public uint itemindex_;
		[ProtoBuf.ProtoMember(5)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>아이템 장착, 해제 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_EQUIP_UPDATE_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// Equipped and unequipped items come back in separate lists of one type, told apart by
		/// tags 2 and 3.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public System.Collections.Generic.List<_stItemData> equipdata;
		[ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<_stItemData> unequipdata;
		[ProtoBuf.ProtoMember(4)]
        public byte check;

        public void Initialize()
	    {
		    if(null == equipdata)
		    {
			    equipdata = new System.Collections.Generic.List<_stItemData>();
		    }

		    if(null == unequipdata)
		    {
			    unequipdata = new System.Collections.Generic.List<_stItemData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>오브젝트 리젠 알림 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_OB_REGEN_NTF : IProtocol
	{
        /// <summary>
        /// The list sits at tag 1 with check after it, the same two-field layout as the other list
        /// notices.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stRegenObjectData> regenobject;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == regenobject)
		    {
			    regenobject = new System.Collections.Generic.List<_stRegenObjectData>();
		    }

		    check = 1;
	    }
	}
    /// <summary>
    /// Has no result field, unlike most acknowledgements here; it holds a list and check only.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_CH_OBJECT_EXP_ACK : IProtocol
	{
        [ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<_stObjectExp> objectexp;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    if(null == objectexp)
		    {
			    objectexp = new System.Collections.Generic.List<_stObjectExp>();
		    }

		    check = 1;
	    }
	}
    ///<summary>스킬슬롯장착</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_WD_CHANGEMYCHARSLOT_REQ : IProtocol
	{
		/// <summary>
		/// Five bytes in fixed tags 1 to 5 instead of a list, so each slot keeps its own tag and
		/// cannot be reordered on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte charcode;
		[ProtoBuf.ProtoMember(2)]
        public byte charskillslot1;
		[ProtoBuf.ProtoMember(3)]
        public byte charskillslot2;
		[ProtoBuf.ProtoMember(4)]
        public byte charskillslot3;
		[ProtoBuf.ProtoMember(5)]
        public byte charskillslot4;
		[ProtoBuf.ProtoMember(6)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>카드장착응답</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_CARD_EQUIP_UPDATE_ACK : IProtocol
	{
		/// <summary>
		/// Carries only a result code and check.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>스킬슬롯장착확인응답</summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_WD_CHANGEMYCHARSLOT_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		[ProtoBuf.ProtoMember(2)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>옵션리셋 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_OPTIONRESET_REQ : IProtocol
	{
		/// <summary>
		/// A uint index here, while the acknowledgement's option_resetitem is a list of
		/// _stItemData.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte grade_check;
		[ProtoBuf.ProtoMember(2)]
        public uint option_resetitem;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>옵션리셋 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_OPTIONRESET_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// A signed int returned alongside the changed item list.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public int money;
		[ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<_stItemData> option_resetitem;
		[ProtoBuf.ProtoMember(4)]
        public byte check;

        public void Initialize()
	    {
		    if(null == option_resetitem)
		    {
			    option_resetitem = new System.Collections.Generic.List<_stItemData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>옵션 승급 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_OPTIONUPGRADE_REQ : IProtocol
	{
		/// <summary>
		/// Item and material indices are both uint and sit at tags 2 and 3.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public byte grade_check;
		[ProtoBuf.ProtoMember(2)]
        public uint option_upgradeitem;
		[ProtoBuf.ProtoMember(3)]
        public uint option_upgradematerial;
		[ProtoBuf.ProtoMember(4)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
    ///<summary>옵션 승급 응답 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_OPTIONUPGRADE_ACK : IProtocol
	{
		[ProtoBuf.ProtoMember(1)]
        public RESULT_T result;
		/// <summary>
		/// A signed int money value like the other paid acknowledgements.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
        public int money;
		[ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<_stItemData> option_upgradeitem;
		[ProtoBuf.ProtoMember(4)]
        public System.Collections.Generic.List<_stItemData> option_upgradematerial;
		[ProtoBuf.ProtoMember(5)]
        public byte check;

        /// <summary>
        /// Both lists are created when null, so a reply with only one of them filled still reads
        /// safely.
        /// </summary>
        public void Initialize()
	    {
		    if(null == option_upgradeitem)
		    {
			    option_upgradeitem = new System.Collections.Generic.List<_stItemData>();
		    }

		    if(null == option_upgradematerial)
		    {
			    option_upgradematerial = new System.Collections.Generic.List<_stItemData>();
		    }

		    check = 1;
	    }
	}
    ///<summary>아이템 분해 요청 </summary>
    [ProtoBuf.ProtoContract]
    public struct X2G_IT_DECOMPOSITION_TRY_REQ : IProtocol
	{
		/// <summary>
		/// Same uint, uint, byte layout as the item destroy and card decomposition requests, so the
		/// message type must be known separately from the payload.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
        public uint charpk;
		[ProtoBuf.ProtoMember(2)]
        public uint itemindex;
		[ProtoBuf.ProtoMember(3)]
        public byte check;

        public void Initialize()
	    {
		    check = 1;
	    }
	}
}
