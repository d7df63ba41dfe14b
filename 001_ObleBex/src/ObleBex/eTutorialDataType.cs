namespace ObleBex
{
	public enum eTutorialDataType
	{
		BattleAuto,
		BattleMonster,
		BattleSkill,
		BattleSpecial,
		Finger,
		None,
		Text,
	}
}
