using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using DrawTools;
using NetCommunicate;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// The host connection (NetCommunicate) against the host stand-in on 127.0.0.1:10166.
    /// </summary>
    public class NetTests : IDisposable
    {
        /// <summary>
        /// A page that records what the host's frames hand to it.
        /// </summary>
        private class Page : BDigForm
        {
            /// <summary>
            /// Each override records one formatted line. Add takes the list's lock so calls
            /// arriving together do not interleave.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            private void Add(string call) { lock (Calls) Calls.Add(call); }
            public override void OnMicAction(string hex) { Add("mic " + hex); }
            public override void OnMickFunction(string msg, int n) { Add("key " + msg + " " + n); }
            public override void OnUpdeStatis(int one, int two, int three, int four, int five) { Add(string.Format("stat {0} {1} {2} {3} {4}", one, two, three, four, five)); }
        }

        /// <summary>
        /// Counts WaterEvent calls; the tea test creates one before connecting and waits for the
        /// count to reach 1.
        /// </summary>
        private class TeaMain : BMainFrm
        {
            public int Water;
            public override void WaterEvent() { Water++; }
        }

        /// <summary>
        /// The root is a process-wide singleton, so each test's constructor overwrites its CurMeet
        /// with that test's own meeting.
        /// </summary>
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        private readonly MeetNode meet = new MeetNode { TitleName = "NetMeet" };
        private readonly Page page = new Page();
        private HostStandIn.Host host;

        public NetTests()
        {
            Role.SelfRole.getInstance().RoleString = "2/3/4/5/6/7/8/9";
            root.CurMeet = meet;
            meet.ListNodeAdd(page);
        }

        public void Dispose()
        {
            foreach (MyNetClient client in meet.ClientList)
                client.SocketClose();
            host?.Stop();
        }

        private void StartHost()
        {
            // Units 1 to 8 are served, which is why the serial-number test waits for eight
            // entries.
            host = new HostStandIn.Host(Enumerable.Range(1, 8));
            // The exception filter catches failures only while i < 50, so there are up to 51
            // attempts 200 ms apart; the 51st failure is thrown to the test.
            for (int i = 0; ; i++)
            {
                try { host.Start(HostStandIn.Host.DefaultPort); return; }
                catch (SocketException) when (i < 50) { Thread.Sleep(200); }
            }
        }

        /// <summary>
        /// Polls every 10 ms for up to ms (300 polls at the default 3000). The final done() is
        /// checked again, so a condition that turns true during the last sleep still passes.
        /// </summary>
        private static bool WaitFor(Func<bool> done, int ms = 3000)
        {
            for (int t = 0; t < ms && !done(); t += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        private DrawHost ConnectedHost()
        {
            StartHost();
            // ip must be set before DigConnect, which starts the connection to it.
            DrawHost drawHost = new DrawHost(0, 0, 0, 0, null);
            drawHost.ip = "127.0.0.1";
            drawHost.DigConnect(null);
            Assert.True(WaitFor(() => drawHost.ConState == DrawHost.ConnectState.Connect && host.ClientCount == 1));
            return drawHost;
        }

        private List<string> Received()
        {
            lock (host.Received) return host.Received.ToList();
        }

        [Fact]
        public void HostObject_ConnectsAndDisconnects()
        {
            DrawHost drawHost = ConnectedHost();
            Assert.True(meet.ExistConnecton());
            Assert.True(Common.ConnectionStatus);
            Assert.True(MyNetClient.isConnected2);

            drawHost.DigUnConnect();
            Assert.Equal(DrawHost.ConnectState.DisConnect, drawHost.ConState);
            Assert.False(meet.ExistConnecton());
            Assert.False(Common.ConnectionStatus);
            Assert.True(WaitFor(() => host.ClientCount == 0));
        }

        [Fact]
        public void HostObject_NothingListening_ReportedDisconnected()
        {
            DrawHost drawHost = new DrawHost(0, 0, 0, 0, null);
            drawHost.ip = "127.0.0.1";
            List<string> states = new List<string>();
            // Subscribing before DigConnect makes sure "Connecting" is caught. With nothing
            // listening, exactly two states are expected: Connecting, then DisConnect.
            meet.GetClientByIdx(drawHost.clientIndex).HostSetDialogEvent += (s, e) => { lock (states) states.Add(e.EventInfo); };
            drawHost.DigConnect(null);
            Assert.True(WaitFor(() => states.Count == 2));
            Assert.Equal(new[] { "Connecting", "DisConnect" }, states);
            Assert.Equal(DrawHost.ConnectState.DisConnect, drawHost.ConState);
            Assert.False(meet.ExistConnecton());
        }

        [Fact]
        public void SendHostConfigure_ReachesTheHostInOrder()
        {
            DrawHost drawHost = ConnectedHost();
            // With mustsign set, the meeting's IsVoteMuteSign is expected to be true after the
            // thirteen configuration frames.
            drawHost.mustsign = true;
            drawHost.SendHostConfigure();
            string[] expected =
            {
                ProtocolAssembly.EnableOpenMic, ProtocolAssembly.VotingSet("01"), ProtocolAssembly.ShowBoth, ProtocolAssembly.MicModeSet("01"),
                ProtocolAssembly.AgnfC("6"), ProtocolAssembly.AgnfC("2"), ProtocolAssembly.AgnfC("4"),
                ProtocolAssembly.ICServer, ProtocolAssembly.MikeRight("FFF", "B"), ProtocolAssembly.MikeRight("FFF", "9"),
                ProtocolAssembly.NoNeedICCard, ProtocolAssembly.CloseWaterServer, ProtocolAssembly.OpenSpeaker,
            };
            Assert.True(WaitFor(() => Received().Count == expected.Length));
            Assert.Equal(expected, Received());
            // Pins the literal value of one frame, so a change in how VotingSet builds it fails
            // here and not only as an order mismatch.
            Assert.Equal("0005003201FCFC", expected[1]);
            Assert.True(meet.IsVoteMuteSign);
        }

        [Fact]
        public void TurnID_HostReportsTheMicToThePage()
        {
            ConnectedHost();
            meet.SendAll(ProtocolAssembly.TurnID(3, true));
            Assert.True(WaitFor(() => page.Calls.Count == 1));
            Assert.Equal("mic 00070010000301FCFC", page.Calls[0]);
        }

        [Fact]
        public void Vote_ModeAndEnterInOneSend_KeysAndCountsReachThePage()
        {
            ConnectedHost();
            meet.SendAll(ProtocolAssembly.ElectionMode + ProtocolAssembly.EnterVoting);
            Assert.True(WaitFor(() => Received().Count == 2));
            // The two key presses should reach the page in order, followed by one statistics call
            // after CheckVoting.
            host.PressKey(2, 1);
            host.PressKey(5, 3);
            meet.SendAll(ProtocolAssembly.CheckVoting);
            Assert.True(WaitFor(() => page.Calls.Count == 3));
            Assert.Equal(new[] { "key 2 1", "key 5 3", "stat 1 0 1 0 0" }, page.Calls);
        }

        [Fact]
        public void SerialNumbers_RequestedFromTheRegistrationWindow_FillItsList()
        {
            ConnectedHost();
            using (UnitRegistrationUpgrade form = new UnitRegistrationUpgrade())
            {
                form.Show();
                // Finds the button by name through all nested controls; Single fails unless
                // exactly one matches.
                form.Controls.Find("Btn_GetCode", true).OfType<Button>().Single().PerformClick();
                Assert.True(WaitFor(() => form.UnitRegistrationList.Count == 8));
                UnitRegistrationUpgrade.UnitRegistrationClass unit = form.UnitRegistrationList.Single(u => u.mUnitID == 0x7);
                Assert.StartsWith("000B0507070000FF", unit.mSER);
            }
        }

        [Fact]
        public void TeaRequest_ListedRaisedAndHandedToTheMainWindow()
        {
            // The main window exists before the tea call, so its WaterEvent can be counted.
            TeaMain main = new TeaMain();
            ConnectedHost();
            MyNetClient client = meet.ClientList[0];
            List<string> messages = new List<string>();
            // Subscribed before CallTea so the message for unit 5 is captured.
            client.MessageEvent += (s, e) => messages.Add(e.EventInfo);
            host.CallTea(5);
            Assert.True(WaitFor(() => main.Water == 1));
            Assert.Equal(new[] { "5" }, client.WaterMsgLisg);
            Assert.Equal(new[] { "5" }, messages);
            int cancelled = 0;
            // Subscribed after the call, so only the cancellation is counted; it also empties
            // WaterMsgLisg.
            client.CancelWaterEvent += (s, e) => cancelled++;
            host.CancelTea(5);
            Assert.True(WaitFor(() => cancelled == 1));
            Assert.Empty(client.WaterMsgLisg);
        }

        /// <summary>
        /// Does action and waits for the message box that its worker task shows; closes it and returns its text.
        /// </summary>
        private static string MessageAfter(Action action)
        {
            string text = null;
            // The answer is registered before the action runs, so the box is caught however soon
            // it opens. The handler reads the private text field by reflection and then closes the
            // box.
            Modal.Answer(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.Close();
            });
            action();
            // Allows 8000 ms, longer than the default wait, for the worker task to finish and show
            // the box.
            Assert.True(WaitFor(() => text != null, 8000));
            return text;
        }

        [Fact]
        public void UnitManagement_BatchLoginCheck_SendsEachFrameAfterTheLastWasAcknowledged()
        {
            ConnectedHost();
            // Clears the shared static list so only units 3 and 26 (0x1A) are present. Their ids
            // appear in the two expected frames.
            Common.TouchScreenManagementData.Clear();
            Common.TouchScreenManagementData.Add(new TouchScreenManagement { MicID = 3 });
            Common.TouchScreenManagementData.Add(new TouchScreenManagement { MicID = 26 });
            UnitArt.Load();
            using (UnitManagement form = new UnitManagement { mRootNodeSingle = root })
            {
                form.Show();
                // Checks every row so both units take part in the batch.
                foreach (ListViewItem row in ((ListView)form.Controls.Find("listView_UserData", true)[0]).Items)
                    row.Checked = true;
                Assert.Equal(LanguageSwitching.ObtainTranslation("操作执行完成!"),
                    MessageAfter(form.Controls.Find("EnterLogin_s", true).OfType<Button>().Single().PerformClick));
            }
            // The last frame is only queued when the form reports completion: the send loop sends it next.
            Assert.True(WaitFor(() => Received().Count == 2));
            Assert.Equal(new[] { "0006002E0003FCFC", "0006002E001AFCFC" }, Received());
            // After the batch, every unit's LoginSwitch is expected to be 1.
            Assert.All(Common.TouchScreenManagementData, unit => Assert.Equal(1, unit.LoginSwitch));
        }
    }
}
