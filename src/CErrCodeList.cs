public class CErrCodeList
{
	/// <summary>
	/// Both texts default to empty strings.
	/// </summary>
	public CErrCodeList()
	{
        MemErrPacket = string.Empty;
        MemManual = string.Empty;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// 이지만 에러 패킷 전달용
    /// </summary>
    public string   MemErrPacket;

    /// <summary>
    /// 에러 문구
    /// </summary>
    public string   MemManual;

    #endregion
}
