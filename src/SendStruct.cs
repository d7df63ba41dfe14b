using System.Collections.Generic;
using ProtoBuf;

//친구요청 정보
    [ProtoContract]
public class _stFriendInfo
{
	/// <summary>
	/// Tag numbers, not field order, set the wire layout. They must match the server's definition
	/// of the same message, so renumbering or reusing a tag breaks decoding in both directions.
	/// </summary>
	[ProtoMember(1)]
    public uint charpk_ = 0;
	[ProtoMember(2)]
    public uint friendpk_ = 0;
	[ProtoMember(3)]
    public string friendnick_ = string.Empty;
	[ProtoMember(4)]
    public byte friendjob_ = 0;			//[OUT] 요청자 직업
    [ProtoMember(5)]
    public byte friendlevel_ = 0;		//[OUT] 요청자 레벨
	[ProtoMember(6)]
    public long friendlasttime_ = 0;	//[OUT] 마지막 접속 시간
	[ProtoMember(7)]
    public long friendhonorpointtime_ = 0; //[OUT] 명예 보상 가능한 활동력의 남은 시간(초)
	[ProtoMember(8)]
    public long friendbosstime_ = 0;	// [OUT] 보스 도전 가능 시간
    [ProtoMember(9)]
    public long friendrent_ = 0;		// [OUT] 친구 대여를 시도한 시간

    [ProtoMember(10)]
    public byte viewcheck_ = 0; //[OUT] 0=>보임 1=>가림 

    [ProtoMember(11)]
    public byte connect_ = 0;   // [OUT] 접속중인지 여부 1=> 접속중, 0=> 미접속
    [ProtoMember(12)]
    public uint friendreqpk_ = 0; //[OUT] 친구 요청 pk

    [ProtoMember(13)]
    public long friendreqresettime_ = 0;    // [OUT] 히든 요청 초기화 시간 (히든으로 추가될 때만 값 세팅됨)
}
//용병 정보
[ProtoContract]
public struct _stFriendMercenary
{
	[ProtoMember(1)]
	public uint friendcharpk; // [OUT] 친구용병 캐릭터 pk
	/// <summary>
	/// The tag sits on the private field, so protobuf-net reads and writes the list through it. The
	/// property below is only the accessor for callers.
	/// </summary>
	[ProtoMember(2)]
	List<_stFriendMercenaryInfo> vecFriendMerInfo_;
	/// <summary>
	/// On a struct, a getter that creates the list stores it only in the copy it runs on. If you
	/// read it from a List element or a returned value, the new list is dropped, so assign the
	/// struct back after filling it.
	/// </summary>
	public List<_stFriendMercenaryInfo> vecFriendMerInfo
	{ set {vecFriendMerInfo_ = value;} get { if(vecFriendMerInfo_ == null) {vecFriendMerInfo_ = new List<_stFriendMercenaryInfo>();} return vecFriendMerInfo_;}}
}
/// <summary>
/// Single-field wrapper so a list of mercenary pks can be sent as repeated messages.
/// </summary>
[ProtoContract]
public struct _stMercenaryPk
{
	[ProtoMember(1)]
	public uint pk_;

    public _stMercenaryPk(uint mercenarypk_)
    {
        pk_ = mercenarypk_;
    }
}

[ProtoContract]
public struct _stFriendBattlePrepareRequest
{
	[ProtoMember(1)]
	public uint friendcharpk;
    [ProtoMember(2)]
    List<_stMercenaryPk> vecMercenaryPk_;
    /// <summary>
    /// Setting null is allowed: the next get replaces it with an empty list, so callers never see
    /// null. An empty list and an absent field look the same.
    /// </summary>
    public List<_stMercenaryPk> vecMercenaryPk
    { set { vecMercenaryPk_ = value; } get { if (vecMercenaryPk_ == null) { vecMercenaryPk_ = new List<_stMercenaryPk>(); } return vecMercenaryPk_; } }

}
[ProtoContract]
public struct _stFriendPrepare
{
    [ProtoMember(1)]
    public uint friendcharpk;
    [ProtoMember(2)]
    List<_stSkillInfo> vecFriendSkill_;
    public List<_stSkillInfo> vecFriendSkill
    { set { vecFriendSkill_ = value; } get { if (vecFriendSkill_ == null) { vecFriendSkill_ = new List<_stSkillInfo>(); } return vecFriendSkill_; } }

    [ProtoMember(3)]
    List<_stEquipData> vecFriendEquip_;
    public List<_stEquipData> vecFriendEquip
    { set { vecFriendEquip_ = value; } get { if (vecFriendEquip_ == null) { vecFriendEquip_ = new List<_stEquipData>(); } return vecFriendEquip_; } }

    [ProtoMember(4)]
    List<_stFriendMercenaryEquip> vecFriendMerEquip_;
    public List<_stFriendMercenaryEquip> vecFriendMerEquip
    { set { vecFriendMerEquip_ = value; } get { if (vecFriendMerEquip_ == null) { vecFriendMerEquip_ = new List<_stFriendMercenaryEquip>(); } return vecFriendMerEquip_; } }

    [ProtoMember(5)]
    public uint titlecode; // pk
    [ProtoMember(6)]
    public uint titlehonor; // 명성포인트
}
[ProtoContract]
public struct _stFriendMercenaryEquip
{
    [ProtoMember(1)]
    public uint merpk;
    [ProtoMember(2)]
    List<_stEquipData> vecMerEquip_;
    public List<_stEquipData> vecMerEquip
    { set { vecMerEquip_ = value; } get { if (vecMerEquip_ == null) { vecMerEquip_ = new List<_stEquipData>(); } return vecMerEquip_; } }
}

[ProtoContract]
public class _stFriendRequestInfo
{
    [ProtoMember(1)]
    public uint FriendRequestPK_  = 0;//[IN,OUT] 친구 요청 PK
    [ProtoMember(2)]
    public uint RequestCharPK_ = 0;//[IN,OUT] 요청자 캐릭터 PK
    [ProtoMember(3)]
    public uint ToCharPK_ = 0;//[IN,OUT] 대상자 캐릭터 PK
    [ProtoMember(4)]
    public string RequestCharNick_ = string.Empty;//[OUT] 요청자 닉네임
    [ProtoMember(5)]
    public string ToCharNick_ = string.Empty;//[OUT] 대상자 닉네임
    [ProtoMember(6)]
    public byte RequestCharJob_ = 0;//[OUT] 요청자 직업
    [ProtoMember(7)]
    public byte ToCharJob_ = 0;//[OUT] 대상자 직업
    [ProtoMember(8)]
    public byte RequestCharLevel_ = 0;//[OUT] 요청자 레벨
    [ProtoMember(9)]
    public byte ToCharLevel_ = 0;//[OUT] 대상자 레벨
    [ProtoMember(10)]
    public long RequestTime_ = 0;//[OUT,IN] 
    [ProtoMember(11)]
    public byte viewcheck_ = 0; //[OUT] 0=>보임 1=>가림 
}
//배틀용 용병 정보
[ProtoContract]
public struct _stBattleMercenaryInfo
{
	[ProtoMember(1)]
	public ushort mercode_;
	[ProtoMember(2)]
	public byte slot_;
	[ProtoMember(3)]
	public byte enchant_;
	[ProtoMember(4)]
	public byte level_;
	[ProtoMember(5)]
	List<_stEquipData> equip;
	/// <summary>
	/// Same lazy pattern as above. A message without equipment yields an empty list, not null.
	/// </summary>
	public List<_stEquipData> equip_
	{
		set{equip = value;}
		get{if(equip == null){ equip = new List<_stEquipData>();} return equip;}
	}
}
[ProtoContract]
public struct _stBattleUserInfo
{
	[ProtoMember(1)]
	string nickname;
	/// <summary>
	/// A nickname missing from the wire stays null in the field. The getter turns that into an
	/// empty string and stores it in this copy only.
	/// </summary>
	public string nickname_
	{
		set{nickname = value;}
		get{if(nickname == null){nickname = string.Empty;} return nickname;}
	}
	[ProtoMember(2)]
	public byte job_;
	[ProtoMember(3)]
	public byte level_;
	[ProtoMember(4)]
	public int rank_;
	[ProtoMember(5)]
	public uint score_;
	[ProtoMember(6)]
	List<_stEquipData> equip;
	public List<_stEquipData> equip_
	{
		set{equip = value;}
		get{if(equip == null){ equip = new List<_stEquipData>();} return equip;}
	}
	/// <summary>
	/// Each mercenary entry carries its own lazy equip list, so the copy rule applies to both
	/// levels.
	/// </summary>
	[ProtoMember(7)]
	List<_stBattleMercenaryInfo> battlemer;
	public List<_stBattleMercenaryInfo> battlemer_
	{
		set{battlemer = value;}
		get{if(battlemer == null){ battlemer = new List<_stBattleMercenaryInfo>();} return battlemer;}
	}
	[ProtoMember(8)]
	List<_stSkillInfo> skillinfo;
	public List<_stSkillInfo> skillinfo_
	{
		set{skillinfo = value;}
		get{if(skillinfo == null){ skillinfo = new List<_stSkillInfo>();} return skillinfo;}
	}

    [ProtoMember(9)]
    public uint titlecode; // pk
    [ProtoMember(10)]
    public uint titlehonor; // 명성포인트
}

/// <summary>
/// This is a class, so the field initializers run when protobuf-net constructs it. Strings absent
/// from the message keep their initial values instead of becoming null.
/// </summary>
[ProtoContract]
public class _stMailBoxInfo
{
    [ProtoMember(1)]
    public long mailboxpk;
    [ProtoMember(2)]
    public uint acceptcharpk;
    [ProtoMember(3)]
    public long mailendtime;
    [ProtoMember(4)]
    public byte mailtype;
    [ProtoMember(5)]
    public string comment = string.Empty;
    [ProtoMember(6)]
    public byte type;
    [ProtoMember(7)]
    public uint value;
    [ProtoMember(8)]
    public uint count;
    [ProtoMember(9)]
    public byte grade;
    [ProtoMember(10)]
    public string detailText = "테스트 내용입니다 테스트 내용입니다.";
    [ProtoMember(11)]
    public byte viewcheck = 0; //[OUT] 0=>보임 1=>가림 
}

[ProtoContract]
public struct _stChattingData
{
	[ProtoMember(1)]
	public uint fromid_;
	[ProtoMember(2)]
	string fromnick;
	public string fromnick_
	{
		set{fromnick = value;}
		get{if(fromnick == null){fromnick = string.Empty;} return fromnick;}
	}
	[ProtoMember(3)]
	public uint toid_;
	[ProtoMember(4)]
	string tonick;
	public string tonick_
	{
		set{tonick = value;}
		get{if(tonick == null){tonick = string.Empty;} return tonick;}
	}
	[ProtoMember(5)]
	public byte type_;
	[ProtoMember(6)]
	string chatmsg;
	public string chatmsg_
	{
		set{chatmsg = value;}
		get{if(chatmsg == null){chatmsg = string.Empty;} return chatmsg;}
	}
}

[ProtoContract]
public struct _stNoticeChattingData
{
	[ProtoMember(1)]
	string chatmsg;
	public string chatmsg_
	{
		set{chatmsg = value;}
		get{if(chatmsg == null){chatmsg = string.Empty;} return chatmsg;}
	}
}

//클라에서만 쓰는 구조체
public class _stUserRequest
{
    public uint charpk_;		//[CLIENT] 소유자 캐릭터 PK
    public byte level_;			//[CLIENT] 캐릭터 레벨
    public ushort hiddencode_;	//[CLIENT] 히든 코드
    public byte nowcount_;		//[CLIENT] 금일 요청한(받기 눌러서 받은) 보급품 갯수
    public byte reqcount_;		//[CLIENT] 금일 요청한(받기 눌러서 받은)보급품 요구 최대 갯수

    public byte hiddenreqcount_;	//일일 수락 가능한 히든 요청 수
    public long resettime_;		// 일일 횟수 초기화 시간
    public long hiddenreq_endtime; // 다음에 히든 요청하게 될 시간
    public byte hiddenreq_nowcount; // 히든 요청한 횟수
    public byte hiddenreq_maxcount; // 히든 요청 횟수

    /// <summary>
    /// Five fixed fields rather than a list, so the type itself limits tracked hidden friends to
    /// five.
    /// </summary>
    public uint hidden_friendpk1;
    public uint hidden_friendpk2;
    public uint hidden_friendpk3;
    public uint hidden_friendpk4;
    public uint hidden_friendpk5;
}
public class _stUserRequestCondition
{
    public uint charpk_;		//[CLIENT] 소유자 캐릭터 PK
    public uint friendcharpk_;	//[CLIENT] 보급품 친구 캐릭터 PK
    public byte level_;			//[CLIENT] 보급품 친구 레벨
    public ushort hiddencode_;	//[CLIENT] 히든 코드
    public long endtime_;
    public string nickname_ = string.Empty;	//[CLIENT] 보급품 친구 닉네임
}
public class _stUserRequestReward
{
    public long pk_;
    public uint charpk_;
    public uint friendcharpk_;
    public string friendnick_ = string.Empty;
}

//친구 추천 정보
	[ProtoContract]
public class _stFriendRecommend
{
	[ProtoMember(1)]
    public string nickname_ = string.Empty;	//[OUT] 추천 된 캐릭터 닉네임
	[ProtoMember(2)]
    public byte job_; //[OUT] 추천 된 캐릭터 직업
	[ProtoMember(3)]
    public byte level_; 	//[OUT] 추천 된 캐릭터 레벨
	[ProtoMember(4)]
    public long intime_;	//[OUT] 추천 된 캐릭터 게임 시작 시간
	[ProtoMember(5)]
    public uint charpk_; //[OUT] 추천 된 캐릭터 PK
}
//히든 요청에 대한 승락 하기 전 캐릭터 닉네임, 레벨 정보를 가져옴
[ProtoContract]
public struct _stHiddenRequestAcceptUser
{
	/// <summary>
	/// Tag 2 is declared before tag 1. Declaration order has no effect on encoding; only the
	/// numbers count.
	/// </summary>
	[ProtoMember(2)]
	string nickname;
	public string nickname_
	{
		set{nickname = value;}
		get{if(nickname == null){nickname = string.Empty;} return nickname;}
	}
	[ProtoMember(1)]
	public byte level_;
}

/// <summary>
/// Pairs a reward pk with the friend's nickname. The pk is long, unlike the uint character pks
/// elsewhere.
/// </summary>
[ProtoContract]
public struct _stClientUserRequestReward
{
	[ProtoMember(1)]
	public long pk_;
	[ProtoMember(2)]
	string friendnick;
	public string friendnick_
	{
		set{friendnick = value;}
		get{if(friendnick == null){friendnick = string.Empty;} return friendnick;}
	}
}

[ProtoContract]
public struct _stClientUserRequest
{
	[ProtoMember(1)]
	public long pk_;			//[CLIENT] 보급품 조건 PK
	[ProtoMember(2)]
	public byte level_;			//[OUT] 캐릭터 레벨
	[ProtoMember(3)]
	public ushort hiddencode_;	//[OUT] 히든 코드
	[ProtoMember(4)]
	public byte nowcount_;		//[OUT] 금일 요청한(받기 눌러서 받은) 보급품 갯수
	[ProtoMember(5)]
	public byte reqcount_;		//[OUT] 금일 요청한(받기 눌러서 받은)보급품 요구 최대 갯수
    [ProtoMember(6)]
    public byte hiddenreqcount_;

    [ProtoMember(7)]
    public long hiddenreq_endtime;
    [ProtoMember(8)]
    public byte hiddenreq_nowcount;
    [ProtoMember(9)]
    public byte hiddenreq_maxcount;

    [ProtoMember(10)]
    List<_stHiddenRequestAcceptUser> hidden_request_accept_user_;
    /// <summary>
    /// Entries are value types, so editing one through this list needs read, change and write back.
    /// </summary>
    public List<_stHiddenRequestAcceptUser> hidden_request_accept_user
    { set { hidden_request_accept_user_ = value; } get { if (hidden_request_accept_user_ == null) { hidden_request_accept_user_ = new List<_stHiddenRequestAcceptUser>(); } return hidden_request_accept_user_; } }
    [ProtoMember(11)]
    List<_stClientUserRequestReward> user_request_reward_;
    public List<_stClientUserRequestReward> user_request_reward
    { set { user_request_reward_ = value; } get { if (user_request_reward_ == null) { user_request_reward_ = new List<_stClientUserRequestReward>(); } return user_request_reward_; } }
}

/// <summary>
/// damage is a signed int, so a negative or overflowed total keeps its sign when sent.
/// </summary>
[ProtoContract]
public struct stDamageInfo
{
	[ProtoMember(1)]
	public uint charpk;
	[ProtoMember(2)]
	string nick_;
	public string nick{ set{nick_ = value;} get{if(nick_ == null){nick_ = string.Empty;} return nick_;}}

	[ProtoMember(3)]
	public int damage;
	[ProtoMember(4)]
	public byte level;
};
//정해진 보스 시간에 광고팝업창 여는 정보
[ProtoContract]
public class stBossDropInfo
{
	[ProtoMember(1)]
	public long zoneSerial;
	[ProtoMember(2)]
	public bool isupdate;
	[ProtoMember(3)]
	public byte level;
	[ProtoMember(4)]
	public byte bosstype;
	[ProtoMember(5)]
	public int bossdropbasepk1;	// 보스젬
	[ProtoMember(6)]
	public int bossdropbasepk2; // 레어장비
	[ProtoMember(7)]
	public int bossdropbasepk3; // 고대무기
	[ProtoMember(8)]
	public int bossdropbasepk4;	// 탈것(보스재료 계산)
	[ProtoMember(9)]
	public uint charpk;

	[ProtoMember(10)]
	public string ownernick = string.Empty;	// 방장 닉네임
	[ProtoMember(11)]
	public string killnick = string.Empty;	// 잡은자 닉네임
	[ProtoMember(12)]
	public int bosshp; // 보스채력 <- killboss 에서 계산


	[ProtoMember(13)]
	public int bossmaxhp; // 보스채력 <- killboss 에서 계산

	/// <summary>
	/// The list starts non-null, and protobuf-net adds decoded entries to an existing list.
	/// Deserializing into an instance that already holds entries appends rather than replaces.
	/// </summary>
	[ProtoMember(14)]
	public List<stDamageInfo> damageinfo = new List<stDamageInfo>();

	[ProtoMember(15)]
	public uint ownerpk;
}
	/// <summary>
	/// A struct with lazy string and list accessors. A default instance reads as empty nicknames
	/// and an empty battle list.
	/// </summary>
	[ProtoContract]
public struct stRoomInfo
{
	[ProtoMember(1)]
	public byte bosstype;//[OUT]
	[ProtoMember(2)]
	public uint ownerpk;//[OUT]
	[ProtoMember(3)]
	public byte level;//[OUT]
	[ProtoMember(4)]
	public byte isbattle;//[OUT]
	[ProtoMember(5)]
	public long endtime;//[OUT]
	[ProtoMember(6)]
	string ownernick_;//[OUT]
	public string ownernick{ set{ownernick_ = value;} get{ if(ownernick_ == null){ownernick_ = string.Empty;}  return ownernick_;}}

	[ProtoMember(7)]
	public byte isdead;//[OUT]
	[ProtoMember(8)]
	public int ihp;//[OUT]
	[ProtoMember(9)]
	string killnick_;//[OUT]
	public string killnick{ set{killnick_ = value;} get{ if(killnick_ == null){killnick_ = string.Empty;}  return killnick_;}}

	[ProtoMember(10)]
	List<stDamageInfo> battlelist_;
	/// <summary>
	/// The getter-created list lives only in the copy it was read from, as with the other struct
	/// lists.
	/// </summary>
	public List<stDamageInfo> battlelist
	{ set{battlelist_ = value;} get{ if(battlelist_ == null){battlelist_ = new List<stDamageInfo>();}  return battlelist_;}}
}

[ProtoContract]
public struct stDamageRnk
{
	[ProtoMember(1)]
	public uint attacker;
	[ProtoMember(2)]
	public int damage;
	[ProtoMember(3)]
	string nick_;
	public string nick{ set{nick_ = value;} get{if(nick_ == null){nick_ = string.Empty;} return nick_;}}
	[ProtoMember(4)]
	public byte level;
}

[ProtoContract]
public struct _stClientFriendMixRequest
{
	[ProtoMember(1)]
	public long friendrequestpk;
	[ProtoMember(2)]
	public byte type;
	[ProtoMember(3)]
	public ushort value;
	/// <summary>
	/// Wire field for the nickname. Read it through friendnick, which never returns null.
	/// </summary>
	[ProtoMember(4)]
	string friendnick_;
	public string friendnick{ set{friendnick_ = value;} get{if(friendnick_ == null){friendnick_ = string.Empty;} return friendnick_;}}
	[ProtoMember(5)]
	public byte accept;
	[ProtoMember(6)]
	public long time;
	
	[ProtoMember(7)]
	public byte hiddenreq_nowcount;
	[ProtoMember(8)]
	public byte hiddenreq_maxcount;
}

[ProtoContract]
public struct _stClientFriendRequest
{
	[ProtoMember(1)]
	public long friendrequestpk_;
	[ProtoMember(2)]
	public byte level_;
	[ProtoMember(3)]
	string friendnick;
	public string friendnick_{ set{friendnick = value;} get{if(friendnick == null){friendnick = string.Empty;} return friendnick;}}
	[ProtoMember(4)]
	public byte accept_;
	[ProtoMember(5)]
	public long time_;
}
	[ProtoContract]
public struct _stClientFriendHiddenRequest
{
	[ProtoMember(1)]
	public long friendrequestpk_;
	[ProtoMember(2)]
	public ushort code_;
	[ProtoMember(3)]
	string friendnick;
	public string friendnick_{ set{friendnick = value;} get{if(friendnick == null){friendnick = string.Empty;} return friendnick;}}
	[ProtoMember(4)]
	public byte accept_;
	[ProtoMember(5)]
	public long time_;
	
	[ProtoMember(6)]
	public byte hiddenreq_nowcount;
	[ProtoMember(7)]
	public byte hiddenreq_maxcount;
}


[ProtoContract]
public struct _stUserInformation
{
	[ProtoMember(1)]
	string nickname;
	public string nickname_
	{set { nickname = value; }get { if (nickname == null) { nickname = string.Empty; } return nickname; }}
	[ProtoMember(2)]
	public byte job_;
	[ProtoMember(3)]
	public byte level_;
	[ProtoMember(4)]
	public int rank_;

	[ProtoMember(5)]
	List<_stEquipData> equip_;
	public List<_stEquipData> equip
	{
		set { equip_ = value; } get { if (equip_ == null) { equip_ = new List<_stEquipData>(); } return equip_; }
	}

	[ProtoMember(6)]
	List<_stBattleMercenaryInfo> mercenary_;
	public List<_stBattleMercenaryInfo> mercenary
	{
		set { mercenary_ = value; } get { if (mercenary_ == null) { mercenary_ = new List<_stBattleMercenaryInfo>(); } return mercenary_; }
	}
}
//한계돌파 명예변환 정보
[ProtoContract]
public struct _stCardCombinationDestroyData
{
	[ProtoMember(1)]
	public uint pk_;

	/// <summary>
	/// A struct constructor must assign every field, and pk_ is the only one.
	/// </summary>
	public _stCardCombinationDestroyData(uint pk)
	{
		pk_ = pk;
	}
}

[ProtoContract]
public struct _stMailItem
{
	/// <summary>
	/// itemcount_ is a byte, so one mail entry holds at most 255 of an item.
	/// </summary>
	[ProtoMember(1)]
	public uint itempk_;
	[ProtoMember(2)]
	public ushort itemcode_;
	[ProtoMember(3)]
	public byte itemcount_;
	[ProtoMember(4)]
	public byte enchantslot_;
	[ProtoMember(5)]
	List<_stEnchantItem> enchant;
	public List<_stEnchantItem> enchant_
	{
		set
		{
			enchant = value;
		}
		get
		{
			if (enchant == null)
			{
				enchant = new List<_stEnchantItem>();
			}
			return enchant;
		}
	}
	[ProtoMember(6)]
	string creatornick;
	public string creatornick_
	{
		set{creatornick = value;}
		get{if(creatornick == null){creatornick = string.Empty;} return creatornick;}
	}
}

//아이템 강화 결과 테이블을 가져와서 저장하는 구조체
public class _stItemEnchant
{
	/// <summary>
	/// Has no contract attributes, so protobuf-net does not serialize it. It only holds table
	/// values on the client.
	/// </summary>
	public byte enchantslot_; // 강화 + 값인 인챈트 슬롯의 순번(+의 위치에 해당하는 인챈트 슬롯)
	public ushort normal_; // 일반 강화 성공확률
	public ushort doublenormal_; // 확률 2배로 적용되는 일반 강화의 성공확률
	public ushort enchantston_; // 강화석 강화 성공확률
	public ushort doubleenchantston_; // 확률 2배로 적용되는 강화석의 성공확률
	public ushort even_; // 강화 결과가 2가 가중치로 적용되는 아이템으로 바뀔 확률
};

[ProtoContract]
public class _stSweepDungeonResult
{
	[ProtoMember(1)]
	public bool success = false;
	[ProtoMember(2)]
	public _successZoneDrop dropInfo;	
	[ProtoMember(3)]
	public List<_stRewardTarget> rewardTarget;				//템탈
	[ProtoMember(4)]
	public int zoneexp = 0;
	[ProtoMember(5)]
	public int zonemoney = 0;
}

	/// <summary>
	/// A plain type, code and value triple. The constructor sets all three, so new with arguments
	/// leaves nothing at default.
	/// </summary>
	[ProtoContract]
public struct _stLuckyBoxUnit
{
	[ProtoMember(1)]
	public byte type;
	[ProtoMember(2)]
	public ushort code;
	[ProtoMember(3)]
	public uint value;
	/// <summary>
	/// Parameter names end in an underscore only to avoid clashing with the fields.
	/// </summary>
	public _stLuckyBoxUnit(byte type_, ushort code_, uint value_)
	{
		type = type_;
		code = code_;
		value = value_;
	}
}
[ProtoContract]
public struct _stItemData
{
	/// <summary>
	/// Tags 1 to 20 are in order, but the enchant accessor for tag 6 is declared after the option
	/// slots.
	/// </summary>
	[ProtoMember(1)]
	public uint itemindex_;	// 아이템 고유 인덱스
	[ProtoMember(2)]
	public ushort itemcode_;	// 아이템 코드
	[ProtoMember(3)]
	public byte equippart_;	// 슬롯 인덱스 착용중이라면 슬롯 인덱스 값 보내됨
	/// <summary>
	/// byte count, so a stack in one entry cannot exceed 255.
	/// </summary>
	[ProtoMember(4)]
	public byte itemcount_;	// 갯수
	[ProtoMember(5)]
	public byte enchantslot_;	// 강화된 인챈트슬롯 번호
	/// <summary>
	/// Tag 6 is this private field. The enchant_ property further down is how callers reach it.
	/// </summary>
	[ProtoMember(6)]
	List<_stEnchantItem> enchant;
	[ProtoMember(7)]
	public byte itemslot1; //[OUT] 아이템옵션1슬롯 1=장비 2=벨리트 3=벨류아이템 
	[ProtoMember(8)]
	public ushort itemslotvlue1;	// 아이템 옵션1 슬롯 소진시 설정된 값
	[ProtoMember(9)]
	public byte itemslot2;//[OUT] 아이템옵션1소진 2=장비 3=벨류아이템 
	[ProtoMember(10)]
	public ushort itemslotvlue2;	// 아이템 옵션2 슬롯 소진시 설정한 값
	[ProtoMember(11)]
	public byte itemslot3;//[OUT] 아이템옵션2소진 2=장비 3=벨류아이템 
	[ProtoMember(12)]
	public ushort itemslotvlue3; // 아이템 옵션3 슬롯 소진시 설정한 값
	[ProtoMember(13)]
	public byte itemslot4; // 아이템 옵션4 슬롯 장비 아이템에서 밸런스가 무너질수 있으니 왠만하면 사용 x
	[ProtoMember(14)]
	public ushort itemslotvlue4; // 아이템 옵션4 슬롯 소진시 설정한 값
	[ProtoMember(15)]
	public byte itemslot5; // 아이템 옵션5 슬롯 장비 아이템에서 밸런스가 무너질수 있으니 왠만하면 사용 x
	[ProtoMember(16)]
	public ushort itemslotvlue5; // 아이템 옵션5 슬롯 소진시 설정한 값
	[ProtoMember(17)]
	public byte grade; // 아이템 레벨
	[ProtoMember(18)]
	public byte durability; // 내구도
	[ProtoMember(19)]
	public uint pk_; // 아이템 pk
	[ProtoMember(20)]
	public long endtime; // 아이템 유효시간(내구도형 밸류+펫 아이템에서 사용)

	/// <summary>
	/// Returns an empty list, never null, even when the message has no enchant entries.
	/// </summary>
	public List<_stEnchantItem> enchant_
	{
		set
		{
			enchant = value;
		}
		get
		{
			if (enchant == null)
			{
				enchant = new List<_stEnchantItem>();
			}
			return enchant;
		}
	}
	private void Clear()
	{
		enchant_.Clear();
	}
}
//루팅표 정보를 저장하는 구조체 - 서버에서 사용됨
public class _stPickupItem
{
	public byte droptype_; // 드랍 된 아이템 타입
	public ushort itemcode_; // 아이템 코드
	public byte itemcount_; // 아이템 갯수
	public byte itemopcode1; // 아이템 첫번째 옵션코드 타입
	public ushort valueprob1; // 아이템 첫번째 옵션 타입에 해당하는 수치
	public byte itemopcode2; // 아이템 두번째 옵션코드 타입
	public ushort valueprob2; // 아이템 두번째 옵션 타입에 해당하는 수치
	public byte itemopcode3; // 아이템 세번째 옵션코드 타입
	public ushort valueprob3; // 아이템 세번째 옵션 타입에 해당하는 수치
	public byte grade; // 아이템 레벨
};

/// <summary>
/// The list is lazy like the other struct lists. A reward with only exp and money reads as an empty
/// item list.
/// </summary>
[ProtoContract]
public struct _stQuestRewardItem // 퀘스트 완료 보상으로 받는 아이템
{
	[ProtoMember(1)]
	public int exp_; // 경험치 보상
	[ProtoMember(2)]
	public int money_; // 진행도 보상
	[ProtoMember(3)]
	List<_stItemData> itemdata;
	/// <summary>
	/// Each _stItemData in the list is a struct with its own lazy enchant list, so changes need
	/// write back at both levels.
	/// </summary>
	public List<_stItemData> itemdata_
	{
		set
		{
			itemdata = value;
		}
		get
		{
			if (itemdata == null)
			{
				itemdata = new List<_stItemData>();
			}
			return itemdata;
		}
	}
};

[ProtoContract]
public struct _stChoiseRewardItem // 퀘스트 완료 보상으로 선택해서 받는 아이템
{
	[ProtoMember(1)]
	public int exp_; // 경험치 보상
	[ProtoMember(2)]
	public int money_; // 진행도 보상
	[ProtoMember(3)]
	List<_stItemData> itemdata;
	public List<_stItemData> itemdata_
	{
		set
		{
			itemdata = value;
		}
		get
		{
			if (itemdata == null)
			{
				itemdata = new List<_stItemData>();
			}
			return itemdata;
		}
	}
};
//itemmgr 에 설정하기 위한 구조체 - dynamicitemoption.xml
public class ItemOp
{
	public byte itemopcode; // 옵션 코드
	public ushort valueprob; // 최소값 최대값
};
//itemmgr 에 설정하기 위한 구조체 - itemopgroup.xml
public class ItemOpGroup
{
	public int itemopgrouppk;
	public byte itemopgroupno;
	public byte itemopcode;
	public ushort createprob;	// 기본 옵션 생성 확률
	public ushort optionbegin;	// gemop 에서 복수생성중 최소생성 확률
	public ushort optionend;	// gemop 에서 복수생성중 최대생성 확률
};
//민팅 카드 보상으로 쓰이는 코드와 갯수를 담은 클래스
public class _stRentalItem
{
	public ushort itemcode_;
	public List<_stEnchantItem> enchant_ = new List<_stEnchantItem>();
};
