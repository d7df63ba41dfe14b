using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ServerNet.Event;

namespace ServerNet.Impl
{
	/// <summary>
	/// A TCP client of either side: one that connects out, or one wrapped around a socket a server
	/// accepted. Receiving starts once the socket is connected and an OnReceive handler is there.
	/// With an EndPacket, received bytes are handed on one message at a time, each cut at the
	/// EndPacket; without one, as they arrive. Send may be called from any thread.
	/// </summary>
	public class AdvancedAsyncSocketClient : IAsyncSocketClient
	{
		public AdvancedAsyncSocketClient() : this(null, null)
		{
		}

		public AdvancedAsyncSocketClient(Socket client, byte[] endPacket)
		{
			ClientSocket = client;
			EndPacket = endPacket;
			ClientId = Guid.NewGuid().ToString();
			MemState = new DefaultAsyncStateObject(this);
		}

		private DefaultAsyncStateObject MemState;
		private List<byte> MemReceived = new List<byte>();
		private object MemSendLock = new object();
		private bool MemReceiving = false;
		private AsyncSocketReceiveEventHandler MemOnReceive;

		public event AsyncSocketConnectEventHandler OnConnect;
		public event AsyncSocketSendEventHandler OnSend;
		public event AsyncSocketCloseEventHandler OnClose;
		public event AsyncSocketErrorEventHandler OnError;

		public event AsyncSocketReceiveEventHandler OnReceive
		{
			add
			{
				MemOnReceive += value;
				StartReceive();
			}
			remove
			{
				MemOnReceive -= value;
			}
		}

		public Socket ClientSocket { get; private set; }
		public string ClientId { get; private set; }
		public bool IsConnected { get { Socket socket = ClientSocket; return null != socket && socket.Connected; } }
		public double CheckTimer { get; set; }
		public int CheckCount { get; set; }
		public byte[] EndPacket { get; set; }

		public void Connect(string hostIpAddress, int port)
		{
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			ClientSocket = socket;
			try
			{
				socket.BeginConnect(hostIpAddress, port, ConnectCallback, socket);
			}
			catch (Exception e)
			{
				Error(e);
			}
		}

		public void Send(byte[] sendByte)
		{
			Socket socket = ClientSocket;
			if (null == socket)
				return;

			try
			{
				// One frame goes out whole before another thread's frame starts.
				lock (MemSendLock)
				{
					int sent = 0;
					while (sent < sendByte.Length)
					{
						sent += socket.Send(sendByte, sent, sendByte.Length - sent, SocketFlags.None);
					}
				}
			}
			catch (Exception e)
			{
				Error(e);
				return;
			}

			if (null != OnSend)
				OnSend(this, new AsyncSocketSendEventArgs(sendByte.Length));
		}

		public void Close()
		{
			Socket socket;
			lock (MemSendLock)
			{
				socket = ClientSocket;
				ClientSocket = null;
			}
			if (null == socket)
				return;

			try
			{
				socket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
				// A socket that never connected, or the other side gone already.
			}
			socket.Close();

			if (null != OnClose)
				OnClose(this, new AsyncSocketConnectionEventArgs(this));
		}

		private void ConnectCallback(IAsyncResult result_)
		{
			try
			{
				((Socket)result_.AsyncState).EndConnect(result_);
			}
			catch (Exception e)
			{
				Error(e);
				return;
			}

			if (null != OnConnect)
				OnConnect(this, new AsyncSocketConnectionEventArgs(this));

			StartReceive();
		}

		private void StartReceive()
		{
			lock (MemState)
			{
				if (MemReceiving || null == MemOnReceive || false == IsConnected)
					return;
				MemReceiving = true;
			}
			Receive();
		}

		private void Receive()
		{
			Socket socket = ClientSocket;
			if (null == socket)
				return;

			try
			{
				socket.BeginReceive(MemState.ReceiveBuffer, 0, MemState.BufferSize, SocketFlags.None, ReceiveCallback, socket);
			}
			catch (Exception e)
			{
				Error(e);
			}
		}

		private void ReceiveCallback(IAsyncResult result_)
		{
			Socket socket = (Socket)result_.AsyncState;
			int size;
			try
			{
				size = socket.EndReceive(result_);
			}
			catch (Exception e)
			{
				// The socket closed here ends its pending receive this way too.
				if (socket == ClientSocket)
					Error(e);
				return;
			}

			// Zero bytes: the other side has closed the connection.
			if (0 >= size)
			{
				Close();
				return;
			}

			MemState.ReceivedSize = size;
			byte[] received = new byte[size];
			Array.Copy(MemState.ReceiveBuffer, received, size);

			if (null == EndPacket || 0 == EndPacket.Length)
			{
				Received(received);
			}
			else
			{
				MemReceived.AddRange(received);
				int end;
				while (0 <= (end = FindEndPacket()))
				{
					byte[] message = MemReceived.GetRange(0, end + EndPacket.Length).ToArray();
					MemReceived.RemoveRange(0, message.Length);
					Received(message);
				}
			}

			Receive();
		}

		private int FindEndPacket()
		{
			for (int i = 0; i + EndPacket.Length <= MemReceived.Count; i++)
			{
				int n = 0;
				while (n < EndPacket.Length && MemReceived[i + n] == EndPacket[n])
					n++;
				if (n == EndPacket.Length)
					return i;
			}
			return -1;
		}

		private void Received(byte[] received_)
		{
			AsyncSocketReceiveEventHandler handler = MemOnReceive;
			if (null != handler)
				handler(this, new AsyncSocketReceiveEventArgs(received_.Length, received_));
		}

		private void Error(Exception e_)
		{
			if (null != OnError)
				OnError(this, new AsyncSocketErrorEventArgs(e_));
			Close();
		}
	}
}
