using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using Code.Sqlite;
using HostStandIn;
using NetCommunicate;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Units and users of the current meeting (issue 10): UnitManagement and the screens it opens,
    /// driven through their own handlers against the stand-in host on 127.0.0.1.
    /// </summary>
    public class UnitsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "unitstests-" + Guid.NewGuid().ToString("N"));
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        private readonly MeetNode savedCurMeet = RootNodeSingle.GetInstance().CurMeet;
        private readonly MeetNode meet = new MeetNode();
        private readonly DigSqlite db;
        private Host host;
        private UnitManagement form;

        public UnitsTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            Control.CheckForIllegalCrossThreadCalls = false;
            Directory.CreateDirectory(dir);
            meet.TitleName = "单元会议";
            meet.Sqlite.Filename = Path.Combine(dir, "单元会议.db");
            root.CurMeet = meet;
            db = meet.Sqlite;
            db.CreateNewDataBase();
            db.AddPersonInfo(3, "代表", "张三", "男", 1, "中文", "汉", "一局", "一处", "主席", "", "", "", "", "", "", "", "", "", "", "", "");
            db.AddPersonInfo(26, "代表", "李四", "女", 1, "中文", "汉", "二局", "二处", "委员", "", "", "", "", "", "", "", "", "", "", "", "");
            db.insert_db();
            Common.TouchScreenManagementData.Clear();
            Common.SendDataList.Clear();
            // What MainForm's unit-management entry does before it opens the window.
            root.Reload_TouchScreenManagementData();
            UnitArt.Load();
        }

        public void Dispose()
        {
            form?.Dispose();
            foreach (MyNetClient client in meet.ClientList)
                client.SocketClose();
            host?.Stop();
            root.CurMeet = savedCurMeet;
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // ---- helpers ----

        /// <summary>
        /// Starts the stand-in host (units 1..30) on a free port and connects the meeting to it.
        /// </summary>
        private void Connect()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            host = new Host(Enumerable.Range(1, 30));
            host.Start(port);
            MyNetClient client = meet.GetClientByIdx(meet.CreateNetClient());
            client.Ip = "127.0.0.1";
            client.Port = port;
            client.SocketConnect();
            Assert.True(WaitFor(() => Common.ConnectionStatus));
        }

        private static bool WaitFor(Func<bool> done, int ms = 5000)
        {
            for (int t = 0; t < ms && !done(); t += 20)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        private List<string> Received()
        {
            lock (host.Received)
                return host.Received.ToList();
        }

        private bool HostGot(params string[] frames)
        {
            return WaitFor(() => frames.All(f => Received().Contains(f)));
        }

        private UnitManagement Open()
        {
            form = new UnitManagement { mRootNodeSingle = root };
            form.Show();
            return form;
        }

        private T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        private ListView Grid { get { return Get<ListView>(form, "listView_UserData"); } }

        private void Select(int row)
        {
            Grid.Items[row].Selected = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Runs action, closing (and collecting the text of) every message box it shows, also those
        /// its worker tasks show on their own threads.
        /// </summary>
        private static List<string> Messages(Action action, Func<bool> until = null)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) => CloseMessageBoxes(texts);
            timer.Start();
            action();
            WaitFor(() => { CloseMessageBoxes(texts); return until == null || until(); });
            timer.Dispose();
            return texts;
        }

        private static void CloseMessageBoxes(List<string> texts)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                if (box.IsDisposed || box.Tag != null) continue;
                box.Tag = "closed";
                lock (texts)
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                box.BeginInvoke(new Action(box.Close));
            }
        }

        private static string Disconnected { get { return LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"); } }

        // ---- jobs ----

        [Fact]
        public void UnitManagement_ListsTheMeetingsUnits_SelectingOneFillsItsControls()
        {
            Common.TouchScreenManagementData.First(t => t.MicID == 26).MicAvatar = 4;
            Common.TouchScreenManagementData.First(t => t.MicID == 26).MicNation = 40;
            Open();
            Assert.Equal(new[] { "3", "26" }, Grid.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal("二局", Grid.Items[1].SubItems[6].Text);

            Select(1);
            Assert.Equal("26", Get<Control>(form, "UserMicID").Text);
            Assert.Equal("李四", Get<Control>(form, "UserName").Text);
            Assert.Equal("4", Get<ComboBox>(form, "AvatarList").SelectedItem);
            Assert.Equal("138", Get<ComboBox>(form, "NationalList").SelectedItem);
            Assert.True(Get<Button>(form, "BtnOpenCurrentLogo").Enabled);
            Assert.False(Get<Button>(form, "BtnCloseCurrentLogo").Enabled);
        }

        [Fact]
        public void Apply_SendsTheUnitsNameAvatarAndCountry()
        {
            Connect();
            Open();
            Select(1);
            Get<ComboBox>(form, "AvatarList").SelectedIndex = 3;
            Get<ComboBox>(form, "NationalList").SelectedIndex = 39;
            Click(form, "btnApplied_Click");
            // 李四 in UTF-16: 674E 56DB
            Assert.True(HostGot("000C0600001A0328674E56DBFCFC"));
            TouchScreenManagement unit = Common.TouchScreenManagementData.First(t => t.MicID == 26);
            Assert.Equal(3, unit.MicAvatar);
            Assert.Equal(40, unit.MicNation);
        }

        [Fact]
        public void JobsWhileDisconnected_ShowTheNetworkMessage_AndSendNothing()
        {
            Open();
            Select(1);
            Assert.Equal(new[] { Disconnected }, Messages(() => Click(form, "btnApplied_Click")));
            Assert.Empty(Common.SendDataList);
        }
    }
}
