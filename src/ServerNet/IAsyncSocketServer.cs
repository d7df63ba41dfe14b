/*
 * Contract for a listening TCP server that keeps a ClientList, finds a client by id through
 * GetClient, and sends to every client, one client, or all but one. Client events are re-exposed
 * under OnClient names beside the server's own accept, close and error events.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using ServerNet.Event;
using ServerNet.Protocol.Tcp;

namespace ServerNet
{
	public interface IAsyncSocketServer
	{
		event AsyncSocketAcceptEventHandler OnAccept;
		event AsyncSocketErrorEventHandler OnError;
		event AsyncSocketCloseEventHandler OnClose;

		event AsyncSocketReceiveEventHandler OnClientReceive;
		event AsyncSocketSendEventHandler OnClientSend;
		event AsyncSocketCloseEventHandler OnClientClose;
		event AsyncSocketErrorEventHandler OnClientError;

		Socket ServerSocket { get; }
		int BindingPort { get; }
		List<IAsyncSocketClient> ClientList { get; }

		IAsyncSocketClient GetClient ( string id );

		void Listen ();
		void Close ();

		void SendToAllClient ( byte[] sendByte );
		void SendToSpecificClient ( byte[] sendByte , string id );
		void SendToOtherClient ( byte[] sendByte , IAsyncSocketClient self );
	}

}
