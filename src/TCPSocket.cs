using System;
using System.Net.Sockets;

namespace WF2KUtility
{
    /// <summary>
    /// The Modbus/TCP link to one module. The windows build their frames in SendBufer and read
    /// the reply from ReceiveBufer; TCP_connection is called by their reconnect thread.
    /// </summary>
    public class TCPSocket
    {
        private const int ModbusPort = 502;
        // A module that does not answer ends a blocking Receive with an exception after this time.
        private const int ReceiveTimeOut = 1000;

        public Socket TcpSocket;
        public bool bConnected = false;
        public bool DirectConfig = false;
        public byte[] SendBufer = new byte[255];
        public byte[] ReceiveBufer = new byte[256];

        /// <summary>
        /// Opens a new connection to the module at ip. A failed connect leaves bConnected false,
        /// so that the caller tries again later.
        /// </summary>
        public void TCP_connection(string ip)
        {
            if (TcpSocket != null)
            {
                TcpSocket.Close();
            }
            try
            {
                TcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                TcpSocket.ReceiveTimeout = ReceiveTimeOut;
                TcpSocket.Connect(ip, ModbusPort);
                bConnected = true;
            }
            catch (Exception)
            {
                bConnected = false;
            }
        }
    }
}
