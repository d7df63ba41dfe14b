/*
 * Carries the result of a character deletion as a protobuf message; Initialize sets only check, so
 * result keeps its default until assigned.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;

/// <summary>
/// 캐릭터 삭제 응답
/// </summary>
#region X2G_DEL_CHAR_ACK
[ProtoContract]
public struct X2G_DEL_CHAR_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public RESULT_T result;
	[ProtoMember(2)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		this.check = 1;
	}
}
#endregion
