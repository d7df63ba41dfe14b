namespace ObleBex
{
	public enum eRequesrReward
	{
		ENCHANT,
		HELL,
		MONEY,
	}
}
