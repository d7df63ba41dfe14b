namespace ObleBex
{
	public class CSoldierUpGradePopUpData
	{
	}
}
