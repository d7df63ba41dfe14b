/*
 * Protobuf notice with a result and a list of _stKeyData entries for a key set update.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 키셋 업데이트
/// </summary>
#region X2G_CH_CHAR_KEY_UPDATE_NTF
	[ProtoContract]
	public struct X2G_CH_CHAR_KEY_UPDATE_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stKeyData> vecKeyData;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only a null list is replaced, so entries added before Initialize survive.
			if (this.vecKeyData == null)
				this.vecKeyData = new List<_stKeyData>();

			this.check = 1;
		}
	}
#endregion
}
