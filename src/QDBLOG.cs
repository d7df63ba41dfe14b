using UnityEngine;

#region QDBLOG
/// <summary>
/// QDBLOG 킵서버 로그 / 변경자 / 저장성 / 에러체크 / 위치
/// </summary>
public enum QDBLOG
{
    /// <summary>
    /// Every value is explicit and the hundreds digit sets the category: 1 is admin, 100s item,
    /// 200s card, 300s soulgen, 400s money and 500s cash. Keep existing numbers when adding
    /// members.
    /// </summary>
    QDBLOG_MODIFI_ADMIN = 1,            // Keepserver 로그 / 명령 / 관리자기능 / X

    /// <summary>
    /// Item entries 100 to 106 match card entries 200 to 206 by last digit: buy, sell, quest,
    /// hunting, discard, composition and break.
    /// </summary>
    QDBLOG_ITEM_BUY = 100,              // Keepserver 로그 / 저장 / NPC SHOP / 0 / QuestDB, 기대감(mob coin gacha)
    QDBLOG_ITEM_SELL = 101,             // Keepserver 로그 / 저장 / NPC SHOP / 0 / QuestDB
    QDBLOG_ITEM_GETQUEST = 102,         // Keepserver 로그 / 저장 / QUEST / 0 / Q_reward
    QDBLOG_ITEM_HUNTTING = 103,         // Keepserver 로그 / 저장 / MOBDB / 에러체크있음 / Q_reward, map_obj_manager, activate_deadth_effect
    QDBLOG_ITEM_DISCARD = 104,          // Keepserver 로그 / 저장 / ITEM_MANAGER / 0 / QuestDB
    QDBLOG_ITEM_COMPOSITION = 105,      // Keepserver 로그 / 저장 / Item_DB / 에러체크있음 / spell_db, consume_item_manager
    QDBLOG_ITEM_BREAK = 106,            // Keepserver 로그 / 저장 / Item_DB / 0 / item_breaker_ui
    QDBLOG_CARD_BUY = 200,              // Card_Buy / 저장 / NPC SHOP / 0 / QuestDB, 기대감(mob coin gacha)
    QDBLOG_CARD_SELL = 201,             // Card_Sell / 저장 / NPC SHOP / 0 / QuestDB
    QDBLOG_CARD_GETQUEST = 202,         // Card_SoulZen_GetQuest / 저장 / Quest / 0 / Q_reward
    QDBLOG_CARD_HUNTTING = 203,         // Card_SoulZen_Hunning / 저장 / MOBDB / 에러체크있음 / Q_reward, map_obj_manager
    QDBLOG_CARD_DISCARD = 204,          // Card_SoulZen_Discard / 저장 / Item_DB / 0 / QuestDB
    QDBLOG_CARD_COMPOSITION = 205,      // Card_SoulZen_Composition / 저장 / CARD_MANAGER / 0 / card_monent, gacha_card_manager, card_fusion_m
    QDBLOG_CARD_BREAK = 206,            // Card_break / 저장 / CARD_MANAGER / 0 / popup_card_break_summary_list
    /// <summary>
    /// 207 has no item counterpart at 107.
    /// </summary>
    QDBLOG_CARD_CT = 207,               // Card_CT / 로그 / CUTSETING / X / CutsceneSkipAbiltyEffect, card_effect_manager

    QDBLOG_SOULGEN_GAIN_BYEXP = 300,    // Keepserver 로그 / 저장 / X / X / spell_db
    QDBLOG_SOULGEN_SPEND_BYBUYITEM = 301,// Keepserver 로그 / 저장 / X / X / map_obj_manager, activate_deadth_effect


    /// <summary>
    /// Money gains take 400 to 402 and spends take 403 to 408.
    /// </summary>
    QDBLOG_MONEY_GAIN_HUNTTING = 400,   // Keepserver 로그 / 저장 ,에러체크있음/ X /map_obj_manager, activate_deadth_effect
    QDBLOG_MONEY_GAIN_QUEST = 401,      // Keepserver 로그 / 저장 collect_gold, consume_gold,drop_gold / 0 / map_obj_manager, activate_deadth_effect
    QDBLOG_MONEY_GAIN_BOARD = 402,      // Keepserver 로그 / 저장 / 추가 / 0 / pvp_list_view, awakening_input_box
    QDBLOG_MONEY_SPEND_BOARD = 403,      // Keepserver 로그 / 저장 / 제거 / 0 / pvp_list_view
    QDBLOG_MONEY_SPEND_ITEMUPGRADE = 404,// Keepserver 로그 / 저장 / item_upgrade / 0 / item_upgrade_popup
    QDBLOG_MONEY_SPEND_ITEMBREAKE = 405,// Keepserver 로그 / 저장 / Item_bearker / 0 / item_breaker_ui
    QDBLOG_MONEY_SPEND_CARDUPGRADE = 406,// Keepserver 로그 / 저장 / Item_bearker / 0 / item_breaker_manager
    QDBLOG_MONEY_SPEND_CARDBREAKE = 407,// Keepserver 로그 / 저장 / Item_bearker / 0 / popup_card_break_summary_list
    QDBLOG_MONEY_SPEND_CARDCOMPOSITE = 408,// Keepserver 로그 / 저장 / Item_bearker / 0 / popup_card_break_summary_list

    QDBLOG_CASH_SPEND_BUYITEM = 500,     // Keepserver 로그 / 저장 / X / X / popup_buy_energy
    QDBLOG_CASH_GAIN = 501,             // Keepserver 로그 / 저장 / 제거 / 0 / pvp_changename
    /// <summary>
    /// The 500 block mixes cash entries (500, 501) with soulzen gains (502 to 504), so the hundreds
    /// digit alone does not separate cash from soulzen.
    /// </summary>
    QDBLOG_SOULZEN_GAIN_PARTY = 502,    // Keepserver 로그 / 저장 / X / X / side_effect_ui_mgr

    QDBLOG_SOULZEN_GAIN_BUYITEM = 503,    // Keepserver 로그 / 저장 / X / X / token_item_popup
    QDBLOG_SOULZEN_GAIN_BUYCARD = 504,    // Keepserver 로그 / 저장 / X / X / Token_card_popup
}
#endregion
