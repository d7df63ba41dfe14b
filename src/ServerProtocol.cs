/*
 * Defines the message shapes serialized with protobuf-net and the enums for achievements, database
 * and Redis connections, events, game tasks and mail. Each ProtoContract struct is encoded by its
 * ProtoMember tag numbers rather than by field names, so both sides of an exchange must agree on
 * which tag maps to which field. The structs are plain value types with public fields and no
 * behavior, and two of them carry no protobuf attributes at all. The enums are numeric codes, and
 * their integer values, not their names, are what any stored or sent form holds.
 */
using ProtoBuf;
using System;

/// <summary>
/// 프로토콜 - Ranking
/// </summary>

[ProtoContract]
public struct _sRankingUsers
{
	/// <summary>
	/// Each tag number is the field's key in the encoding: renaming MemScore leaves the bytes
	/// unchanged, but changing or reusing a tag number makes old and new encodings disagree.
	/// </summary>
	[ProtoMember(1)]
	public Int32 MemScore;
	[ProtoMember(2)]
	public Int32 MemJobCode;
	/// <summary>
	/// A string field is a reference inside the struct, so it defaults to null, unlike the numeric
	/// fields around it, which default to zero.
	/// </summary>
	[ProtoMember(3)]
	public System.String MemName;
	[ProtoMember(4)]
	public Int32 MemRank;
	[ProtoMember(5)]
	public Int32 MemLevel;
}

/// <summary>
/// As a struct, a copy read from a list or array is independent, and changing its fields leaves the
/// stored element unchanged until it is assigned back.
/// </summary>
[ProtoContract]
public struct _stAchievement
{
	[ProtoMember(1)]
	public UInt64 achievementpk;
	/// <summary>
	/// achievementpk is 64-bit, while achievementcode is 16-bit and holds only 0 to 65535.
	/// </summary>
	[ProtoMember(2)]
	public UInt16 achievementcode;
	[ProtoMember(3)]
	public Byte status;
	[ProtoMember(4)]
	public UInt32 currentvalue;
}

[ProtoContract]
public struct _stBossDropBase
{
	[ProtoMember(1)]
	public Byte bosscode;
	[ProtoMember(2)]
	public Byte droptarget;
	[ProtoMember(3)]
	public Byte droptype;
	[ProtoMember(4)]
	public Int32 code;
	[ProtoMember(5)]
	public Int32 dropratio;
	[ProtoMember(6)]
	public Int32 bossdropbasepk;
}

[ProtoContract]
public struct _stBuyItem
{
	/// <summary>
	/// count_ is a Byte, so one entry carries at most 255 of a shop code.
	/// </summary>
	[ProtoMember(1)]
	public UInt16 shopcode_; // Shop
	[ProtoMember(2)]
	public Byte count_;     // 개수
}


[ProtoContract]
public struct _stCharCode
{
	[ProtoMember(1)]
	public Byte code;
	[ProtoMember(2)]
	public Byte skillslot1; // 스킬슬랏정보
	[ProtoMember(3)]
	public Byte skillslot2; // 스킬슬랏정보
	[ProtoMember(4)]
	public Byte skillslot3; // 스킬슬랏정보
	[ProtoMember(5)]
	public Byte skillslot4; // 스킬슬랏정보
	/// <summary>
	/// crrntwldtime takes tag 6, after the four skill slots, which use tags 2 to 5 in slot order.
	/// </summary>
	[ProtoMember(6)]
	public Int64 crrntwldtime;
}

[ProtoContract]
public struct _stCharTitleCondition
{
	[ProtoMember(1)]
	public UInt64 pk;
	[ProtoMember(2)]
	public UInt32 code;
	[ProtoMember(3)]
	public UInt32 value;
	[ProtoMember(4)]
	public Byte state;
}

[ProtoContract]
public struct _stClientRequestReward
{
	[ProtoMember(1)]
	public Byte detailtype;
	[ProtoMember(2)]
	public UInt32 value;
}

[ProtoContract]
public struct _stConnectFriend
{
	[ProtoMember(1)]
	public UInt32 friendpk;
	[ProtoMember(2)]
	public Byte connect;
}

[ProtoContract]
public struct _stDestroyItem
{
	[ProtoMember(1)]
	public UInt32 charpk_;     // 캐릭터 pk					    팔고자하는 인벤토리 아이템이 있는 char pk
	[ProtoMember(2)]
	public UInt32 itemindex_;  // 아이템 index				팔고자하는 인벤토리 아이템의 index
}

/// <summary>
/// The five option slots are parallel code and value fields rather than an array. Slot k uses tag
/// 2k+3 for its code and 2k+4 for its value, so option 3 is tags 9 and 10 and option 5 is tags 13
/// and 14.
/// </summary>
[ProtoContract]
public struct _stEquipData
{
	[ProtoMember(1)]
	public UInt16 itemcode_;   // 아이템 code
	[ProtoMember(2)]
	public Byte enchant_;   // 강화
	[ProtoMember(3)]
	public Byte grade_;     // 등급
	[ProtoMember(4)]
	public Byte durability_;     // 내구성
	[ProtoMember(5)]
	public Byte itemopcode1_;     // item option Code1
	[ProtoMember(6)]
	public UInt16 valueprob1_;     // value & prob 1
	[ProtoMember(7)]
	public Byte itemopcode2_;    // item option Code2
	[ProtoMember(8)]
	public UInt16 valueprob2_;     // value & prob 2
	[ProtoMember(9)]
	public Byte itemopcode3_;    // item option Code3
	[ProtoMember(10)]
	public UInt16 valueprob3_;     // value & prob 3
	[ProtoMember(11)]
	public Byte itemopcode4_;    // item option Code4
	[ProtoMember(12)]
	public UInt16 valueprob4_;     // value & prob 4
	[ProtoMember(13)]
	public Byte itemopcode5_;    // item option Code5
	[ProtoMember(14)]
	public UInt16 valueprob5_;     // value & prob 5
}

[ProtoContract]
public struct _stEventReward
{
	[ProtoMember(1)]
	public UInt32 eventpk;
	[ProtoMember(2)]
	public Byte eventtype;
	[ProtoMember(3)]
	public UInt32 code;
	[ProtoMember(4)]
	public Byte state;
}

[ProtoContract]
public struct _stFriendBossRent
{
	[ProtoMember(1)]
	public UInt32 friendpk;
	[ProtoMember(2)]
	public Int64 friendbosstime;
}

[ProtoContract]
public struct _stFriendMercenaryInfo
{
	[ProtoMember(1)]
	public UInt32 merpk_;
	[ProtoMember(2)]
	public UInt16 mercode_;
	[ProtoMember(3)]
	public UInt16 slot_;
	[ProtoMember(4)]
	public Byte enchant_;
	[ProtoMember(5)]
	public Byte level_;
}

[ProtoContract]
public struct _stFriendMercenaryRequest
{
	[ProtoMember(1)]
	public UInt32 friendcharpk;
}

[ProtoContract]
public struct _stGSBossRoomReward
{
	[ProtoMember(1)]
	public Int32 code;
	[ProtoMember(2)]
	public Byte categorize;
	[ProtoMember(3)]
	public Byte droptarget;
}

/// <summary>
/// Has no ProtoContract or ProtoMember attributes, so protobuf-net's attribute-driven model has no
/// tag numbers for these fields.
/// </summary>
public struct _stGachaBox
{
	public UInt16 gachaboxcode;
	public Byte selltype;
	public Byte grade;
	public UInt16 percent;
	public UInt32 cost;
	public Byte boxtype;
}

[ProtoContract]
public struct _stGameEvent
{
	[ProtoMember(1)]
	public System.String Title;
	[ProtoMember(2)]
	public System.String TermText;
	[ProtoMember(3)]
	public System.String Content;
	[ProtoMember(4)]
	public Int32 ImageNum;
}

[ProtoContract]
public struct _stGameServerInfo
{
	[ProtoMember(1)]
	public Byte status_;
	/// <summary>
	/// currentusers_ is a signed 16-bit count and so tops out at 32767.
	/// </summary>
	[ProtoMember(2)]
	public Int16 currentusers_;
}

[ProtoContract]
public struct _stInDugeonRequireItem
{
	[ProtoMember(1)]
	public UInt64 objectid;    // ID
}

[ProtoContract]
public struct _stKeyData
{
	[ProtoMember(1)]
	public Byte type;
	[ProtoMember(2)]
	public UInt32 value;
	[ProtoMember(3)]
	public Int64 remaintime;
}

[ProtoContract]
public struct _stLeaveObjectData
{
	[ProtoMember(1)]
	public UInt32 id_;
}

[ProtoContract]
public struct _stLevelupObject
{
	/// <summary>
	/// This id_ is 32-bit, while _stLevelupObjectNtf uses a 64-bit id_, so an identifier above
	/// 4294967295 cannot pass from that struct to this one without loss.
	/// </summary>
	[ProtoMember(1)]
	public UInt32 id_;
	[ProtoMember(2)]
	public Byte level_;
	[ProtoMember(3)]
	public Int32 exp_;
	[ProtoMember(4)]
	public UInt16 satiation;
	[ProtoMember(5)]
	public UInt16 maxsatiation;
}

[ProtoContract]
public struct _stLevelupObjectNtf
{
	[ProtoMember(1)]
	public UInt64 id_;
	[ProtoMember(2)]
	public Byte level_;
	[ProtoMember(3)]
	public Single hp_;
	[ProtoMember(4)]
	public Single mp_;
}

[ProtoContract]
public struct _stMercenaryData
{
	[ProtoMember(1)]
	public UInt32 pk_;
	[ProtoMember(2)]
	public UInt16 code_;   // 용병 code
	[ProtoMember(3)]
	public UInt16 slot_;   // slot number
	[ProtoMember(4)]
	public Byte enchant_;//강화
	[ProtoMember(5)]
	public Int64 revivaltime;
	[ProtoMember(6)]
	public Int32 exp;
	[ProtoMember(7)]
	public Byte level;
	/// <summary>
	/// level and overbreak are bytes limited to 255, while revivaltime is a signed 64-bit value.
	/// </summary>
	[ProtoMember(8)]
	public Byte overbreak;
	[ProtoMember(9)]
	public Byte enchantpoint;
}

[ProtoContract]
public struct _stObjectExp
{
	[ProtoMember(1)]
	public UInt32 charpk;
	[ProtoMember(2)]
	public Byte level_;
	[ProtoMember(3)]
	public Int32 exp_;
	[ProtoMember(4)]
	public Int32 feeling_;
}

[ProtoContract]
public struct _stObjectItemData
{
	[ProtoMember(1)]
	public UInt16 itemcode_;
}

[ProtoContract]
public struct _stObjectRewardInfo
{
	[ProtoMember(1)]
	public Byte type;
	/// <summary>
	/// value is signed, so a reward amount may be negative, unlike source, which is unsigned.
	/// </summary>
	[ProtoMember(2)]
	public Int32 value;
	[ProtoMember(3)]
	public UInt16 source;
}

[ProtoContract]
public struct _stQuestProgressUpdate
{
	[ProtoMember(1)]
	public UInt16 questcode_;
	[ProtoMember(2)]
	public Byte order_;
	/// <summary>
	/// currentvalue_ is a Byte, so quest progress held here cannot exceed 255.
	/// </summary>
	[ProtoMember(3)]
	public Byte currentvalue_;
	[ProtoMember(4)]
	public Byte status_;
}

[ProtoContract]
public struct _stQuestUpdate
{
	[ProtoMember(1)]
	public UInt16 questcode_;
	[ProtoMember(2)]
	public Byte status_;
	[ProtoMember(3)]
	public Byte turn_;
}

[ProtoContract]
public struct _stRegenObjectData
{
	[ProtoMember(1)]
	public UInt32 id_;
	[ProtoMember(2)]
	public Single hp_;
	[ProtoMember(3)]
	public Single mp_;
}

[ProtoContract]
public struct _stRewardTarget
{
	[ProtoMember(1)]
	public Byte attackerslot;
	[ProtoMember(2)]
	public Int32 exp_;
}

[ProtoContract]
public struct _stSellCard
{
	[ProtoMember(1)]
	public UInt32 itemindex_;  // 아이템 index
}

[ProtoContract]
public struct _stSellItem
{
	[ProtoMember(1)]
	public UInt32 itemindex_;  // 아이템 index
	[ProtoMember(2)]
	public UInt16 itemcount;   // 아이템 count
}

[ProtoContract]
public struct _stSellItemReq
{
	[ProtoMember(1)]
	public UInt32 itemindex;
	[ProtoMember(2)]
	public Byte categorize;
	[ProtoMember(3)]
	public Byte count;
}

[ProtoContract]
public struct _stSkillInfo
{
	[ProtoMember(1)]
	public Byte skillslot1;
	[ProtoMember(2)]
	public Byte skillslot2;
	[ProtoMember(3)]
	public Byte skillslot3;
	[ProtoMember(4)]
	public Byte skillslot4;
}

[ProtoContract]
public struct _stSpesialReward
{
	[ProtoMember(1)]
	public UInt64 pk;
	[ProtoMember(2)]
	public UInt32 code;
	[ProtoMember(3)]
	public Byte state;
}

/// <summary>
/// Like _stGachaBox, this struct carries no protobuf attributes and so has no tag numbers.
/// </summary>
public struct _stTempItem
{
	public Int64 rewardpk_;
	public UInt16 itemcode_;
	public UInt16 itemcount_;
}

[ProtoContract]
public struct _stUpdateItemcard
{
	[ProtoMember(1)]
	public UInt32 charpk;
	[ProtoMember(2)]
	public UInt32 itemindex_;
	[ProtoMember(3)]
	public Byte itemcount_;
}

[ProtoContract]
public struct _stUseItemChar
{
	[ProtoMember(1)]
	public UInt32 charpk;
	[ProtoMember(2)]
	public UInt32 itemindex_;
	[ProtoMember(3)]
	public Byte itemcount_;
}

[ProtoContract]
public struct _successZoneDrop
{
	/// <summary>
	/// gamemoney_ and buymoney are signed 32-bit, and count is a Byte capped at 255.
	/// </summary>
	[ProtoMember(1)]
	public Int32 gamemoney_;
	[ProtoMember(2)]
	public Byte count;
	[ProtoMember(3)]
	public Byte droptype;
	[ProtoMember(4)]
	public UInt16 dropitemcode;
	[ProtoMember(5)]
	public Byte selectdrop;
	[ProtoMember(6)]
	public Byte dropslot;
	[ProtoMember(7)]
	public Int32 buymoney;
}

public enum eACHIEVEMENT_DETAIL_TYPE
{
    ACHIEVEMENT_DETAIL_NORMAL=1,
    ACHIEVEMENT_DETAIL_DAY,
    ACHIEVEMENT_DETAIL_DAY_ALL_SUCCESS,
}

public enum eACHIEVEMENT_REWARD_TYPE
{
    ACHIEVEMENT_REWARD_GOLD=1,
    ACHIEVEMENT_REWARD_HONOR,
    ACHIEVEMENT_REWARD_CASH,
    ACHIEVEMENT_REWARD_SATIATION,
}

public enum eACHIEVEMENT_STATUS_TYPE
{
    ACHIEVEMENT_NONE=0,
    ACHIEVEMENT_PROGRESS=1,
    ACHIEVEMENT_SUCCESS=2,
    ACHIEVEMENT_REWARD=3,
}

public enum eACHIEVEMENT_TYPE
{
    ACHIEVEMENT_GOLD=1,
    ACHIEVEMENT_DUNGEON_CLEAR=2,
    ACHIEVEMENT_MONSTER_KILL=3,
    ACHIEVEMENT_PVP_BATTLE_WIN=4,
    ACHIEVEMENT_PVP_BATTLE_LOSE=5,
    ACHIEVEMENT_MERCENARY_ENCHANT_SUCCESS=6,
    ACHIEVEMENT_MERCENARY_ENCHANT_FAIL=7,
    ACHIEVEMENT_MERCENARY_DECOMPOSITION=8,
    ACHIEVEMENT_MERCENARY_LIMIT_BREAK=9,
    ACHIEVEMENT_MERCENARY_COMBINATION=10,
    ACHIEVEMENT_ITEM_ENCHANT_SUCCESS=11,
    ACHIEVEMENT_ITEM_ENCHANT_FAIL=12,
    ACHIEVEMENT_ITEM_DECOMPOSITION=13,
    ACHIEVEMENT_ITEM_ETC_COMBINATION=14,
    ACHIEVEMENT_ITEM_OPTION_UPGRADE=15,
    ACHIEVEMENT_FRIENDSHIP_POINT_SEND=16,
    ACHIEVEMENT_WORLD_BOSS_PLAY=17,
    ACHIEVEMENT_WORLD_INFINITY_PLAY=18,
    /// <summary>
    /// Types 1 to 18 run without gaps; DAY_ALL_SUCCESS jumps to 50, leaving 19 to 49 without a
    /// member.
    /// </summary>
    ACHIEVEMENT_DAY_ALL_SUCCESS=50,
}

public enum eCONNECT_DB_SERVERTYPE
{
    /// <summary>
    /// Past NONE_TYPE, each value is a distinct power of two from 1 to 32, so a set of databases
    /// fits in one integer: ACCOUNT_TYPE|GAME_TYPE is 5, and (mask &amp; GAMELOG_TYPE) != 0 tests a
    /// single member.
    /// </summary>
    NONE_TYPE=0,
    ACCOUNT_TYPE=1,
    BASE_TYPE=2,
    GAME_TYPE=4,
    CONTENTS_TYPE=8,
    ACCOUNTLOG_TYPE=16,
    GAMELOG_TYPE=32,
}

public enum eCONNECT_REDIS_SERVERTYPE
{
    /// <summary>
    /// Each value is a multiple of 1&lt;&lt;28 (BOSS_TYPE is 1&lt;&lt;28 and BILLING_TYPE is
    /// 6&lt;&lt;28), so a member is a small index in the high bits and the low 28 bits are zero.
    /// Because STATUS_TYPE equals BOSS_TYPE|RANK_TYPE, these are exclusive values, not combinable
    /// flags.
    /// </summary>
    GMTOOL_TYPE=0,
    BOSS_TYPE=268435456,
    RANK_TYPE=536870912,
    STATUS_TYPE=805306368,
    RELAY_TYPE=1073741824,
    WORLD_TYPE=1342177280,
    BILLING_TYPE=1610612736,
}

public enum eCREATE_TYPE
{
    /// <summary>
    /// Each member is 5 below the EVENT_CREATE_CHAR member for the same platform name: 1 and 6, 2
    /// and 7, 3 and 8.
    /// </summary>
    CHAR_CREATE_GOGGLE=1,
    CHAR_CREATE_NAVER,
    CHAR_CREATE_TSTORE,
}

public enum eDB_TASK_TYPE
{
    /// <summary>
    /// NONE_TYPE also appears in eCONNECT_DB_SERVERTYPE and eGAME_DELAY_TASKTYPE, and it is 0 in
    /// all three, so each use must be qualified with its enum name.
    /// </summary>
    NONE_TYPE=0,
    MSSQL_TYPE=1,
    REDIS_TYPE=2,
}

public enum eDB_TYPE
{
    /// <summary>
    /// Values run from 1 to 8 with no 0 member, so a default-initialized field matches no database.
    /// </summary>
    DB_GAME=1,
    DB_CONTENTS=2,
    DB_BRIVATRA_LOG=3,
    DB_BRIVATRA_GAME=4,
    DB_BRIVATRA_GLOBAL=5,
    DB_TOW=6,
    DB_EXCHANGE=7,
    DB_SERVICELOG=8,
}

public enum eEVENTREWARD_STATUS_TYPE
{
    EVENTREWARD_NONE=0,
    EVENTREWARD_SUCCESS=1,
    EVENTREWARD_COMPENSATE=2,
}

public enum eEVENTUPDATE_TYPE
{
    EVENT_UPDATETYPE_EXP=0,
    EVENT_UPDATETYPE_DROPRATIO=1,
    EVENT_UPDATETYPE_GOLD=2,
}

public enum eEVENT_TYPE
{
    /// <summary>
    /// Values 2, 3 and 13 to 19 have no member; 20 to 25 are consecutive.
    /// </summary>
    EVENT_NONE=0,
    EVENT_ACCESS=1,
    EVENT_CARD_GACHA_DOUBLE=4,
    EVENT_ITEM_GACHA_DOUBLE=5,
    EVENT_CREATE_CHAR_GOOGLE=6,
    EVENT_CREATE_CHAR_NAVER=7,
    EVENT_CREATE_CHAR_TSTORE=8,
    EVENT_MONEY_INCREASE=9,
    EVENT_EXP_INCREASE=10,
    EVENT_ITEMDROP_INCREASE=11,
    EVENT_CONNECTION_EVENT=12,
    EVENT_CASH_DOUBLE=20,
    EVENT_GOLD_KEY=21,
    EVENT_FIRST_PAY=22,
    EVENT_ATTENDANCE=23,
    EVENT_ACC_CASH=24,
    EVENT_USE_CASH=25,
}

public enum eGAME_DELAY_TASKTYPE
{
    NONE_TYPE=0,
    DUNGEON_RELEASE_TYPE,
}

public enum eGAME_TASKTYPE
{
    /// <summary>
    /// SEND_TYPE is 0, so a default-initialized value of this type reads as SEND_TYPE; the rest
    /// follow from 1 up to DELAY_TYPE at 5.
    /// </summary>
    SEND_TYPE=0,
    SEND_INFO_TYPE,
    SEND_MOVE_TYPE,
    EXECUTE_TYPE,
    UPDATE_TYPE,
    DELAY_TYPE,
}

public enum eMAILBOX_INCLUDE_TYPE
{
    /// <summary>
    /// Runs from MONEY at 1 to PAY_CASH at 16, with POTION_A to POTION_D at 11 to 14.
    /// </summary>
    MAILBOX_INCLUDE_MONEY=1,
    MAILBOX_INCLUDE_HONORPOINT,
    MAILBOX_INCLUDE_ITEM,
    MAILBOX_INCLUDE_MERCENARY,
    MAILBOX_INCLUDE_SATIATION,
    MAILBOX_INCLUDE_CASH,
    MAILBOX_INCLUDE_GACHA_ITEM,
    MAILBOX_INCLUDE_GACHA_MERCENARY,
    MAILBOX_INCLUDE_BATTLE_SATIATION,
    MAILBOX_INCLUDE_GACHA_HONOR,
    MAILBOX_INCLUDE_POTION_A,
    MAILBOX_INCLUDE_POTION_B,
    MAILBOX_INCLUDE_POTION_C,
    MAILBOX_INCLUDE_POTION_D,
    MAILBOX_INCLUDE_PAY_MONEY,
    MAILBOX_INCLUDE_PAY_CASH,
}

public enum eMAILBOX_SEND_TYPE
{
    SEND_EVENT_TYPE=1,
    SEND_USER_TYPE,
    SEND_USER_TRADE_TYPE,
    SEND_RETURN_TYPE,
    SEND_TRADE_SUCCESS_TYPE,
    SEND_MERCENARY_RENT_TYPE,
}
