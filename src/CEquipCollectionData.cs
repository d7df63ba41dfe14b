using System.Collections.Generic;

public class CEquipCollectionData
{
	/// <summary>
	/// The item code list is created here, so it is never null after construction.
	/// </summary>
	public CEquipCollectionData()
    {
        MemID = 0;
        MemTitle = string.Empty;
        MemRewardIconNum = 0;
        MemRewardCount = 0;
        MemItemCodeList = new List<int>();
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// CSV 기재 번호
    /// </summary>
    public uint         MemID;

    /// <summary>
    /// 표시 문구
    /// </summary>
    public string       MemTitle;

    /// <summary>
    /// 보상 전용 그림 아이템 번호
    /// </summary>
    public int          MemRewardIconNum;

    /// <summary>
    /// 보상 개수
    /// </summary>
    public uint         MemRewardCount;

    /// <summary>
    /// 장비코드 리스트
    /// </summary>
    public List<int>    MemItemCodeList;
	#endregion
}
