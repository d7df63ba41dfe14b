namespace ObleBex
{
	/// <summary>
	/// What a mail carries (_stMailBoxInfo.type).
	/// </summary>
	public enum eMailIncludeItemType
	{
		MONEY = 0,
		SOULJAM,
		D_KEY,
		CASH,
		ITEMGATCHA,
		SOLDIERGATCHA,
		CARD,
		COMSUMEONE,
		P_KEY,
		COMSUMETWO,
		COMSUMETHREE,
		COMSUMEFOUR,
		ITEM,
		OPERATIONMONEY,
		OPERATIONCASH,
		MAILBOX_INCLUDE_GACHA_HONOR,
	}
}
