// Stand-in for a WF-2026, WF-2042 or WF-2051 Wi-Fi I/O module, which these machines do not have.
// It is a plain Modbus slave, not a model of the module's firmware: four tables over all
// addresses, zero at start, shared by every connection of both interfaces. Modbus/TCP reads
// requests from the stream one after another; the RTU interface takes raw RTU frames with CRC
// over a TCP connection (a socat pseudo-terminal turns it into a serial line). Every request is
// printed as one line to Output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WF2KUtility;

namespace WFDevice
{
    public class ModbusSlave
    {
        public readonly bool[] Coils = new bool[65536];
        public readonly bool[] DiscreteInputs = new bool[65536];
        public readonly ushort[] HoldingRegisters = new ushort[65536];
        public readonly ushort[] InputRegisters = new ushort[65536];
        public TextWriter Output = Console.Out;

        private readonly List<Socket> sockets = new List<Socket>();
        private readonly Crc16 crc16 = new Crc16();

        /// <summary>
        /// Sets one entry from a --set argument: TABLE:ADDRESS=VALUE, TABLE co, di, hr or ir,
        /// numbers decimal or 0x hex.
        /// </summary>
        public void Set(string assignment)
        {
            string[] parts = assignment.Split(':', '=');
            if (parts.Length != 3)
            {
                throw new ArgumentException("expected TABLE:ADDRESS=VALUE, got " + assignment);
            }
            int address = ParseNumber(parts[1]);
            int value = ParseNumber(parts[2]);
            lock (this)
            {
                switch (parts[0])
                {
                    case "co": Coils[address] = value != 0; break;
                    case "di": DiscreteInputs[address] = value != 0; break;
                    case "hr": HoldingRegisters[address] = (ushort)value; break;
                    case "ir": InputRegisters[address] = (ushort)value; break;
                    default: throw new ArgumentException("unknown table " + parts[0]);
                }
            }
        }

        private static int ParseNumber(string text)
        {
            return text.StartsWith("0x") ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
        }

        public void StartTcp(IPEndPoint endPoint)
        {
            Listen(endPoint, ServeTcp);
        }

        public void StartRtu(IPEndPoint endPoint)
        {
            Listen(endPoint, ServeRtu);
        }

        /// <summary>
        /// Closes the listeners and every connection.
        /// </summary>
        public void Stop()
        {
            lock (sockets)
            {
                foreach (Socket socket in sockets)
                {
                    socket.Close();
                }
                sockets.Clear();
            }
        }

        private void Listen(IPEndPoint endPoint, Action<Socket> serve)
        {
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Bind(endPoint);
            listener.Listen(8);
            Track(listener);
            Run(() =>
            {
                while (true)
                {
                    Socket client = listener.Accept();
                    Track(client);
                    Run(() => serve(client));
                }
            });
        }

        private void Track(Socket socket)
        {
            lock (sockets)
            {
                sockets.Add(socket);
            }
        }

        private static void Run(Action action)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception)
                {
                    // The socket was closed by Stop or by the peer.
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Reads the connection as a stream of requests: each is the 6-byte header, then as many
        /// bytes as its length field says. The reply echoes the header's ids and the unit id. A
        /// header whose length is under 2 is no request: the stream is broken and the connection
        /// is closed.
        /// </summary>
        private void ServeTcp(Socket client)
        {
            List<byte> received = new List<byte>();
            byte[] chunk = new byte[1024];
            int n;
            while ((n = client.Receive(chunk)) > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    received.Add(chunk[i]);
                }
                while (received.Count >= 6)
                {
                    int length = (received[4] << 8) | received[5];
                    if (length < 2)
                    {
                        Print("TCP broken stream, connection closed: " + BitConverter.ToString(received.GetRange(0, 6).ToArray()));
                        client.Close();
                        return;
                    }
                    if (received.Count < 6 + length)
                    {
                        break;
                    }
                    byte[] request = received.GetRange(0, 6 + length).ToArray();
                    received.RemoveRange(0, 6 + length);
                    byte[] pdu = new byte[length - 1];
                    Array.Copy(request, 7, pdu, 0, pdu.Length);
                    byte[] answer = Process("TCP", request[6], pdu);

                    byte[] reply = new byte[7 + answer.Length];
                    Array.Copy(request, 0, reply, 0, 4);
                    reply[4] = (byte)((answer.Length + 1) >> 8);
                    reply[5] = (byte)(answer.Length + 1);
                    reply[6] = request[6];
                    Array.Copy(answer, 0, reply, 7, answer.Length);
                    client.Send(reply);
                }
            }
            client.Close();
        }

        /// <summary>
        /// Collects bytes until a whole RTU request is there; its size follows from the function
        /// code. A frame whose CRC fails is dropped without a reply, as on a serial line.
        /// </summary>
        private void ServeRtu(Socket client)
        {
            List<byte> received = new List<byte>();
            byte[] chunk = new byte[1024];
            int n;
            while ((n = client.Receive(chunk)) > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    received.Add(chunk[i]);
                }
                while (received.Count >= 2)
                {
                    int size;
                    byte fc = received[1];
                    if (fc >= 1 && fc <= 5)
                    {
                        size = 8;
                    }
                    else if ((fc == 15 || fc == 16) && received.Count >= 7)
                    {
                        size = 9 + received[6];
                    }
                    else if (fc == 15 || fc == 16)
                    {
                        break;
                    }
                    else
                    {
                        size = received.Count;
                    }
                    if (received.Count < size)
                    {
                        break;
                    }
                    byte[] frame = received.GetRange(0, size).ToArray();
                    received.RemoveRange(0, size);

                    ushort crc = crc16.Start(frame, 0, size - 2);
                    if (frame[size - 2] != (byte)crc || frame[size - 1] != (byte)(crc >> 8))
                    {
                        Print("RTU CRC error, frame dropped: " + BitConverter.ToString(frame));
                        continue;
                    }
                    byte[] pdu = new byte[size - 3];
                    Array.Copy(frame, 1, pdu, 0, pdu.Length);
                    byte[] answer = Process("RTU", frame[0], pdu);

                    byte[] reply = new byte[answer.Length + 3];
                    reply[0] = frame[0];
                    Array.Copy(answer, 0, reply, 1, answer.Length);
                    crc = crc16.Start(reply, 0, reply.Length - 2);
                    reply[reply.Length - 2] = (byte)crc;
                    reply[reply.Length - 1] = (byte)(crc >> 8);
                    client.Send(reply);
                }
            }
            client.Close();
        }

        private void Print(string line)
        {
            lock (Output)
            {
                Output.WriteLine(line);
                Output.Flush();
            }
        }

        /// <summary>
        /// Carries out one request (function code and data) and returns the reply's function code
        /// and data, or an exception reply: 1 for a function it does not know, 2 for addresses
        /// past the end of a table, 3 for a request too short or a coil value other than
        /// 0xFF00 or 0.
        /// </summary>
        public byte[] Process(string iface, byte unit, byte[] pdu)
        {
            byte fc = pdu[0];
            int address = pdu.Length >= 3 ? (pdu[1] << 8) | pdu[2] : 0;
            int count = pdu.Length >= 5 ? (pdu[3] << 8) | pdu[4] : 0;
            string line = iface + " unit=" + unit + " fc=" + fc + " addr=0x" + address.ToString("X4");
            List<byte> data = new List<byte>();
            List<string> values = new List<string>();
            byte error = 0;

            lock (this)
            {
                if (fc < 1 || (fc > 5 && fc != 15 && fc != 16))
                {
                    error = 1;
                }
                else if (pdu.Length < 5)
                {
                    error = 3;
                }
                else if (fc == 1 || fc == 2)
                {
                    bool[] table = fc == 1 ? Coils : DiscreteInputs;
                    error = Check(address, count);
                    if (error == 0)
                    {
                        data.Add((byte)((count + 7) / 8));
                        for (int i = 0; i < count; i += 8)
                        {
                            byte bits = 0;
                            for (int k = 0; k < 8 && i + k < count; k++)
                            {
                                if (table[address + i + k])
                                {
                                    bits |= (byte)(1 << k);
                                }
                            }
                            data.Add(bits);
                        }
                    }
                }
                else if (fc == 3 || fc == 4)
                {
                    ushort[] table = fc == 3 ? HoldingRegisters : InputRegisters;
                    error = Check(address, count);
                    if (error == 0)
                    {
                        data.Add((byte)(count * 2));
                        for (int i = 0; i < count; i++)
                        {
                            data.Add((byte)(table[address + i] >> 8));
                            data.Add((byte)table[address + i]);
                        }
                    }
                }
                else if (fc == 5)
                {
                    if (count != 0xFF00 && count != 0)
                    {
                        error = 3;
                    }
                    else
                    {
                        Coils[address] = count == 0xFF00;
                        values.Add(count == 0xFF00 ? "1" : "0");
                        data.AddRange(new byte[] { pdu[1], pdu[2], pdu[3], pdu[4] });
                    }
                    count = 1;
                }
                else
                {
                    // 15 and 16: the byte count at pdu[5] must be the one the quantity needs, two
                    // bytes a register or one bit a coil, and that much data must follow.
                    int bytes = pdu.Length >= 6 ? pdu[5] : 0;
                    error = pdu.Length < 6 + bytes || bytes != (fc == 16 ? 2 * count : (count + 7) / 8) ? (byte)3 : Check(address, count);
                    for (int i = 0; error == 0 && i < count; i++)
                    {
                        if (fc == 15)
                        {
                            Coils[address + i] = (pdu[6 + i / 8] & (1 << (i % 8))) != 0;
                            values.Add(Coils[address + i] ? "1" : "0");
                        }
                        else
                        {
                            HoldingRegisters[address + i] = (ushort)((pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i]);
                            values.Add("0x" + HoldingRegisters[address + i].ToString("X4"));
                        }
                    }
                    data.AddRange(new byte[] { pdu[1], pdu[2], pdu[3], pdu[4] });
                }
            }

            line += " count=" + count;
            if (values.Count > 0)
            {
                line += " values=" + string.Join(" ", values);
            }
            if (error != 0)
            {
                Print(line + " exception=" + error);
                return new byte[] { (byte)(fc | 0x80), error };
            }
            Print(line);
            data.Insert(0, fc);
            return data.ToArray();
        }

        private static byte Check(int address, int count)
        {
            return (byte)(count < 1 || address + count > 65536 ? 2 : 0);
        }
    }
}
