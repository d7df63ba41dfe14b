/*
 * Result of leaving a dungeon, sent as a protobuf message; Initialize sets check to 1 and nothing
 * else.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;

/// <summary>
/// 던전 나가기 응답
/// </summary>
#region X2G_WD_DUNGEONOUT_ACK
[ProtoContract]
public struct X2G_WD_DUNGEONOUT_ACK : IProtocol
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
