/// <summary>
/// Holds the numeric codes shared across the server: connection and launch states, server roles,
/// shop and payment kinds, tutorial steps, and the cause and direction tags for changes to
/// currencies and objects. The enums hold no logic. What matters is each member's integer: a member
/// without an explicit value takes the previous value plus one, and anything that stores or sends
/// these as numbers relies on that value staying fixed.
/// </summary>
public enum SERVER_STATUS
{
    eStatus_Close=0,
    eStatus_Open=1,
    eStatus_Shutdown=2,
    eStatus_MaxSessionCnt=3,
    eStatus_Busy=4,
    /// <summary>
    /// Equals the number of states before it, 0 to 4.
    /// </summary>
    eStatus_Max=5,
}

public enum SERVER_TYPE
{
    NONE=0,
    BILLING_SERVER=1,
    BALANCE_SERVER=2,
    GAME_SERVER=3,
}

public enum SHOP_EVENT_TYPE
{
    /// <summary>
    /// Past NONE, each value is a distinct power of two, so several event types can share one
    /// integer through bitwise OR; TYPE_1|TYPE_3 gives 5. With no Flags attribute, ToString on such
    /// a combination prints the number instead of names.
    /// </summary>
    SHOP_EVENT_TYPE_NONE=0,
    SHOP_EVENT_TYPE_1=1,
    SHOP_EVENT_TYPE_2=2,
    SHOP_EVENT_TYPE_3=4,
    SHOP_EVENT_TYPE_4=8,
    SHOP_EVENT_TYPE_5=16,
}

public enum SHOP_OPTION
{
    eShop_Option_None=0,
    eShop_Option_Pay_Money=1,
    eShop_Option_Pay_Cash=2,
    eShop_Option_Pay_Honorpoint=4,
    /// <summary>
    /// Members without explicit values count on from Honorpoint's 4, so SoulStone_1 to SoulStone_3
    /// are 5, 6 and 7 and GoldKey is 8.
    /// </summary>
    eShop_Option_Pay_SoulStone_1,
    eShop_Option_Pay_SoulStone_2,
    eShop_Option_Pay_SoulStone_3,
    eShop_Option_Pay_GoldKey,
}

public enum S_STATUS
{
    eS_Closed=0,
    eS_Start=1,
    eS_Shutdown=2,
    eS_Launch=3,
}

public enum TUTORIAL_STATUS
{
    TUTORIAL_NONE=0,
    TUTORIAL_START=1,
    TUTORIAL_INVEN=2,
    TUTORIAL_ENCHANT=3,
    TUTORIAL_BATTLE=4,
    TUTORIAL_QUEST=5,
    TUTORIAL_SWEEPTICKET=6,
    TUTORIAL_SHOP=7,
    TUTORIAL_REWARD=8,
    /// <summary>
    /// No member has the value 9; REWARD at 8 is the last step before this one.
    /// </summary>
    TUTORIAL_COMPLETE=10,
}

public enum UPDATEOBJECT_GET_TYPE
{
    /// <summary>
    /// No member is 0, so a default-initialized field of this type matches none of them; SPEND and
    /// REMAIN follow as 2 and 3.
    /// </summary>
    GET_TYPE_GET=1,
    GET_TYPE_SPEND,
    GET_TYPE_REMAIN,
}

public enum UPDATEOBJECT_WHERE_TYPE
{
    /// <summary>
    /// Only NONE is given a value; the rest run upward by one from CREATE_CHAR at 1 to
    /// DAY_INIT_SUPPLY at 79, so inserting or removing a member mid-list renumbers every member
    /// after it.
    /// </summary>
    WHERE_TYPE_NONE=0,
    WHERE_TYPE_CREATE_CHAR,
    WHERE_TYPE_INSERT_CHAR,
    WHERE_TYPE_SELECT_CHAR,
    WHERE_TYPE_UPDATE_TUTORIAL,
    WHERE_TYPE_BATTLE_OPTION1,
    WHERE_TYPE_BATTLE_OPTION2,
    WHERE_TYPE_BATTLE_OPTION3,
    WHERE_TYPE_BATTLE_OPTION4,
    WHERE_TYPE_RANDOM_BUFF,
    WHERE_TYPE_INIT_FLOOR,
    WHERE_TYPE_DUNGEON_IN,
    WHERE_TYPE_DUNGEON_REWARD,
    WHERE_TYPE_INFINITE_TOWER_IN,
    WHERE_TYPE_INFINITE_TOWER_REWARD,
    WHERE_TYPE_WORD_BOSS,
    WHERE_TYPE_PVP,
    WHERE_TYPE_PVP_REVENGE,
    WHERE_TYPE_REQUEST,
    WHERE_TYPE_QUEST,
    WHERE_TYPE_ACHIEVE,
    WHERE_TYPE_ITEM_ENCHANT,
    WHERE_TYPE_ITEM_REPAIR,
    WHERE_TYPE_ITEM_GACHA,
    WHERE_TYPE_LUCKY_GACHA,
    WHERE_TYPE_MERCENART_COMBINE,
    WHERE_TYPE_MERCENART_DECOMPOSITION,
    WHERE_TYPE_MERCENART_GACHA,
    WHERE_TYPE_MERCENARY_ENCHANT,
    WHERE_TYPE_MERCENARY_OVERLIMIT,
    WHERE_TYPE_ITEM_OPTION_IN,
    WHERE_TYPE_ITEM_OPTION_IN_DEL,
    WHERE_TYPE_ITEM_OPTION_OUT,
    WHERE_TYPE_REQUEST_LEVELUP,
    WHERE_TYPE_SOUL_INSERT,
    WHERE_TYPE_ITEM_SELL,
    WHERE_TYPE_MERCENART_SELL,
    WHERE_TYPE_EQUIP_CHANGE,
    WHERE_TYPE_CHAR_LEVELUP,
    WHERE_TYPE_ITEM_COMBINE,
    WHERE_TYPE_ITEM_DECOMPOSITION,
    WHERE_TYPE_ITEM_BUY,
    WHERE_TYPE_MERCENART_SOULIN,
    WHERE_TYPE_ITEM_PICKUP,
    WHERE_TYPE_DURATION_ADD,
    WHERE_TYPE_EXPIRE_DURATION,
    WHERE_TYPE_ITEM_INVENTORY,
    WHERE_TYPE_MERCENART_INVENTORY,
    WHERE_TYPE_BILLING_SHOPCODE_INSERT,
    WHERE_TYPE_BILLING_EVENTCODE_INSERT,
    WHERE_TYPE_MONEY_BUY,
    WHERE_TYPE_BONUSCARD_BUY,
    WHERE_TYPE_ITEM_LUCKY,
    WHERE_TYPE_ITEM_HONORPOINT,
    WHERE_TYPE_ITEM_GOLDBOX,
    WHERE_TYPE_ITEM_TWINKLE,
    WHERE_TYPE_SATIATION_BUY,
    WHERE_TYPE_BATTLEPOWER_BUY,
    WHERE_TYPE_COOLLECTION_REWARD,
    WHERE_TYPE_FRIEND_RENT,
    WHERE_TYPE_FRIEND_PRESENT,
    WHERE_TYPE_REVIVALCHAR,
    WHERE_TYPE_ATTENDANCE,
    WHERE_TYPE_WORLD_BOSS_1,
    WHERE_TYPE_WORLD_BOSS_2,
    WHERE_TYPE_WORLD_BOSS_3,
    WHERE_TYPE_WORLD_BOSS_4,
    WHERE_TYPE_WOLRD_BOSS_FIND,
    WHERE_TYPE_CASH_BUY,
    WHERE_TYPE_RECOMAND_CASH,
    WHERE_TYPE_JOIN_EVENT,
    WHERE_TYPE_ADMIN,
    WHERE_TYPE_COUPON,
    WHERE_TYPE_MAIL_RECEIPT,
    WHERE_TYPE_REVIEW,
    WHERE_TYPE_LOGOUT,
    WHERE_TYPE_LOGIN,
    WHERE_TYPE_SHOP_BUY,
    WHERE_TYPE_CONNECTION_EVENT,
    WHERE_TYPE_DAY_INIT_SUPPLY,
}

public enum USER_HONORPOINT_TYPE
{
    USER_HONORPOINT_LOGIN=1,
    USER_HONORPOINT_RENT_MERCENARY,
    USER_HONORPOINT_RENT_BOSSMERCENARY,
    USER_HONORPOINT_UPDATE,
    USER_REVIVAL,
}

public enum USER_MONEY_TYPE
{
    USER_GOLD=1,
    USER_HONORPOINT,
    USER_CASH,
    USER_ZONECONNECT,
    USER_NUMBER_OF_OCCUPATIONS,
    USER_DIE,
    /// <summary>
    /// Values 7 to 10 are skipped: DIE is 6, and the soul stone entries restart at 11, 12 and 13.
    /// </summary>
    USER_SOULSTONE_1=11,
    USER_SOULSTONE_2,
    USER_SOULSTONE_3,
}

public enum USER_REQUEST_REWARD_TYPE
{
    USER_REQUEST_REWARD_NORMAL_ACCEPT=1,
    USER_REQUEST_REWARD_HIDDEN_ACCEPT,
    USER_REQUEST_REWARD_NORMAL_REGISTRATION,
    USER_REQUEST_REWARD_HIDDEN_REGISTRATION,
    USER_REQUEST_REWARD_NORMAL_REGISTRATION_ALL=5,
}

public enum USER_REQUEST_REWARD_VALUE_TYPE
{
    USER_REQUEST_REWARD_VALUE_MOVEPOINT=1,
    USER_REQUEST_REWARD_VALUE_BATTLEPOINT,
    USER_REQUEST_REWARD_VALUE_GOLD,
    /// <summary>
    /// No member has the value 4; METERIAL jumps to 5 after GOLD at 3.
    /// </summary>
    USER_REQUEST_REWARD_VALUE_METERIAL=5,
}

public enum USER_REQUEST_TYPE
{
    REQUEST_NORMAL_TYPE=1,
    REQUEST_HIDDNE_TYPE,
}

public enum WORLD_MAP
{
    eWorld_Map_None=0,
    eWorld_Map_Local=1,
    eWorld_Map_World=2,
    eWorld_Map_Max=3,
}

public enum WaterQuality
{
    /// <summary>
    /// Declared from highest to lowest, but the integers rise from Low to High, so High &gt; Low
    /// holds and default(WaterQuality) is Low.
    /// </summary>
    High=2,
    Medium=1,
    Low=0,
}

public enum ZONECLEARTYPE
{
    eZONECLEARTYPE_NONE=0,
    eZONECLEARTYPE_ALLMONSTER=1,
    eZONECLEARTYPE_BOSSMONSTER=2,
}
