/*
 * Accepts TCP connections and keeps the connected clients in ClientList, locking it on each
 * access. Listen binds, reads back the real port and starts an accept loop. Each AcceptCallback
 * wraps the socket, forwards its events, adds it to the list and then begins the next accept. A
 * client's close removes it from the list. The send methods and Close loop over a locked copy, so
 * a client closing during the loop cannot change the list being enumerated.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using ServerNet.Event;

namespace ServerNet.Impl
{
	/// <summary>
	/// A TCP server: Listen binds BindingAddress (every address unless set) on the port, port 0
	/// taking a free one that BindingPort then tells. Each accepted socket becomes the client
	/// NewAsyncSocketClient makes; its events come out again as the OnClient* events.
	/// </summary>
	public class DefaultAsyncSocketServer : IAsyncSocketServer
	{
		public DefaultAsyncSocketServer(int port)
		{
			BindingPort = port;
			BindingAddress = IPAddress.Any;
			ClientList = new List<IAsyncSocketClient>();
		}

		public event AsyncSocketAcceptEventHandler OnAccept;
		public event AsyncSocketErrorEventHandler OnError;
		public event AsyncSocketCloseEventHandler OnClose;
		public event AsyncSocketReceiveEventHandler OnClientReceive;
		public event AsyncSocketSendEventHandler OnClientSend;
		public event AsyncSocketCloseEventHandler OnClientClose;
		public event AsyncSocketErrorEventHandler OnClientError;

		public Socket ServerSocket { get; private set; }
		public int BindingPort { get; private set; }
		public IPAddress BindingAddress { get; set; }
		public List<IAsyncSocketClient> ClientList { get; private set; }

		protected virtual IAsyncSocketClient NewAsyncSocketClient(Socket client)
		{
			return new AdvancedAsyncSocketClient(client, null);
		}

		public IAsyncSocketClient GetClient(string id)
		{
			lock (ClientList)
			{
				return ClientList.Find(client_ => client_.ClientId == id);
			}
		}

		public void Listen()
		{
			ServerSocket = new Socket(BindingAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			ServerSocket.Bind(new IPEndPoint(BindingAddress, BindingPort));
			// With port 0 the system picks a free port, and reading LocalEndPoint back stores the
			// assigned number in place of the 0.
			BindingPort = ((IPEndPoint)ServerSocket.LocalEndPoint).Port;
			// Up to 100 pending connections may wait to be accepted.
			ServerSocket.Listen(100);
			Accept();
		}

		public void Close()
		{
			Socket socket = ServerSocket;
			// Clearing ServerSocket first lets Accept and AcceptCallback see the server as closed
			// when the pending accept fails.
			ServerSocket = null;
			if (null != socket)
				socket.Close();

			foreach (IAsyncSocketClient client in ClientListCopy())
			{
				client.Close();
			}

			if (null != OnClose)
				OnClose(this, new AsyncSocketConnectionEventArgs(this));
		}

		public void SendToAllClient(byte[] sendByte)
		{
			foreach (IAsyncSocketClient client in ClientListCopy())
			{
				client.Send(sendByte);
			}
		}

		public void SendToSpecificClient(byte[] sendByte, string id)
		{
			IAsyncSocketClient client = GetClient(id);
			if (null != client)
				client.Send(sendByte);
		}

		public void SendToOtherClient(byte[] sendByte, IAsyncSocketClient self)
		{
			foreach (IAsyncSocketClient client in ClientListCopy())
			{
				if (client != self)
					client.Send(sendByte);
			}
		}

		private List<IAsyncSocketClient> ClientListCopy()
		{
			lock (ClientList)
			{
				return new List<IAsyncSocketClient>(ClientList);
			}
		}

		private void Accept()
		{
			Socket socket = ServerSocket;
			if (null == socket)
				return;

			try
			{
				socket.BeginAccept(AcceptCallback, socket);
			}
			catch (Exception e)
			{
				if (null != OnError)
					OnError(this, new AsyncSocketErrorEventArgs(e));
			}
		}

		private void AcceptCallback(IAsyncResult result_)
		{
			Socket accepted;
			try
			{
				accepted = ((Socket)result_.AsyncState).EndAccept(result_);
			}
			catch (Exception e)
			{
				// Close ends the pending accept this way; only an open server reports it.
				if (null != ServerSocket && null != OnError)
					OnError(this, new AsyncSocketErrorEventArgs(e));
				// A failed accept is retried. Once ServerSocket is null, Accept returns at once,
				// which ends the loop.
				Accept();
				return;
			}

			IAsyncSocketClient client = NewAsyncSocketClient(accepted);
			client.OnSend += (sender_, e_) => { if (null != OnClientSend) OnClientSend(sender_, e_); };
			client.OnError += (sender_, e_) => { if (null != OnClientError) OnClientError(sender_, e_); };
			// Removal takes the same lock as ClientListCopy and GetClient, so they never see the
			// list mid-change.
			client.OnClose += (sender_, e_) =>
			{
				lock (ClientList)
				{
					ClientList.Remove(client);
				}
				if (null != OnClientClose)
					OnClientClose(sender_, e_);
			};

			// Adding the client before OnAccept lets an accept handler already reach it through
			// GetClient or the send methods.
			lock (ClientList)
			{
				ClientList.Add(client);
			}
			if (null != OnAccept)
				OnAccept(this, new AsyncSocketAcceptEventArgs(client));

			// Last, so that what the client sends comes after OnAccept.
			client.OnReceive += (sender_, e_) => { if (null != OnClientReceive) OnClientReceive(sender_, e_); };

			Accept();
		}
	}
}
