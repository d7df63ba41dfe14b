namespace ServerNet.Impl
{
	public class DefaultAsyncSocketServer
	{
		public DefaultAsyncSocketServer(int port) { }
		protected virtual IAsyncSocketClient NewAsyncSocketClient(System.Net.Sockets.Socket client) { return null; }

	}
}
