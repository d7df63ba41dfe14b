namespace ObleBex
{
	public class stTitleConditionInfo
	{
	}
}
