namespace ObleBex
{
	/// <summary>
	/// Kind of floating battle text. NONE is 0 and End is last: the debug keys step through
	/// 0..End.
	/// </summary>
	public enum eDamageState
	{
		NONE,
		Damage,
		Critical,
		Miss,
		Hit,
		Block,
		Combo,
		Heal,
		HealHP,
		HealMP,
		Exp,
		Money,
		BUFF_POISON,
		BUFF_BLEEDING,
		BUFF_STURN,
		BUFF_SILENCE,
		BUFF_FREEZING,
		BUFF_PROVOCATION,
		BUFF_BLOODSUCKING,
		BUFF07,
		BUFF08,
		BUFF09,
		BUFF11,
		BUFF12,
		BUFF13,
		BUFF14,
		BUFF15,
		BUFF16,
		BUFF17,
		BUFF_CLEAN,
		BUFF_BARRIER,
		BUFF_BARRIER_DEFANCE,
		BARRIER,
		POISON_RESISTANCE,
		STURN_RESISTANCE,
		SILENCE_RESISTANCE,
		FREEZING_RESISTANCE,
		BLEED_RESISTANCE,
		End,
	}
}
