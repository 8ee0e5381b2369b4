// Command line of the module stand-in (see ModbusSlave.cs):
//   WFDevice.exe [--tcp ADDRESS:PORT] [--rtu ADDRESS:PORT] [--set TABLE:ADDRESS=VALUE]...
// Modbus/TCP listens on 127.0.0.1:502 unless --tcp names another end point; the RTU interface
// runs only with --rtu.
using System;
using System.Net;
using System.Threading;

namespace WFDevice
{
    static class Program
    {
        static int Main(string[] args)
        {
            ModbusSlave slave = new ModbusSlave();
            string tcp = "127.0.0.1:502";
            string rtu = null;

            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : "";
                    switch (args[i])
                    {
                        case "--tcp": tcp = value; i++; break;
                        case "--rtu": rtu = value; i++; break;
                        case "--set": slave.Set(value); i++; break;
                        default: throw new ArgumentException("unknown argument " + args[i]);
                    }
                }
                slave.StartTcp(EndPoint(tcp));
                Console.WriteLine("Modbus/TCP on " + tcp);
                if (rtu != null)
                {
                    slave.StartRtu(EndPoint(rtu));
                    Console.WriteLine("Modbus RTU over TCP on " + rtu);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: WFDevice.exe [--tcp ADDRESS:PORT] [--rtu ADDRESS:PORT] [--set TABLE:ADDRESS=VALUE]...");
                return 1;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static IPEndPoint EndPoint(string text)
        {
            int colon = text.LastIndexOf(':');
            return new IPEndPoint(IPAddress.Parse(text.Substring(0, colon)), int.Parse(text.Substring(colon + 1)));
        }
    }
}
