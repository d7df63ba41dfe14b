/// <summary>
/// The server uses the same numbers, so existing values must not change. Item kinds run from 1 to
/// 22, and eObject_Item_Max (23) is the bound just past them.
/// </summary>
public enum OBJECT_TYPE : int
{
	eObject_None = 0,

	eObject_Item_Helmet = 1 /* 투구 */,
	eObject_Item_Clothes = 2 /* 갑옷 */,
	eObject_Item_Pants = 3 /* 바지 */,
	eObject_Item_Glove = 4 /* 장갑 */,
	eObject_Item_Boots = 5 /* 신발 */,
	eObject_Item_Shield = 6 /* 방패 */,
	eObject_Item_Weapon = 7 /* 무기 */,
	eObject_Item_Earring = 8 /* 귀걸이 */,
	eObject_Item_Necklace = 9 /* 목걸이 */,
	eObject_Item_Ring = 10 /* 반지 */,
	eObject_Item_Potion = 11 /* 물약 */,
	eObject_Item_Quest = 12 /* 퀘스트용 아이템 */,
	eObject_Item_Spider_s_Web_Bomb = 13 /* 보스방에서 사용 */,
	eObject_Item_Scroll_HiredSoldier = 14 /* 용병 고용 아이템 */,
	eObject_Item_Potion_HP = 15 /* HP물약 */,
	eObject_Item_Potion_MP = 16 /* MP물약 */,
	eObject_Item_Potion_Revival = 17 /* 부활물약 */,
	eObject_Item_Debuff_1_Clear = 18 /* 정령 정화 주문서 */,
	eObject_Item_Debuff_2_Clear = 19 /* 도사 정화 주문서 */,
	eObject_Item_Debuff_3_Clear = 20 /* 수녀 정화 주문서 */,
	eObject_Item_Portal = 21 /* 포탈주문서 */,
	eObject_Item_Etc = 22 /* 기타 */,
	/// <summary>
	/// Adding an item kind below Max means moving Max, which would collide with eObject_Account at
	/// 24.
	/// </summary>
	eObject_Item_Max = 23 /* MAX Item_Max----> 여기까지 Item_Info_Table참고*/,

	eObject_Account = 24  /* 계정 */,
	eObject_Char  = 25  /* 유저 캐릭터 */,

	eObject_Npc_Monster = 26  /* 몬스터 */,	
	eObject_Npc_Henchmen = 27  /* 용병 */,
	eObject_Npc_TownNpc = 28  /* 마을내 Npc */,	
	eObject_Npc_Portal = 29	/* 포탈 Npc */,
	
	eObject_Resource_Mineral = 30  /* 자원채취 지역 (광물) */,
	eObject_Resource_Herb = 31  /* 자원채취 지역 (약초) */,

	eObject_Battle = 32  /* 배틀 */,
	eObject_Trade = 33  /* 거래 */,
	eObject_Party = 34  /* 파티 */,
	eObject_Auction = 35  /* 경매 */,
	eObject_Zone_Manager = 36  /* Zone 매니저 */,
	eObject_TreasureChest = 37	/* 보물상자 */,
	eObject_Dungeon_Trigger = 38	/* 던전 룸 트리거 (던전 보스 시작) */,

	eObject_Npc_Summoner = 39, 

	eObject_inzoneitem = 40 /* 인존아이템 */,

	eObject_Misril = 73, //오브젝트 생성테이블

	eObject_EnchantSton = 74 /* 인첸트스톤 */,

	eObject_EnchantSton_PlusOne = 100 /* 인첸트스톤 +1*/,
	eObject_EnchantSton_PlusTwo = 101 /* 인첸트스톤 +2*/,

	eObject_Card_Combination = 102 /*조합카드*/,
	eObject_EnchantCard_PlusOne = 103 /* 인첸트카드 +1*/,
	eObject_EnchantCard_PlusTwo = 104 /* 인첸트카드 +2*/,

	eObject_BossRoom = 1000 /* 보스방 */,
}

/// <summary>
/// Members after StartPosition_ are numbered implicitly from its 4, so MonsterInfo_ is 5 and
/// NONOBJECT is 12. Inserting or reordering members shifts these values.
/// </summary>
public enum OBJECTTYPE : int
{
	RoomObject_ = 0,
	FieldObject_ = 1,
	TownObject_ = 2,
	DungoenObject_ = 3,

	StartPosition_	= 4,
	MonsterInfo_, 
	Portal_, 
	BossMonsterInfo_,
	QuestNpcInfo_, 
	EventObjectInfo_,
	ShopNpcInfo_,
	TreasureChestInfo_,

	NONOBJECT,
}

public enum OBJECTSLOT_TYPE
{
	OBJECTSLOT_CHAR				= 0x0000,
	OBJECTSLOT_MERCENARYSLOT1	= 0x0001,	
	OBJECTSLOT_MERCENARYSLOT2	= 0x0002,
	OBJECTSLOT_MERCENARYSLOT3	= 0x0003,
	/// <summary>
	/// ALL is 4, one past the last slot number.
	/// </summary>
	OBJECTSLOT_ALL				= 0x0004,
}

/// <summary>
/// Values are numbered implicitly from 1, ending with NEWSHOP_TUTORIAL_GACHA at 26. No member is 0,
/// so an unset field holds no named category.
/// </summary>
public enum NEWSHOP_CATEGORIZE : int
{
	NEWSHOP_ITEM_BUY = 1,
	NEWSHOP_MONEY_BUY,
	NEWSHOP_ITEMINVEN_UPGRADE,
	NEWSHOP_CARD_BOOSTER,
	NEWSHOP_ITEM_BOOSTER,
	NEWSHOP_CARDINVEN_UPGRADE,
	NEWSHOP_CASH_BUY,
	NEWSHOP_SATIATION,
	NEWSHOP_DUNGEON_TICKET,
	NEWSHOP_MERCENARY_BUY,
	NEWSHOP_HP_BUY,
	NEWSHOP_WHOLE_HP_BUY,
	NEWSHOP_ENERGY_BUY,
	NEWSHOP_REVIVE_BUY,
	NEWSHOP_USE_SOULSTONE_CARD_BOOSTER,
	NEWSHOP_HONORPOINT_BOOSTER,
	NEWSHOP_LUCKY_BOOSTER,
	NEWSHOP_EVENTTYPE_1,
	NEWSHOP_EVENTTYPE_2,
	NEWSHOP_EVENTTYPE_3,
	NEWSHOP_EVENTTYPE_4,
	NEWSHOP_EVENTTYPE_5,
	NEWSHOP_GOLDKEY_BOOSTER,
	NEWSHOP_BONUS_CARD_BUY,
	NEWSHOP_TWINKLE_BOOSTER,
	NEWSHOP_TUTORIAL_GACHA
}
public enum KEY_TYPE : int
{
	KEY_TYPE_SATIATION = 1,
	KEY_TYPE_BATTLEPOWER,		//소환사 전투력
	KEY_TYPE_LEVELUP,			//소환사 레벨
}
public enum KEY_FLAG_TYPE : int
{
	KEY_INCREASE = 1,
	KEY_DECREASE,
}
/// <summary>
/// Implicit values run from 1 to 13, so new origins belong at the end.
/// </summary>
public enum KEY_ORIGIN_TYPE : int
{
	KEY_ORIGIN_NORMAL_DUNGEON_IN = 1,
	KEY_ORIGIN_WORLD_BOSS_IN,
	KEY_ORIGIN_INFINITY_IN,
	KEY_ORIGIN_RANK_BATTLE_IN,
	KEY_ORIGIN_RANK_REVENGE_BATTLE_IN,
	KEY_ORIGIN_CHEAT,
	KEY_ORIGIN_REQUEST_REWARD,
	KEY_ORIGIN_BATTLE_BUY,
	KEY_ORIGIN_SATIAION_BUY,
	KEY_ORIGIN_LUCKY_BOX,
	KEY_ORIGIN_MAILBOX_RECEIPT,
	KEY_ORIGIN_ACHIEVEMENT_REWARD,		//업적 보상
	KEY_ORIGIN_DAY_INIT_SUPPLY,			//매일 자동 지급
}

/// <summary>
/// Values are numbered implicitly from 0, so an unset field reads as QUERY_ITEM_PICKUP. Every
/// member holds a position, and removing any one shifts all later values, e.g. QUERY_ITEM_MAILBOX
/// away from 17.
/// </summary>
public enum ITEM_QUERY_TYPE
{
	QUERY_ITEM_PICKUP,					//루팅
	QUERY_ITEM_CHOISE_REWARD,			//선택보상
	QUERY_ITEM_QUEST_REWARD,			//퀘스트 보상

	QUERY_ITEM_BUY,						//구매
	QUERY_ITEM_SELL,					//판매
	QUERY_ITEM_DESTROY,					//파괴
	QUERY_ITEM_USE,						//아이템사용
	QUERY_ITEM_DELETE_QUEST_ITEM,		//퀘스트 아이템 삭제

	QUERY_ITEM_DECOMPOSITION_ITEM,		//아이템 분해	- 현재 사용안함.
	QUERY_ITEM_DECOMPOSITION_CARD,		//카드 분해		- 현재 사용안함.

	QUERY_ITEM_ENCHANT,					//인챈트 아이템 사용	QUERY_ITEM_USE로도 outlog는 남음

	QUERY_ITEM_GACHA,					//가챠
	QUERY_ITEM_HONORPOINT,				//가챠

	QUERY_ITEM_CUBBYHOLE,				//큐보홀

	QUERY_ITEM_REQUEST_REWARD,			//유저 문의 이벤트 보상

	QUERY_ITEM_CT,						//컨텐츠튜또리얼 아이템으로 사용 - TB_ITEM_USAGE_INFO_TABLE의 EXPLANATION == ItemQueryType_QUERY_ITEM_CT 인것들

	QUERY_ITEM_LUCKY,					//럭키박스 or 황금열쇠 아이템으로 사용 - TB_ITEM_USAGE_INFO_TABLE의 EXPLANATION == ItemQueryType_QUERY_ITEM_LUCKY 인것들

	QUERY_ITEM_MAILBOX,					//메일함으로 아이템 지급	.. 메일에 붙어있었던 아이템인지 여부는 메일 exp로 확인 가능

	QUERY_ITEM_COMBINATION_ITEM,		//아이템 분해	SP에서 KIND 구분
	QUERY_ITEM_COMBINATION_CARD,		//카드 분해		SP에서 KIND 구분
	QUERY_ITEM_SOULSTONE_INJECT_MECENARY,	//영혼석 소환		- 현재 사용안함.
	QUERY_ITEM_EXPIRE_DURATION,				//기간 만료 아이템		- 현재 사용안함.
}
public enum OBJECT_REWARD_SOURCE_TYPE		/* OBJECT_REWARD_TABLE 의 SOURCE_TYPE */
{
	OBJECT_REWARD_SOURCE_RANK_BATTLE_WIN= 1,
	OBJECT_REWARD_SOURCE_RANK_BATTLE_LOSE = 2,
}
public enum OBJECT_REWARD_TYPE				/* OBJECT_REWARD_TABLE 의 REWARD_TYPE */
{
	OBJECT_REWARD_GOLD = 1,
	OBJECT_REWARD_HONOR = 2,
}

public enum LUCKY_GACHA_BOX_TYPE : int
{
	BOX_NONE		= 0,
	BOX_LUCKY		= 1,
	BOX_GOLD		= 2,
	BOX_TWINKLE		= 3,
}

public enum LUCKY_GACHA_TYPE : int
{
	GACHA_NONE			= 0,
	GACHA_HONOR			= 1,
	GACHA_MONEY			= 2,
	GACHA_SATIATION		= 3,
	GACHA_BATTLEPOWER	= 4,
	GACHA_CASH			= 5,
	GACHA_ITEM			= 6,
	GACHA_MECENARY		= 7,
	/// <summary>
	/// The values 8 and 9 are not assigned.
	/// </summary>
	GACHA_TIMEOVER		= 10,
}

/// <summary>
/// Implicit values run from 0 to 2.
/// </summary>
public enum MESSAGE_TYPE
{
	POP_UP,		//팝업 형태
	ACROSS,		//상단에 뜨는 형태
	WHISPER,
}

public enum MSG_USER_STATUS : int
{
	eMsgUserNone = 0,
	eMailBoxReceipt = 1,		//메일박스를 통한 컨텐츠 이벤트. 현재는 온리 단차 한번만.. 메일박스를 통해 컨텐츠 이벤트보상을 받을 수 있다.
	eUserRequestReceipt,		//유저 문의이벤트를 통한 컨텐츠 이벤트. 현재는 최초 한번만 문의메일로 인해 다이아 소량 지급은 user에서 메일박스 쪽으로 받았었음.
}
