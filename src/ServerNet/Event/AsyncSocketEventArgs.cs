/*
 * Immutable event payloads for asynchronous socket events: received bytes with their count, a sent
 * byte count, the connected client or server, a caught exception, and an accepted client.
 */
using System;

namespace ServerNet.Event {
    public class AsyncSocketReceiveEventArgs : EventArgs {
        /// <summary>
        /// The array is stored as passed, with no copy or trim to receiveByteSize.
        /// </summary>
        public AsyncSocketReceiveEventArgs(int receiveByteSize, byte[] receiveByte) {
            ReceiveByteSize = receiveByteSize;
            ReceiveByte = receiveByte;
        }
        public int ReceiveByteSize { get; private set; }
        public byte[] ReceiveByte { get; private set; }
    }

    public class AsyncSocketSendEventArgs : EventArgs {
        public AsyncSocketSendEventArgs(int sendBytes) {
            SendBytes = sendBytes;
        }
        public int SendBytes { get; private set; }
    }

    public class AsyncSocketConnectionEventArgs : EventArgs {
        /// <summary>
        /// Each constructor sets only one of the two properties and leaves the other null, so a
        /// handler must check which side it received.
        /// </summary>
        public AsyncSocketConnectionEventArgs(IAsyncSocketClient client) {
            ClientSocket = client;
        }

        public AsyncSocketConnectionEventArgs(IAsyncSocketServer server) {
            ServerSocket = server;
        }

        public IAsyncSocketClient ClientSocket { get; private set; }
        public IAsyncSocketServer ServerSocket { get; private set; }
    }

    public class AsyncSocketErrorEventArgs : EventArgs {
        public AsyncSocketErrorEventArgs(Exception exception) {
            AsyncSocketException = exception;
        }
        public Exception AsyncSocketException { get; private set; }
    }

    public class AsyncSocketAcceptEventArgs : EventArgs {
        public AsyncSocketAcceptEventArgs(IAsyncSocketClient client) {
            ClientSocket = client;
        }
        public IAsyncSocketClient ClientSocket { get; private set; }
    }
}
