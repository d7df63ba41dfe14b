namespace ObleBex
{
	/// <summary>
	/// Passes game events (experience, level, money, quests, created objects, animation keys) to
	/// every registered receiver: frames, windows and managers register with SetFucEventEffect and
	/// leave with DelFucEventEffect.
	/// </summary>
	public class CEvtMsgManager
	{
		public delegate void FucEventEffect(eEVENT_MEAAGE_ID eventID_, object parameter0_, object parameter1_);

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

		private static FucEventEffect MemFucEventEffect = null;

		/// <summary>
		/// Registers a receiver once; registering the same object and method again changes nothing.
		/// </summary>
		public static void SetFucEventEffect(FucEventEffect fuc_)
		{
			if (null == fuc_)
			{
				return;
			}
			MemFucEventEffect -= fuc_;
			MemFucEventEffect += fuc_;
		}

		public static void DelFucEventEffect(FucEventEffect fuc_)
		{
			if (null == fuc_)
			{
				return;
			}
			MemFucEventEffect -= fuc_;
		}

		/// <summary>
		/// Sends the event to every receiver registered at the time of the call.
		/// </summary>
		public static void EvtMessageRecive(eEVENT_MEAAGE_ID eventID_, object parameter0_, object parameter1_ = null)
		{
			FucEventEffect receivers = MemFucEventEffect;
			if (null == receivers)
			{
				return;
			}
			receivers(eventID_, parameter0_, parameter1_);
		}
	}
}
