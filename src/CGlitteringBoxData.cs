public class CGlitteringBoxData
{
	/// <summary>
	/// The gacha type defaults to GACHA_NONE, and numbers and condition default to 0.
	/// </summary>
	public CGlitteringBoxData()
    {
        MemIndex = 0;
        MemType = LUCKY_GACHA_TYPE.GACHA_NONE;
        MemItemCode = 0;
        MemImgNum = 0;
        MemText = string.Empty;
        MemCondition = 0;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// CSV 참기번호
    /// </summary>
    public uint     MemIndex;

    /// <summary>
    /// 가챠타입
    /// </summary>
    public LUCKY_GACHA_TYPE MemType;

    /// <summary>
    /// 가챠 아이템 코드
    /// 1토탈 2 미션
    /// </summary>
    public int      MemItemCode;    //캐릭터코드

    /// <summary>
    /// 표시할 캐릭터 이미지 번호
    /// </summary>
    public int      MemImgNum;      //캐릭터이미지번호

    /// <summary>
    /// 보상안내문구
    /// </summary>
    public string   MemText;        //보상안내문구

    /// <summary>
    /// 발동조건
    /// </summary>
    public int      MemCondition;   //발동조건
	#endregion
}
