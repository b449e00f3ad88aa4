// Console front of the host stand-in (see Host.cs): listens on 127.0.0.1, prints what the program
// sends, and lets the operator act for the delegates. Usage: mono HostStandIn.exe [port] [units]
using System;
using System.Linq;
using System.Threading;

namespace HostStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Host.DefaultPort;
            int count = args.Length > 1 ? int.Parse(args[1]) : 8;
            Host host = new Host(Enumerable.Range(1, count));
            host.OnReceived = frame => Console.WriteLine("<- " + frame);
            host.Start(port);
            Console.WriteLine("Host stand-in on 127.0.0.1:{0}, units 1..{1}", port, count);
            Console.WriteLine("Commands: key ID N | sign ID | request ID | tea ID | teacancel ID | fault ID 0/1 | online ID 0/1 | levels V V ... | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0)
                    continue;
                int[] n = w.Skip(1).Select(int.Parse).ToArray();
                switch (w[0])
                {
                    case "key": host.PressKey(n[0], n[1]); break;
                    case "sign": host.SignIn(n[0]); break;
                    case "request": host.RequestSpeak(n[0]); break;
                    case "tea": host.CallTea(n[0]); break;
                    case "teacancel": host.CancelTea(n[0]); break;
                    case "fault": host.SetFault(n[0], n[1] == 1); break;
                    case "online": host.SetOnline(n[0], n[1] == 1); break;
                    case "levels": host.SendLevels(n); break;
                    case "quit": host.Stop(); return;
                    default: Console.WriteLine("?"); break;
                }
            }
            // No console input (started in the background): keep serving.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
