using UnityEngine;


//------------------------------------------------------------------------
/// <summary>
/// QUEST_CONDITION_OPTION
/// </summary>
public enum QUEST_CONDITION_OPTION
{
	eQuest_Condition_None		= 0,

	eQuest_Condition_SpeakTo	= 1,
	eQuest_Condition_Collect	= 2,
	eQuest_Condition_Kill		= 3,
    eQuest_Condition_Rescue     = 4,
	eQuest_Condition_kidnap     = 5,			// 유괴
    eQuest_Condition_Tutorial   = 6,
    eQuest_Condition_Dungeon_Clear = 7,      // 던전 클리어
    eQuest_Subsidiary_CardCombination = 8    // 카드합성부
    ,eQuest_Subsidiary_CardEnchant = 9          // 카드강화
    ,eQuest_Subsidiary_CardDecomposition = 10  // 카드분해
	,eQuest_Subsidiary_ItemEnchant = 11          // 장비강화
    , eQuest_Subsidiary_ItemDecomposition = 12

    ,eQuest_Subsidiary_PartyPlayDGClear = 13  // 파틴플레이중 던전클리어
    ,eQuest_Subsidiary_CashShopBuy = 14      // 유료 상점에서 일정 금액 이상 구매하기  
    ,eQuest_Subsidiary_HonorpointBuy = 15     // 명예포인트 상점에서 일정 금액 이상 구매하기  
    , eQuest_Subsidiary_DayConnect = 16       // 일정 날 접속               
 	, eQuest_Subsidiary_HonorpointCardGacha = 17      // 명예포인트 카드 뽑기

};

/// <summary>
/// QUEST_OPTION
/// </summary>
public enum QUEST_OPTION
{
	eQuest_Option_None			= 0,
	
	/// <summary>
	/// Members are single bits meant to be OR-ed together. For example, Sharable | AutoReward is 1
	/// + 8 = 9. Bits 4 to 11 are unassigned. There is no Flags attribute, so ToString of a
	/// combination like 9 prints the number.
	/// </summary>
	eQuest_Option_Sharable			= (1 << 0),
	eQuest_Option_SharableOnlyParty		= (1 << 1),
	
	eQuest_Option_HiddenReward		= (1 << 2),
	eQuest_Option_AutoReward		= (1 << 3),

	eQuest_Option_Repeatable		= (1 << 12),    // 반복가능 퀘스트
	eQuest_Option_Timed				= (1 << 13),    // 시간체크 퀘스트
	eQuest_Option_Protected			= (1 << 14),	// 삭제 불가 퀘스트

    /// <summary>
    /// 1 &lt;&lt; 15 is 32768, the highest bit in use.
    /// </summary>
    eQuest_Option_Day               = (1 << 15)
};

//------------------------------------------------------------------------
/// <summary>
/// QUEST_REWARD
/// </summary>
public enum QUEST_REWARD
{
	eQuest_Reward_None			= 0,

	eQuest_Reward_Exp			= 1,
	eQuest_Reward_Money			= 2,
	eQuest_Reward_Item			= 3,
	eQuest_Reward_Zone_Move		= 4,
	eQuest_Reward_Hired_Solider	= 5,
	eQuest_Reward_Card			= 6,
	eQuert_Reward_Honorpoint    = 7,
	eQuest_Reward_Cash			= 8,
    eQuest_Hell_Ticket          = 9
};

/// <summary>
/// QUEST_REWARD_SELECTION
/// </summary>
public enum QUEST_REWARD_SELECTION
{
	/// <summary>
	/// None is -1, so a zero-initialised field reads as Select_All, not None.
	/// </summary>
	eQuest_Reward_Select_None = -1,

	eQuest_Reward_Select_All = 0,

	eQuest_Reward_Select_Choice_One = 1,
	eQuest_Reward_Select_Choice_Two = 2,
	eQuest_Reward_Select_Choice_Three = 3
};

//------------------------------------------------------------------------
/// <summary>
/// QUEST_STATUS
/// </summary>
public enum QUEST_STATUS
{
	eQuest_Status_None		= 0,
	
	eQuest_Status_Unavailable	= 1,
	eQuest_Status_Available		= 2,
	eQuest_Status_InComplete	= 3,
	eQuest_Status_Complete		= 4,
	eQuest_Status_Reward		= 5
};

/// <summary>
/// QUEST_TYPE
/// </summary>
public enum QUEST_TYPE
{
	/// <summary>
	/// No member is 0, so default(QUEST_TYPE) names no member.
	/// </summary>
	eQuest_Main = 1,
	eQuest_Sub = 2,
    eQuest_repeat = 3
};
public enum QUEST_SUBSIDIARY
{
    // 반복퀘스트(1), 데일리퀘(2)
    eQuest_Subsidiary_repeat =1,
    /// <summary>
    /// This takes 2 implicitly from the member above, and inserting a member before it shifts the
    /// value.
    /// </summary>
    eQuest_Subsidiary_day
};

//---------------------------------------------------------------------------
// 랭킹전 타입
public enum RANK_BATTLE_TYPE
{
    /// <summary>
    /// No member is 0, so an uninitialised value matches neither mode.
    /// </summary>
    RANK_BATTLE = 1,                            // 통합
    REVENGE_RANK_BATTLE = 2,          // revenge battle mode
}
