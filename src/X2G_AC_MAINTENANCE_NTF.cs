using ServerNet.Protocol.Tcp;
using ProtoBuf;

/// <summary>
/// 점검 알림
/// </summary>
#region X2G_AC_MAINTENANCE_NTF
[ProtoContract]
public struct X2G_AC_MAINTENANCE_NTF : IProtocol
{
	#region Field
	/// <summary>
	/// 0 = 이벤트 (an event starts in minute minutes), 1 = 긴급점검 (the game must close).
	/// </summary>
	[ProtoMember(1)]
	public byte type;
	[ProtoMember(2)]
	public int minute;
	[ProtoMember(3)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		this.check = 1;
	}
}
#endregion
