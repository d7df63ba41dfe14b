/*
 * Contract for one TCP client connection driven by Connect, Send and Close, with five events
 * reporting connect, receive, send, close and error. CheckTimer and CheckCount are writable
 * per-client values beside the ClientId and IsConnected state.
 */
using System.Net.Sockets;
using ServerNet.Event;
using ServerNet.Protocol.Tcp;

namespace ServerNet
{ 
	public interface IAsyncSocketClient
	{
		event AsyncSocketConnectEventHandler OnConnect;
		event AsyncSocketReceiveEventHandler OnReceive;
		event AsyncSocketSendEventHandler OnSend;
		event AsyncSocketCloseEventHandler OnClose;
		event AsyncSocketErrorEventHandler OnError;

		Socket ClientSocket { get; }
		string ClientId { get; }

		bool IsConnected { get; }

		double CheckTimer { get; set; }
		int CheckCount { get; set; }

		void Connect ( string hostIpAddress , int port );

		void Send ( byte[] sendByte );

		void Close ();
	}
}
