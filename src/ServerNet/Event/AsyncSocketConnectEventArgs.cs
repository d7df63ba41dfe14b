/*
 * Handler for IAsyncSocketClient.OnConnect, sharing AsyncSocketConnectionEventArgs with the close
 * handler.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketConnectEventHandler ( object sender , AsyncSocketConnectionEventArgs e );
}
