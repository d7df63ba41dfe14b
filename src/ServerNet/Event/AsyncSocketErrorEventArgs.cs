/*
 * Handler signature for the OnError events on both the client and server interfaces.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketErrorEventHandler ( object sender , AsyncSocketErrorEventArgs e );
}
