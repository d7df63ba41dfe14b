/*
 * Handler signature for the client OnSend and server OnClientSend events.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketSendEventHandler ( object sender , AsyncSocketSendEventArgs e );
}
