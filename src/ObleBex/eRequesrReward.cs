namespace ObleBex
{
	/// <summary>
	/// Kinds of request reward that are not items.
	/// </summary>
	public enum eRequesrReward
	{
		ENCHANT = 0,
		HELL,
		MONEY,
	}
}
