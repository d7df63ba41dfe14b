namespace ObleBex
{
	public class CScenarioManager
	{
	}
}
