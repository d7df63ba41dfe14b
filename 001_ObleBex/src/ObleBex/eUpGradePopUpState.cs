namespace ObleBex
{
	public enum eUpGradePopUpState
	{
		SoldierGacha,
		SoulBuildup,
		SoulMix,
		SoulUpGrade,
	}
}
