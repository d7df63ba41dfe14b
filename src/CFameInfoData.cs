public class CFameInfoData
{
	/// <summary>
	/// Fame and passive code are unsigned and default to 0.
	/// </summary>
	public CFameInfoData()
    {
        MemFame = 0;
        MemAbilityText = string.Empty;
        MemPassiveCode = 0;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// 명성
    /// </summary>
    public uint MemFame;

    /// <summary>
    /// 능력 문구
    /// </summary>
    public string MemAbilityText;

    /// <summary>
    /// 핸드 강화 코드
    /// </summary>
    public uint MemPassiveCode;

	#endregion
}
