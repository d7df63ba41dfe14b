namespace ObleBex
{
    /// <summary>
    /// 고정 수치
    /// </summary>
    public static class COtherConstValue
    {
        /// <summary>
        /// 캐릭터 최대 레벨
        /// </summary>
        public const int CharacterMaxLevel = 20;
    }
}
