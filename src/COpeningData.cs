public class COpeningData
{
	/// <summary>
	/// MemImageSpeedTime packs four values into one string, in the order time, FadeIn, FadeOut,
	/// speed.
	/// </summary>
	public COpeningData()
    {
        MemFileName = string.Empty;
        MemImageSpeedTime = string.Empty;
        MemText = string.Empty;
	}
    #region PROPERTY MEMBER

    /// <summary>
    /// 그림 파일 이름
    /// </summary>
    public string MemFileName;

    /// <summary>
    /// 그림 머무는 시간
    /// ( 시간, FadeIn, FadeOut, 스피드 )
    /// </summary>
    public string MemImageSpeedTime;

    /// <summary>
    /// 출력 텍스트
    /// </summary>
    public string MemText;

    #endregion
}
