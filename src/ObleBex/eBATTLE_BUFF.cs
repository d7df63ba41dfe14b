namespace ObleBex
{
	/// <summary>
	/// Base buff codes (CBuffData.BASEBUFFCODE, CBuffBaseData.MemBuffBaseCode) as the battle code
	/// reads them. 0 is no buff.
	/// </summary>
	public enum eBATTLE_BUFF
	{
		POISON = 1,
		STUN = 2,
		SILENCE = 3,
		FREEZING = 4,
		PROVOCATION = 5,
		BARRIER = 6,
		ATTACK_UP = 7,
		ATTACK_DOWN = 8,
		DEFENCE_UP = 9,
		DEFENCE_DOWN = 10,
		CRITICAL_PROB_UP = 11,
		CRITICAL_PROB_DOWN = 12,
		CRITICAL_ATK_UP = 13,
		CRITICAL_ATK_DOWN = 14,
		ACCURACY_PROB_UP = 15,
		MISS_PROB_UP = 16,
		ACTION_PROB_UP = 17,
		ACTION_PROB_DOWN = 18,
	}
}
