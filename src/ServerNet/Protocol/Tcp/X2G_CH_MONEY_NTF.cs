using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 보상 형태중 보상의 결과가 소지한 money_에 반영될 경우
/// </summary>
#region X2G_CH_MONEY_NTF
	[ProtoContract]
	public struct X2G_CH_MONEY_NTF : IProtocol
	{
		#region Field
		/// <summary>
		/// money is a signed int, so 2,147,483,647 is the largest amount it can hold.
		/// </summary>
		[ProtoMember(1)]
		public int money;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
