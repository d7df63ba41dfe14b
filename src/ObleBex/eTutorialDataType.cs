namespace ObleBex
{
	/// <summary>
	/// What one tutorial step shows: nothing, the host's text, a finger on a button, or one of the
	/// battle overlays.
	/// </summary>
	public enum eTutorialDataType
	{
		None = 0,
		Text,
		Finger,
		BattleSkill,
		BattleMonster,
		BattleSpecial,
		BattleAuto,
	}
}
