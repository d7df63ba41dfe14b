namespace ObleBex
{
	public class CEvtMsgManager
	{
		public class FucEventEffect
		{
		}
		public enum eEVENT_MEAAGE_ID
		{
			ANIMATION_TEXT_KEY,
			CREATE_MY_CHARATER,
			EFFECT_TEXT_KEY,
			EXP_UPDATE,
			GAME_SERVER_DISCONNECT,
			LEVELUP_UPDATE,
			NPC_CREATE,
			PANEL_MAIN_CARD,
			PANEL_MAIN_MONEY_UPDATE,
			PANEL_SHOP_BUY_ITEM,
			QUEST_LIST,
			QUEST_UPDATE,
		}
	}
}
