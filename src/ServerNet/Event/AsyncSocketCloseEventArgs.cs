/*
 * Handler for close events; it reuses AsyncSocketConnectionEventArgs, the same argument type as
 * connect.
 */
using System.Net.Sockets;

namespace ServerNet.Event
{
	public delegate void AsyncSocketCloseEventHandler ( object sender , AsyncSocketConnectionEventArgs e );
}
