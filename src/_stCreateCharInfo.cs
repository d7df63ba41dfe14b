using ProtoBuf;
using System;

/// <summary>
/// 캐릭터 생성 정보
/// </summary>
[ProtoContract]
public struct _stCreateCharInfo
{
	[ProtoMember(1)]
	public Byte slot_;
	[ProtoMember(2)]
	public String nickname_;
	[ProtoMember(3)]
	public Byte charcode_;   // 1 = WA, 2 = MA, 3 = AR, 4 = TH
}
