/*
 * Server variant that wraps each accepted socket in an AdvancedAsyncSocketClient carrying the end
 * packet.
 */
using System.Net.Sockets;
using ServerNet.Event;

namespace ServerNet.Impl {
	public class AdvancedAsyncSocketServer : DefaultAsyncSocketServer {
		public AdvancedAsyncSocketServer(int port, byte[] endPacket) : base(port) {
			EndPacket = endPacket;
		}

		/// <summary>
		/// EndPacket is read per new client, so reassigning it affects only later clients.
		/// </summary>
		protected override IAsyncSocketClient NewAsyncSocketClient(Socket client) {
			return new AdvancedAsyncSocketClient(client, EndPacket);
		}

		public byte[] EndPacket { get; set; }
	}
}
