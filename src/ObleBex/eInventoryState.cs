/*
 * Eleven inventory states numbered 0 to 10; Default, 0, is the default value.
 */
namespace ObleBex
{
	public enum eInventoryState
	{
		Default,
		GoldKey,
		HiddenRequest,
		Injection,
		Limit,
		LuckyStone,
		Mithril,
		Mix,
		SoulStone,
		SweepTicket,
		Upgrade,
	}
}
