// Stand-in for the vendor's UART_NET serial library, which these machines do not have. It holds
// only the members that WF2KUtility calls, and does real serial I/O: port COMn is the device
// named by the environment variable COMn (a socat pseudo-terminal, say), else /dev/ttyS(n-1).
// The device is opened as unbuffered FileStreams, since Mono's SerialPort cannot open a
// pseudo-terminal: one for the reader thread and one for writing, as a Mono FileStream read by one
// thread while another writes to it can lose the write's buffer and spin. The line settings are
// left as the device has them (set them with stty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace UART_NET
{
    public static class UART
    {
        private class ComPort
        {
            public FileStream Input;
            public FileStream Output;
            public Thread Reader;
            public Queue<byte> Received = new Queue<byte>();
            public volatile bool Closing;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        private const short POLLIN = 1;

        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref PollFd fds, uint nfds, int timeout);

        private static readonly Dictionary<byte, ComPort> Ports = new Dictionary<byte, ComPort>();

        /// <summary>
        /// 0 when the port is closed, 1 when it is open.
        /// </summary>
        public static ushort Get_Com_Status(byte port)
        {
            lock (Ports)
            {
                return (ushort)(Ports.ContainsKey(port) ? 1 : 0);
            }
        }

        /// <summary>
        /// Opens the port; 0 on success, 1 when it is already open or cannot be opened.
        /// </summary>
        public static ushort Open_Com(byte port, int baudRate, int dataBits, int parity, int stopBits)
        {
            string path = Environment.GetEnvironmentVariable("COM" + port) ?? "/dev/ttyS" + (port - 1);
            ComPort com = new ComPort();

            lock (Ports)
            {
                if (Ports.ContainsKey(port))
                {
                    return 1;
                }
                try
                {
                    com.Input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                    com.Output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                }
                catch (Exception)
                {
                    return 1;
                }
                Ports[port] = com;
            }
            com.Reader = new Thread(() => ReadPort(com));
            com.Reader.IsBackground = true;
            com.Reader.Start();
            return 0;
        }

        /// <summary>
        /// Waits for data with poll, so that Close_Com can stop the thread: a blocked Read on a
        /// terminal does not return when the stream is closed.
        /// </summary>
        private static void ReadPort(ComPort com)
        {
            byte[] buffer = new byte[256];
            PollFd fd = new PollFd();
            fd.fd = com.Input.SafeFileHandle.DangerousGetHandle().ToInt32();
            fd.events = POLLIN;

            try
            {
                while (!com.Closing)
                {
                    if (poll(ref fd, 1, 100) <= 0)
                    {
                        continue;
                    }
                    int n = com.Input.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    lock (com.Received)
                    {
                        for (int i = 0; i < n; i++)
                        {
                            com.Received.Enqueue(buffer[i]);
                        }
                        Monitor.PulseAll(com.Received);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static ComPort Find(byte port)
        {
            lock (Ports)
            {
                ComPort com;
                Ports.TryGetValue(port, out com);
                return com;
            }
        }

        /// <summary>
        /// Writes length bytes of buffer; returns the number of bytes sent, 0 on failure.
        /// </summary>
        public static ushort Send_Binary(byte port, byte[] buffer, int length)
        {
            ComPort com = Find(port);
            if (com == null)
            {
                return 0;
            }
            try
            {
                com.Output.Write(buffer, 0, length);
                com.Output.Flush();
                return (ushort)length;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Waits up to timeout ms for count bytes and copies what came into buffer; received is
        /// set to how many. Returns 0 when all count bytes came, 1 otherwise.
        /// </summary>
        public static ushort Receive_Binary(byte port, byte[] buffer, int timeout, int count, ref ushort received)
        {
            ComPort com = Find(port);
            received = 0;
            if (com == null)
            {
                return 1;
            }
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            lock (com.Received)
            {
                while (received < count)
                {
                    if (com.Received.Count > 0)
                    {
                        buffer[received++] = com.Received.Dequeue();
                        continue;
                    }
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        break;
                    }
                    Monitor.Wait(com.Received, left);
                }
            }
            return (ushort)(received == count ? 0 : 1);
        }

        public static void Close_Com(byte port)
        {
            ComPort com;
            lock (Ports)
            {
                if (!Ports.TryGetValue(port, out com))
                {
                    return;
                }
                Ports.Remove(port);
            }
            com.Closing = true;
            com.Reader.Join();
            com.Input.Close();
            com.Output.Close();
        }
    }
}
