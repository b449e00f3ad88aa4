// Stand-in for the conference host unit (the device DrawHost connects to on TCP port 10166) and the
// delegate units wired to it. It speaks the frames of NetCommunicate.ProtocolAssembly
// (LLLL CMD data FCFC, hex on the wire as bytes): it acknowledges every command, switches unit
// microphones and reports them, collects vote keys and sign-ins while a session is open and
// reports the counts when the session ends, and answers the serial-number and registration
// requests of the units. What delegates do at their units (press a key, sign in, ask to speak,
// call for tea, a fault) is driven through the public methods (tests, or the console in Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace HostStandIn
{
    public class Host
    {
        public const int DefaultPort = 10166;

        private class Unit
        {
            public int Id;
            public bool Mic;
            public bool Waiting;
            public bool Signed;
            public int Key;
            public int Serial;
        }

        private readonly Dictionary<int, Unit> units = new Dictionary<int, Unit>();
        private readonly List<NetworkStream> clients = new List<NetworkStream>();
        private TcpListener listener;
        private bool voting;
        private bool signing;
        private int expected;

        /// <summary>
        /// Every frame received from the program, in order.
        /// </summary>
        public readonly List<string> Received = new List<string>();

        /// <summary>
        /// Called with each frame received (after it is logged).
        /// </summary>
        public Action<string> OnReceived;

        public Host(IEnumerable<int> unitIds)
        {
            foreach (int id in unitIds)
                units[id] = new Unit { Id = id, Serial = (int)((id * 2654435761L) & 0xFFFFFF) };
        }

        public void Start(int port = DefaultPort)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (NetworkStream s in clients)
                    s.Close();
                clients.Clear();
            }
        }

        public int ClientCount { get { lock (clients) return clients.Count; } }

        // ---- what delegates do at their units ----

        /// <summary>A delegate presses vote key 1..5; counted only while a vote is open.</summary>
        public void PressKey(int id, int key)
        {
            lock (this)
            {
                Unit u = Find(id);
                if (u == null || !voting)
                    return;
                u.Key = key;
                Send(Frame("0021", Hex(id, 4) + Hex(key, 2)));
            }
        }

        /// <summary>A delegate signs in; counted only while sign-in is open.</summary>
        public void SignIn(int id)
        {
            lock (this)
            {
                Unit u = Find(id);
                if (u == null || !signing || u.Signed)
                    return;
                u.Signed = true;
                Send(Frame("0016", Hex(id, 4) + "01"));
            }
        }

        /// <summary>A delegate presses the speak key: the request waits for the chair.</summary>
        public void RequestSpeak(int id)
        {
            lock (this)
            {
                Unit u = Find(id);
                if (u == null || u.Mic)
                    return;
                u.Waiting = true;
                Send(Frame("0011", Hex(id, 4) + "01"));
            }
        }

        public void CallTea(int id)
        {
            if (Find(id) != null)
                Send(Frame("0042", Hex(id, 4)));
        }

        public void CancelTea(int id)
        {
            if (Find(id) != null)
                Send(Frame("0043", Hex(id, 4)));
        }

        public void SetFault(int id, bool fault)
        {
            if (Find(id) != null)
                Send(Frame("0015", Hex(id, 4) + (fault ? "01" : "00")));
        }

        public void SetOnline(int id, bool online)
        {
            if (Find(id) != null)
                Send(Frame("0014", Hex(id, 4) + (online ? "01" : "00")));
        }

        /// <summary>The host's audio levels, one 0..15 step per channel.</summary>
        public void SendLevels(int[] levels)
        {
            Send(Frame("0050", string.Concat(levels.Select(v => Hex(v, 2)))));
        }

        // ---- the program's commands ----

        private void Handle(string frame)
        {
            lock (Received)
                Received.Add(frame);
            OnReceived?.Invoke(frame);
            string cmd = frame.Substring(4, 4);
            Send(Frame("0001", cmd));
            int id = frame.Length >= 12 ? Convert.ToInt32(frame.Substring(8, 4), 16) : 0;
            bool on = frame.Length >= 14 && frame.Substring(12, 2) == "01";
            Unit u = Find(id);
            switch (cmd)
            {
                case "0010": // TurnID
                    if (u != null)
                    {
                        u.Mic = on;
                        u.Waiting = false;
                        Send(Frame("0010", Hex(id, 4) + (on ? "01" : "00")));
                    }
                    break;
                case "0011": // WaitUnitOpenMic: accept or refuse a waiting request
                    if (u != null && u.Waiting)
                    {
                        u.Waiting = false;
                        Send(Frame("0011", Hex(id, 4) + "00"));
                        if (on)
                        {
                            u.Mic = true;
                            Send(Frame("0010", Hex(id, 4) + "01"));
                        }
                    }
                    break;
                case "0021": // EnterVoting
                    voting = true;
                    foreach (Unit each in units.Values)
                        each.Key = 0;
                    break;
                case "0022": // CheckVoting: the counts of keys 1..5
                    voting = false;
                    Send(Frame("0022", string.Concat(Enumerable.Range(1, 5).Select(k => Hex(units.Values.Count(each => each.Key == k), 4)))));
                    break;
                case "0023": // QuitVoting
                    voting = false;
                    break;
                case "0024": // EnterSign: expected attendance
                    signing = true;
                    expected = id;
                    foreach (Unit each in units.Values)
                        each.Signed = false;
                    break;
                case "0025": // EndSign: signed and expected
                    signing = false;
                    Send(Frame("0025", Hex(units.Values.Count(each => each.Signed), 4) + Hex(expected, 4)));
                    break;
                case "0500": // unit functions: 07 serial numbers, 05 registration
                    string sub = frame.Substring(12, 2);
                    foreach (Unit each in units.Values.Where(each => id == 0xFFFF || each.Id == id))
                    {
                        string address = Hex(each.Id, 3);
                        address = address.Substring(0, 1) + "5" + address.Substring(1);
                        if (sub == "07")
                            Send(Frame(address, "07" + "0000FF" + Hex(each.Serial, 6)));
                        else if (sub == "05")
                            Send(Frame(address, "05" + (frame.Length == 40 ? "110000" : "1100FF")));
                    }
                    break;
            }
        }

        // ---- frames and connections ----

        private Unit Find(int id)
        {
            Unit u;
            return units.TryGetValue(id, out u) ? u : null;
        }

        private static string Hex(int value, int digits)
        {
            return value.ToString("X" + digits);
        }

        private static string Frame(string cmd, string data)
        {
            string body = cmd + data + "FCFC";
            return Hex(body.Length / 2, 4) + body;
        }

        private void Send(string frame)
        {
            byte[] bytes = Enumerable.Range(0, frame.Length / 2).Select(i => Convert.ToByte(frame.Substring(i * 2, 2), 16)).ToArray();
            lock (clients)
            {
                foreach (NetworkStream s in clients.ToArray())
                {
                    try
                    {
                        s.Write(bytes, 0, bytes.Length);
                    }
                    catch (IOException)
                    {
                        clients.Remove(s);
                    }
                }
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    lock (clients)
                        clients.Add(stream);
                    new Thread(() => ReadLoop(stream)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private void ReadLoop(NetworkStream stream)
        {
            List<byte> pending = new List<byte>();
            byte[] buffer = new byte[4096];
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.AddRange(buffer.Take(n));
                    while (pending.Count >= 2 && pending.Count >= ((pending[0] << 8) | pending[1]) + 2)
                    {
                        int size = ((pending[0] << 8) | pending[1]) + 2;
                        string frame = BitConverter.ToString(pending.Take(size).ToArray()).Replace("-", "");
                        pending.RemoveRange(0, size);
                        lock (this)
                            Handle(frame);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
            lock (clients)
                clients.Remove(stream);
        }
    }
}
