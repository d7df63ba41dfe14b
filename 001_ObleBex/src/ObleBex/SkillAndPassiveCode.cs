namespace ObleBex
{
	public class SkillAndPassiveCode
	{
	}
}
