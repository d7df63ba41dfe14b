namespace ObleBex
{
	/// <summary>
	/// What a mail carries (_stMailBoxInfo.type), in the server's eMAILBOX_INCLUDE_TYPE order.
	/// </summary>
	public enum eMailIncludeItemType
	{
		MONEY = 1,
		SOULJAM,
		ITEM,
		CARD,
		D_KEY,
		CASH,
		ITEMGATCHA,
		SOLDIERGATCHA,
		P_KEY,
		MAILBOX_INCLUDE_GACHA_HONOR,
		COMSUMEONE,
		COMSUMETWO,
		COMSUMETHREE,
		COMSUMEFOUR,
		OPERATIONMONEY,
		OPERATIONCASH,
	}
}
