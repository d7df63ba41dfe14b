using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 계정의 전체 캐릭터 로딩 응답
/// </summary>
#region X2G_CH_LOAD_ALL_CHAR_ACK
[ProtoContract]
public struct X2G_CH_LOAD_ALL_CHAR_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public RESULT_T result;
	[ProtoMember(2)]
	public List<_stCharData> chardata;
	[ProtoMember(3)]
	public List<_stCharCode> charcode;
	/// <summary>
	/// Server time in DateTime ticks.
	/// </summary>
	[ProtoMember(4)]
	public long crrntwldtime;
	/// <summary>
	/// Soul gems gained while away; 0 when none.
	/// </summary>
	[ProtoMember(5)]
	public uint gethonorpoint;
	[ProtoMember(6)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.chardata == null)
			this.chardata = new List<_stCharData>();

		if (this.charcode == null)
			this.charcode = new List<_stCharCode>();

		this.check = 1;
	}
}
#endregion
