/*
 * Reply with a result and the number of completed requests; Initialize sets only check, so
 * completeCount stays 0 until assigned.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;

/// <summary>
/// 완료된 요청 갯수 응답
/// </summary>
#region X2G_REQUEST_COMPLETE_COUNT_ACK
[ProtoContract]
public struct X2G_REQUEST_COMPLETE_COUNT_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public RESULT_T Result;
	[ProtoMember(2)]
	public int completeCount;
	[ProtoMember(3)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		this.check = 1;
	}
}
#endregion
