namespace ObleBex
{
	public class CUI_Soldier_PopUp
	{
	}
}
