namespace ObleBex
{
    /// <summary>
    /// Kind of a skill slot entry: 1 for an active skill, 2 for a passive.
    /// </summary>
    public enum SkillAndPassiveCode
    {
        SKILL_CODE_REGULAR = 1,
        SKILL_CODE_PASSIVE = 2,
    }
}
