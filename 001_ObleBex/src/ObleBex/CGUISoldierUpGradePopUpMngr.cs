namespace ObleBex
{
	public class CGUISoldierUpGradePopUpMngr
	{
	}
}
