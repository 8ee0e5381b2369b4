using System;
using System.Net;
using System.Net.Sockets;

namespace WF2KUtility
{
    /// <summary>
    /// Holds a UDP socket bound to a port on every address. Address reuse lets a second window
    /// bind the same port while the first one's socket is still open.
    /// </summary>
    public class TUdpSocketHoster
    {
        private Socket mSocket;

        public TUdpSocketHoster(int port)
        {
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            mSocket.Bind(new IPEndPoint(IPAddress.Any, port));
        }
    }
}
