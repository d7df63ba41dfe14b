/*
 * Per-connection receive state: a buffer with its size, received byte count and owning client; the
 * advanced form adds an end-marker array, a message list and ClearReceiveByte.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace ServerNet
{
	public interface IAsyncStateObject
	{
		int BufferSize { get; }
		byte[] ReceiveBuffer { get; }
		int ReceivedSize { get; set; }
		IAsyncSocketClient Client { get; }
	}

	public interface IAdvancedAsyncStateObject : IAsyncStateObject
	{
		byte[] EndPacket { get; set; }
		bool HaveEndPacket { get; }
		List<byte[]> MessageList { get; }

		void ClearReceiveByte ();
	}
}
