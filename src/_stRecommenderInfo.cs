using ProtoBuf;
using System;

/// <summary>
/// 추천인 정보: how many players named this one as recommender, and the four reward checks.
/// </summary>
[ProtoContract]
public struct _stRecommenderInfo
{
	[ProtoMember(1)]
	public Int32 count_;
	[ProtoMember(2)]
	public Byte check1_;
	[ProtoMember(3)]
	public Byte check2_;
	[ProtoMember(4)]
	public Byte check3_;
	[ProtoMember(5)]
	public Byte check4_;
}
