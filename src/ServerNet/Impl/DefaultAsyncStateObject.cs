/*
 * Per-client receive state: the owning client, a buffer allocated once at construction, and a
 * settable received-byte count.
 */
namespace ServerNet.Impl {
	internal class DefaultAsyncStateObject : IAsyncStateObject {
		/// <summary>
		/// Uses a 2048-byte buffer.
		/// </summary>
		public DefaultAsyncStateObject(IAsyncSocketClient client)
			: this(client, 2048) {
		}

		public DefaultAsyncStateObject(IAsyncSocketClient client, int bufferSize) {
			Client = client;
			BufferSize = bufferSize;
			ReceiveBuffer = new byte[BufferSize];
		}

		public int BufferSize { get; private set; }
		public int ReceivedSize { get; set; }
		/// <summary>
		/// Replacing the buffer here does not update BufferSize.
		/// </summary>
		public byte[] ReceiveBuffer { get; set; }
		public IAsyncSocketClient Client { get; private set; }
	}
}
