/*
 * Plain data holders for card event rewards: each reward pairs an image number with a count kept
 * as text, and the event data gathers them in a list.
 */
using System.Collections.Generic;


public class C30EventCardRewardData
{
    // 이미지 번호
    public int      MemImageNum;

    // 보상개수
    public string   MemCount;

    public C30EventCardRewardData()
	{
	}
}

public class C30EventCardBonusRewardData
{
    // 날짜
    public string MemDay;

    // 이미지 번호
    public int MemImageNum;

    // 보상개수
    public string MemCount;

    public C30EventCardBonusRewardData()
    {
    }
}

public class C30EventCardData
{
    public List<C30EventCardRewardData> MemRewardDataList;

    public C30EventCardData()
    {
        // The list starts empty rather than null, so callers can add to it without a check.
        MemRewardDataList = new List<C30EventCardRewardData>();
    }
}
