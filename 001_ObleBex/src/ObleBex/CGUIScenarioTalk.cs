namespace ObleBex
{
	public class CGUIScenarioTalk
	{
	}
}
