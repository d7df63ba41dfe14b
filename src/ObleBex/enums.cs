/*
 * Shared enumerations, interfaces, a delegate and one generic struct for the game: party,
 * dungeon-ready, server and connection states, combat work and action states, equipment and object
 * kinds, exchange search categories, achievements, scenes, quests and cash purchase types. Most
 * members take implicit values counting up from zero, so inserting or reordering a member
 * renumbers every member after it.
 */
using UnityEngine;
using System;

namespace ObleBex
{
/// <summary>
/// Types declared here without an access modifier are internal and cannot be used outside this
/// assembly.
/// </summary>
enum PARTY_LOOTING
{
    eParty_Looting_Dice,
    eParty_Looting_Rand,
    eParty_Looting_ToDie,
};

enum PARTY_STATE
{
    eParty_State_None,		//  파티 이벤트를 하지 않았는 상태.
    eParty_State_Accept,	//	파티 이벤트 들어가 있는 상태.	
    eParty_Not_Ready,		//  체력, 마력이 만땅중.	
};

public enum READY_DUNGEONSTATE
{
	eReady_State_None,		// 던전 이벤트를 하지 않았는 상태.
	eReady_State_Cancer,	// 던전 이벤트 취소.
	eReady_State_Ok,		// 던전 이벤트 들어가 있는 상태.		
};

enum SERVER_TYPE
{
    Serve1,
    Serve2,
    Serve3,
    Serve4,
    Serve5,
    Serve6,
	ClientNet,
};

#region 게임서버 연결
/// <summary>
/// The explicit 2 on eServer_Messenger equals the value it would get anyway, since the two members
/// before it are 0 and 1.
/// </summary>
enum CONNECT_TYPE
{
    eServer_BalanceServer,
    eServer_GameServer,
    eServer_Messenger = 2,
};
#endregion

#region 전투 유닛 관련
public enum WorkState
{
    None,
    Cast,
    Cast_Range,
    Cast_Special,
    Hit,
    Hit_Range,
    Hit_Special,
    End,
    /// <summary>
    /// Off is an alias with value 0, so a WorkState of 0 equals both None and Off, and ToString may
    /// report either name.
    /// </summary>
    Off = None
}

enum ACTION_TYPE
{
    eAction_Stand,
    eAction_Run,
    eAction_Alert,
    eAction_Battle,
    eAction_Die,
    eAction_Disappear,
    eAction_GlobalState,
    eAction_Walk,
    eAction_Move,
    eAction_Idle,
};


#endregion

public enum EQUIP_KIND
{
    NONE,
    WEAPON,
    HELMET,
    ARMOR,
    BOOTS,
    ACCESSORY,
    LAYERED,
}

interface IActionConponent
{
    bool UpdateAction();

    void Release();
}

public enum NickType
{
	MYCHR,
	ANOTHER,
	NPC,
	MONSTER,
	PARTY,
	NIK_BOSS,
};


/// <summary>
/// Values are sparse (0, 4, 12); an integer such as 1 still casts to eACTION_STATE but matches no
/// named member.
/// </summary>
public enum eACTION_STATE
{
    WAIT = 0,
    DIED = 4,
    REVIVAL = 12,
}

#region [PRODUCT-FATE-112] 인벤토리 자동정리 업데이트 함수 타입
public delegate void FucUpdateInventory( eInventoryUpdateState evt_ );
#endregion [PRODUCT-FATE-112] 인벤토리 자동정리 업데이트 함수 타입

public enum OBJECT_TYPE
{
    /// <summary>
    /// Numbering starts at eObject_None = 0, so the item kinds run from Helmet = 1 upward.
    /// </summary>
    eObject_None = 0,

    //Item
    eObject_Item_Helmet,						// (돌격)헬멧
    eObject_Item_Clothes,							// (돌격)가슴
    eObject_Item_Pants,							// (돌격)바지
    eObject_Item_Glove,							// (돌격)손
    eObject_Item_Boots,							// (돌격)부츠
    eObject_Item_Shield,							// 방패
    eObject_Item_Weapon,							// 한손무기
    eObject_Item_Earring,							// 귀걸이
    eObject_Item_Necklace,							// 목걸이
    eObject_Item_Ring,							// 반지
    eObject_Item_Potion,							// 포션
    eObject_Item_Quest,							// 퀘스트 아이템
    eObject_Item_Spider_s_Web_Bomb,				// 거미줄 폭탄
    eObject_Item_Scroll_HiredSoldier,			// 고용소환 주문서
    eObject_Item_Potion_HP,						//HP스크롤
    eObject_Item_Potion_MP,						//MP스크롤
    eObject_Item_Potion_Revival,					//분노스크롤
    eObject_Account,								// 어카운트
    eObject_Char,									// 캐릭터
    eObject_HiredSoldier,							// 고용병
    eObject_Npc_Monster,							// 몬스터 Npc
    eObject_Npc_Henchmen,							// 돌격병 Npc
    eObject_Npc_TownNpc,
    eObject_Npc_Portal,
    eObject_Resource_Mineral,						// 광물
    eObject_Resource_Herb,						// 약초
    eObject_Battle,								// 전투
    eObject_Trade,								// 거래
    eObject_Party,								// 파티
    eObject_Auction,								// 경매
    eObject_Zone_Manager,							// 전투 존 관리자
    eObject_TreasureChest,						// 보물상자
    /// <summary>
    /// eObject_Item_Max sits after every entry, non-item kinds included, and evaluates to 33;
    /// adding any member above it raises that value.
    /// </summary>
    eObject_Item_Max,
};

public enum EventDayType {
    WEEKDAY,
    WEEKEND
}

#region [PRODUCT-FATE-EXCHANGE] 거래소 대분류 ENUM
/// <summary>
/// The first four members use the same class order as the class groups in EXCHANGE_SEARCH_TYPE,
/// KNIGHT = 0 through THIEF = 3.
/// </summary>
public enum EXCHANGE_SEARCH_OUTER_TYPE
{
	EX_TYPE_KNIGHT,
	EX_TYPE_MAGE,
	EX_TYPE_ARCHER,
	EX_TYPE_THIEF,
	EX_TYPE_ACCESSORY,
	EX_TYPE_POTION,
	EX_TYPE_DESIGN,
	EX_TYPE_ENCHANT,
	EX_TYPE_SKILL,
	EX_TYPE_SUMMON,
};
#endregion [PRODUCT-FATE-EXCHANGE] 거래소 대분류 ENUM

#region [PRODUCT-FATE-EXCHANGE] 거래소 검색 ENUM
public enum EXCHANGE_SEARCH_TYPE
{
	/// <summary>
	/// Each class group has five slots in the same order as EQUIP_KIND WEAPON through LAYERED, and
	/// a group starts at its class index times five. For example, MAGE = 1 gives MAGE_WEAPON = 5,
	/// and THIEF = 3 gives THIEF_LAYERED = 15 + 4 = 19.
	/// </summary>
	EX_TYPE_KNIGHT_WEAPON,
	EX_TYPE_KNIGHT_HELMET,
	EX_TYPE_KNIGHT_ARMOR,
	EX_TYPE_KNIGHT_BOOTS,
	EX_TYPE_KNIGHT_LAYERED,

	EX_TYPE_MAGE_WEAPON,
	EX_TYPE_MAGE_HELMET,
	EX_TYPE_MAGE_ARMOR,
	EX_TYPE_MAGE_BOOTS,
	EX_TYPE_MAGE_LAYERED,

	EX_TYPE_ARCHER_WEAPON,
	EX_TYPE_ARCHER_HELMET,
	EX_TYPE_ARCHER_ARMOR,
	EX_TYPE_ARCHER_BOOTS,
	EX_TYPE_ARCHER_LAYERED,

	EX_TYPE_THIEF_WEAPON,
	EX_TYPE_THIEF_HELMET,
	EX_TYPE_THIEF_ARMOR,
	EX_TYPE_THIEF_BOOTS,
	EX_TYPE_THIEF_LAYERED,

	EX_TYPE_ACCESSORY,

	EX_TYPE_PET,

	EX_TYPE_HP_POTION,
	EX_TYPE_MP_POTION,
	EX_TYPE_RECOVERY_POTION,
	EX_TYPE_RETURN_SCROLL,

	EX_TYPE_DESIGN_ITEM_C_RANK,
	EX_TYPE_DESIGN_ITEM_B_RANK,
	EX_TYPE_DESIGN_ITEM_A_RANK,

	EX_TYPE_ENCHANT_PLUS_ONE_STONE,
	EX_TYPE_ENCHANT_PLUS_ONE_CARD,

	EX_TYPE_SKILL_CARD_D_RANK,
	EX_TYPE_SKILL_CARD_C_RANK,
	EX_TYPE_SKILL_CARD_B_RANK,
	EX_TYPE_SKILL_CARD_A_RANK,
	EX_TYPE_SKILL_CARD_S_RANK,
	EX_TYPE_SKILL_CARD_SS_RANK,
	EX_TYPE_SKILL_CARD_SSS_RANK,

	EX_TYPE_SUMMON_CARD_D_RANK,
	EX_TYPE_SUMMON_CARD_C_RANK,
	EX_TYPE_SUMMON_CARD_B_RANK,
	EX_TYPE_SUMMON_CARD_A_RANK,
	EX_TYPE_SUMMON_CARD_S_RANK,
	EX_TYPE_SUMMON_CARD_SS_RANK,
	EX_TYPE_SUMMON_CARD_SSS_RANK,

	/// <summary>
	/// None is last with value 45, not 0, so a default or zero-initialised EXCHANGE_SEARCH_TYPE is
	/// EX_TYPE_KNIGHT_WEAPON rather than None.
	/// </summary>
	None,
};
#endregion [PRODUCT-FATE-EXCHANGE] 거래소 검색 ENUM

#region 업적 
public enum eACHIEVEMENT_STATUS_TYPE
{
    ACHIEVEMENT_NONE = 0,
    ACHIEVEMENT_PROGRESS,
    ACHIEVEMENT_SUCCESS,
    ACHIEVEMENT_REWARD
}
#endregion

#region [Battle system] 데미지 관련
interface IBattleAction
{
    bool Update();
}
public interface IBattleUIEffect
{
    bool Create(Vector3 postion_, string value_, eDamageState effctState);
    bool Update();
    bool IsPlaying();
    void Destroy();
    void Clear();
}
interface IBattleBuff
{
    void Release();
    bool Update();
}
/// <summary>
/// Because this is a struct, assigning or passing it copies all seven fields; each field holds
/// default(t) until set.
/// </summary>
public struct CZoneBattleAbilityData<t>
{
    public t                Base;
    public t                Plus;
    public t                Percent;
    public t                Accrue;
    public t                ItemBase;
    public t                ItemPlus;
    public t                ItemPercent;
}
#endregion [Battle System] 데미지 관련

#region SceneLoader 관련
public enum CharacterLoadType
{
    None,
    Town,
    List,
    Dungeon,
}

public enum SceneList
{
    /// <summary>
    /// None = -1 puts Login at 0 and Server at 1, so the default value 0 means Login.
    /// </summary>
    None = -1,
    Login,
    Server,
    List,
    Make,
    Game,
    Battle,
    TRIGGER,
    Error,
    DungeonExit,
    RunAway,
    LogOut,
    ItemSmelt,
    ItemResolve,
    CardSmelt,
    CardResolve,
    CardCombine,
    GameExit,
    CardDestroy,
    Cash,
    NeedCash,
    NeedCarat
}
#endregion

#region load_jq
public enum QuestTypeInfo
{
    /// <summary>
    /// Main starts at 1, so 0, the default for this enum, has no named member.
    /// </summary>
    Main=1,
    Sub,
    Repeat,
}

public enum MINI_MAP_ICON
{
    None,
    Shop,
    Quest,
}
#endregion

#region Cash encyclopedia
public enum MemPay
{
    None = 0,
    FirstBuy = 1,
    Package,
    BonusItem,
    FiveHundred,
    OneTHOUSAND
}
#endregion

#region Cash CashEventType
public enum CashEventType
{
	/// <summary>
	/// TYPE1 to TYPE5 are single bits (1, 2, 4, 8, 16) and combine with bitwise OR, e.g. TYPE1 |
	/// TYPE3 = 5. All is Int32.MaxValue, every bit except the sign bit, so it contains each TYPE
	/// bit.
	/// </summary>
	NONE			= 0,
    TYPE1           = 1,
    TYPE2           = 2,
    TYPE3           = 4,
    TYPE4           = 8,
    TYPE5           = 16,
    All             = Int32.MaxValue
}
#endregion
}

namespace RenteDex
{
#region GoogleTest
public static class googletest
{
    /// <summary>
    /// Being const, these strings are copied into calling code at compile time, so changing one
    /// needs the callers rebuilt.
    /// </summary>
    public const string achievement_dungeon_normal_clear = "YOUR_ACHIEVEMENT_ID_DUNGEON_NORMAL_CLEAR";
    public const string achievement_dungeon_hard_clear = "YOUR_ACHIEVEMENT_ID_DUNGEON_HARD_CLEAR";
    public const string achievement_tutorial_complete = "YOUR_ACHIEVEMENT_ID_TUTORIAL_COMPLETE";
    public const string achievement_dungeon_easy_clear = "YOUR_ACHIEVEMENT_ID_DUNGEON_EASY_CLEAR";
    public const string achievement_first_title_acquire = "YOUR_ACHIEVEMENT_ID_FIRST_TITLE_ACQUIRE";
}
#endregion
}

namespace ObleBex
{
#region 멀티서버
    enum DUNGEON_STAGE
    {
        eNone_Stage,
        eDungeon_Easy,
        eDungeon_Normal,
        eDungeon_Hard,
    }

    enum BattleKind
    {
        NORMAL,
        WORLD_BOSS,
        RANK,
    }

#endregion

#region 던전은 3체만갖고 스토리보스는 4체를 갖고 있어서 생겼습니다.
    /// <summary>
    /// Unlike DUNGEON_STAGE, this adds eDungoen_Hell = 4, and eDungoen_NUM = 5 counts every member
    /// before it, eNone_Stage included.
    /// </summary>
    public enum DUNGOEN_STAGE
    {
        eNone_Stage,
        eDungoen_Easy,
        eDungoen_Normal,
        eDungoen_HARD,
        eDungoen_Hell,
        eDungoen_NUM
    }
#endregion
}
