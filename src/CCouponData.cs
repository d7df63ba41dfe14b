/// <summary>
/// 쿠폰 타입
/// </summary>
public class CCouponData
{
	/// <summary>
	/// Category and icon number default to 0, and both texts to empty.
	/// </summary>
	public CCouponData()
    {
        MemCategory = 0;
        MemIconNember = 0;
        MemCouponTitle = string.Empty;
        MemCouponExplain = string.Empty;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// 타입
    /// </summary>
    public uint     MemCategory;

    /// <summary>
    /// 아이콘 모양
    /// </summary>
    public int      MemIconNember;

    /// <summary>
    /// 코유 쿠폰 문구
    /// </summary>
    public string   MemCouponTitle;

    /// <summary>
    /// 쿠폰 전용 설명 문구
    /// </summary>
    public string   MemCouponExplain;

	#endregion
}
