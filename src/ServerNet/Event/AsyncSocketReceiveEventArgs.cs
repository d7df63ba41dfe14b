/*
 * Handler signature for the client OnReceive and server OnClientReceive events.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketReceiveEventHandler ( object sender , AsyncSocketReceiveEventArgs e );
}
