using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// Language change request: the code chosen (a key of COtherGameTextXml.MemLanguageList)
/// </summary>
#region X2G_AC_LANGUAGE_CHANGE_REQ
	[ProtoContract]
	public struct X2G_AC_LANGUAGE_CHANGE_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public string language;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.language = string.Empty;
			this.check = 1;
		}
	}
#endregion
}
