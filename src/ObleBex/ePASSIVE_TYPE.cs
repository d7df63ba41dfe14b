namespace ObleBex
{
	/// <summary>
	/// Values of CPassiveSkill.MemPassiveType: raises, then lowers, then immunities, then damage
	/// ranges. ACTION_UP is 9, the speed passive that CFrameNormalDungeon looks for.
	/// </summary>
	public enum ePASSIVE_TYPE
	{
		ATTACK_UP = 1,
		DEFENCE_UP = 2,
		HP_UP = 3,
		CRITICAL_PROB_UP = 4,
		CRITICAL_MULTIPLE_UP = 5,
		ACCURACY_PROB_UP = 6,
		MISS_PROB_UP = 7,
		ALL_UP = 8,
		ACTION_UP = 9,
		ATTACK_DOWN = 10,
		DEFENCE_DOWN = 11,
		CRITICAL_PROB_DOWN = 12,
		CRITICAL_MULTIPLE_DOWN = 13,
		ACCURACY_PROB_DOWN = 14,
		MISS_PROB_DOWN = 15,
		ACTION_DOWN = 16,
		POSION_IMMUNITY = 17,
		STUN_IMMUNITY = 18,
		SILENCE_IMMUNITY = 19,
		FREEZING_IMMUNITY = 20,
		BLEEDING_IMMUNITY = 21,
		ALL_IMMUNITY = 22,
		SKILL_DAMAGE_MIN_MAX_UP = 23,
		SPEICIAL_DAMAGE_MIN_MAX_UP = 24,
		HEAL_MIN_MAX_UP = 25,
		ALL_DAMAGE_UP = 26,
	}
}
