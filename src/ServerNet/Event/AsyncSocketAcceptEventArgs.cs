/*
 * Handler signature for IAsyncSocketServer.OnAccept, receiving the sender and
 * AsyncSocketAcceptEventArgs.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketAcceptEventHandler ( object sender , AsyncSocketAcceptEventArgs e );
}
