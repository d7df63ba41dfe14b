/// <summary>
/// 캐시 상품비 이벤트 팝업 텍스트 정보
/// </summary>
public class CCashEventData
{
	/// <summary>
	/// The event type defaults to 1, not 0. Each reward slot starts with item number 0 and empty
	/// text.
	/// </summary>
	public CCashEventData()
    {
        MemEventType = 1;
        MemTitleText = string.Empty;
        MemSubTitle = string.Empty;
        MemEventTerm = string.Empty;
        MemProvision = string.Empty;
        MemCOST = string.Empty;
        // The three reward slots are separate fields, not a list, so a fourth reward needs new
        // fields.
        MemItemOneNum = 0;
        MemItemOneText = string.Empty;
        MemItemTwoNum = 0;
        MemItemTwoText = string.Empty;
        MemItemThreeNum = 0;
        MemItemThreeText = string.Empty;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// 이벤트 유형
    /// </summary>
    public int       MemEventType;


    /// <summary>
    /// 타이틀 이름
    /// </summary>
    public string    MemTitleText;

    /// <summary>
    /// 서브타이틀 이름
    /// </summary>
    public string    MemSubTitle;

    /// <summary>
    /// 이벤트 기간
    /// </summary>
    public string    MemEventTerm;

    /// <summary>
    /// 이벤트 인쇄 문구
    /// </summary>
    public string    MemProvision;

    /// <summary>
    /// 이벤트 비용 문구
    /// </summary>
    public string    MemCOST;


    /// <summary>
    /// 보상 아이템1 번호
    /// </summary>
    public int       MemItemOneNum;

    /// <summary>
    /// 보상 아이템1 문구
    /// </summary>
    public string    MemItemOneText;



    /// <summary>
    /// 보상 아이템2 번호
    /// </summary>
    public int       MemItemTwoNum;

    /// <summary>
    /// 보상 아이템2 문구
    /// </summary>
    public string    MemItemTwoText;



    /// <summary>
    /// 보상 아이템3 번호
    /// </summary>
    public int       MemItemThreeNum;

    /// <summary>
    /// 보상 아이템3 문구
    /// </summary>
    public string    MemItemThreeText;
    #endregion
}
