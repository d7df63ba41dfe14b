namespace ObleBex
{
	/// <summary>
	/// Why a mail was sent (_stMailBoxInfo.mailtype), in the server's eMAIL_TYPE order; the mail bar picks its title by it.
	/// </summary>
	public enum eMailSendType
	{
		SYSTEM = 1,
		GIFT,
		BOSS_FIND,
		BOSS_JOIN,
		BOSS_MVP,
		BOSS_ENDATK,
		QUESTREWORD,
		HIDENQUESTREWORD,
		MERCENARYMAXLEVEL,
		ATTENDANCE,
		RECOMMAND,
		CONNECTEVENT,
		CASHEVENT,
		COUPONEVENT,
		SPESIAL_REWARD_CONNECT,
		SPESIAL_REWARD_LEVEL,
		SPESIAL_REWARD_DUNGEON_CLEAR,
		COLLECTION_REWARD_ITEM_GET,
		MAIL_TYPE_RANK_BATTLE_REWARD,
		MAIL_TYPE_CONNECTION_EVENT_REWARD,
	}
}
