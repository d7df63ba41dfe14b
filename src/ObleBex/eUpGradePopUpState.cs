/*
 * Names four states of the upgrade popup; SoulBuildup is zero, the default.
 */
namespace ObleBex
{
	public enum eUpGradePopUpState
	{
		SoulBuildup,
		SoulMix,
		SoulUpGrade,
		SoldierGacha,
	}
}
