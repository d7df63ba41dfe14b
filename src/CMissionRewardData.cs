/*
 * Holds one mission reward row: an ID, a reward type, a text, and up to three item slots. Each
 * slot pairs an int item value with a count stored as a string.
 */
using ObleBex;

/// <summary>
/// 미션 보상 테이블
/// </summary>
public class CMissionRewardData
{
	public CMissionRewardData()
    {
        MemID = 0;
        // The type stays NONE until a loaded row sets it.
        MemType = ObleBex.eMISSION_REWARD_TYPE.NONE;
        MemText = string.Empty;
        MemItem00 = 0;
        MemItemCount00 = string.Empty;
        MemItem01 = 0;
        MemItemCount01 = string.Empty;
        MemItem02 = 0;
        MemItemCount02 = string.Empty;
	}

    #region PROPERTY MEMBER

    /// <summary>
    /// 보상 ID
    /// </summary>
    public uint MemID;

    /// <summary>
    /// 보상 타입
    /// </summary>
    public eMISSION_REWARD_TYPE MemType;

    public string MemText;
    public int MemItem00;
    public string MemItemCount00;
    public int MemItem01;
    public string MemItemCount01;
    public int MemItem02;
    public string MemItemCount02;

    #endregion
}
