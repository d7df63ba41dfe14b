using ServerNet.Protocol.Tcp;
using ProtoBuf;

/// <summary>
/// 전광판 알림: another player's feat, shown on the LED board and in chat.
/// </summary>
#region X2G_BD_SCOREBOARD_NTF
[ProtoContract]
public struct X2G_BD_SCOREBOARD_NTF : IProtocol
{
	#region Field
	/// <summary>
	/// The place of the feat as bits: 0b0001 combination, 0b0010 shop, 0b0100 enchant, 0b0101
	/// world boss, 0b0110 gold key.
	/// </summary>
	[ProtoMember(1)]
	public byte getplace;
	[ProtoMember(2)]
	public byte type;       // CATEGORIZE
	[ProtoMember(3)]
	public int code;
	[ProtoMember(4)]
	public string nick;
	[ProtoMember(5)]
	public byte grade;
	[ProtoMember(6)]
	public int value;
	[ProtoMember(7)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.nick == null)
			this.nick = string.Empty;

		this.check = 1;
	}
}
#endregion
