/*
 * Tests unit and user management for the current meeting against a Host that listens on a loopback
 * port and records every frame it receives. Each test instance builds a fresh SQLite meeting
 * database in its own temporary folder, holding persons 3 and 26. It makes that meeting current,
 * empties Common's shared unit and send lists and reloads unit data. Dispose closes the clients,
 * stops the host, puts back the previous meeting and deletes the folder. Ui drives the forms by
 * reflection: Get reads private fields, Click calls handlers, Messages and Reply catch message
 * boxes, and Answer and ChooseFile register answers for dialogs the code opens itself. Network
 * tests call Connect, then compare the hex frames the host recorded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
using static CaldeLio.Tests.Ui;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Units and users of the current meeting: UnitManagement and the screens it opens,
    /// driven through their own handlers against the stand-in host on 127.0.0.1.
    /// </summary>
    public class UnitsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// database file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "unitstests-" + Guid.NewGuid().ToString("N"));
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        /// <summary>
        /// Captured when the instance is built and restored in Dispose, because CurMeet lives on
        /// the shared singleton.
        /// </summary>
        private readonly MeetNode savedCurMeet = RootNodeSingle.GetInstance().CurMeet;
        private readonly MeetNode meet = new MeetNode();
        private readonly DigSqlite db;
        private Host host;
        private UnitManagement form;

        public UnitsTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            // Turns off WinForms' cross-thread check, so the code's worker threads can touch
            // controls without an InvalidOperationException.
            Control.CheckForIllegalCrossThreadCalls = false;
            Directory.CreateDirectory(dir);
            meet.TitleName = "单元会议";
            meet.Sqlite.Filename = Path.Combine(dir, "单元会议.db");
            root.CurMeet = meet;
            db = meet.Sqlite;
            db.CreateNewDataBase();
            // Persons 3 and 26 appear in the grid in that order, so row 0 is unit 3 and row 1 is
            // unit 26 in the tests below.
            db.AddPersonInfo(3, "代表", "张三", "男", 1, "中文", "汉", "一局", "一处", "主席", "", "", "", "", "", "", "", "", "", "", "", "");
            db.AddPersonInfo(26, "代表", "李四", "女", 1, "中文", "汉", "二局", "二处", "委员", "", "", "", "", "", "", "", "", "", "", "", "");
            db.insert_db();
            // Emptying these static lists first keeps units and queued frames from a previous test
            // out of the reload.
            Common.TouchScreenManagementData.Clear();
            Common.SendDataList.Clear();
            // What MainForm's unit-management entry does before it opens the window.
            root.Reload_TouchScreenManagementData();
            UnitArt.Load();
        }

        public void Dispose()
        {
            // Disposes only the form that Open created. Tests that build other windows dispose
            // them themselves.
            form?.Dispose();
            // Closes every client of this meeting, including the one Connect added.
            foreach (MyNetClient client in meet.ClientList)
                client.SocketClose();
            host?.Stop();
            root.CurMeet = savedCurMeet;
            // Releases pooled SQLite connections that would keep the database file open. An
            // IOException on delete is swallowed and leaves the folder behind.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // ---- helpers ----

        /// <summary>
        /// Starts the stand-in host (these units, or 1..30) on a free port and connects the meeting to it.
        /// </summary>
        private void Connect(params int[] units)
        {
            // A connection of an earlier test still closing would take frames off the shared queue.
            Assert.True(WaitFor(() => !Common.ConnectionStatus));
            // Binding to port 0 makes the OS pick a free port. Stopping the probe releases it so
            // the host can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Without arguments the host serves units 1 to 30.
            host = new Host(units.Length > 0 ? units : Enumerable.Range(1, 30));
            host.Start(port);
            // CreateNetClient returns an index, and the client object is fetched by that index to
            // set its address and connect it.
            MyNetClient client = meet.GetClientByIdx(meet.CreateNetClient());
            client.Ip = "127.0.0.1";
            client.Port = port;
            client.SocketConnect();
            Assert.True(WaitFor(() => Common.ConnectionStatus));
        }

        /// <summary>
        /// Copies the list under its lock, because the host adds to Received from its own thread.
        /// </summary>
        private List<string> Received()
        {
            lock (host.Received)
                return host.Received.ToList();
        }

        /// <summary>
        /// True once every given frame has been received, in any order, within WaitFor's 5 s. Only
        /// the test that compares Received() directly checks order.
        /// </summary>
        private bool HostGot(params string[] frames)
        {
            return WaitFor(() => frames.All(f => Received().Contains(f)));
        }

        private UnitManagement Open()
        {
            // mRootNodeSingle is set before Show, so the form loads its data from the test's
            // singleton.
            form = new UnitManagement { mRootNodeSingle = root };
            form.Show();
            return form;
        }

        private ListView Grid { get { return Get<ListView>(form, "listView_UserData"); } }

        /// <summary>
        /// Pumping messages after selecting lets the selection handler fill the detail controls
        /// before the test reads them.
        /// </summary>
        private void Select(int row)
        {
            Grid.Items[row].Selected = true;
            Application.DoEvents();
        }

        private static string Disconnected { get { return LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"); } }

        // ---- jobs ----

        [Fact]
        public void UnitManagement_ListsTheMeetingsUnits_SelectingOneFillsItsControls()
        {
            // Unit 26 gets avatar 4 and nation 40 before the form opens, so the selected row shows
            // non-default values.
            Common.TouchScreenManagementData.First(t => t.MicID == 26).MicAvatar = 4;
            Common.TouchScreenManagementData.First(t => t.MicID == 26).MicNation = 40;
            Open();
            Assert.Equal(new[] { "3", "26" }, Grid.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal("二局", Grid.Items[1].SubItems[6].Text);

            Select(1);
            Assert.Equal("26", Get<Control>(form, "UserMicID").Text);
            Assert.Equal("李四", Get<Control>(form, "UserName").Text);
            // The combo boxes hold strings, so SelectedItem is compared with text.
            Assert.Equal("4", Get<ComboBox>(form, "AvatarList").SelectedItem);
            Assert.Equal("138", Get<ComboBox>(form, "NationalList").SelectedItem);
            // Unit 26's login check is off, so only the button that turns it on is enabled.
            Assert.True(Get<Button>(form, "BtnOpenCurrentLogo").Enabled);
            Assert.False(Get<Button>(form, "BtnCloseCurrentLogo").Enabled);
        }

        [Fact]
        public void Apply_SendsTheUnitsNameAvatarAndCountry()
        {
            Connect();
            Open();
            Select(1);
            TouchScreenManagement shown = Common.TouchScreenManagementData.First(t => t.MicID == 26);
            // Password and login switch are set before Apply so the test can check that Apply
            // leaves them unchanged.
            shown.mPassword = "888888";
            shown.LoginSwitch = 1;
            Get<ComboBox>(form, "AvatarList").SelectedIndex = 3;
            // Traced through the assertions below: avatar index 3 is stored as MicAvatar 3, and
            // country index 39 as MicNation 40.
            Get<ComboBox>(form, "NationalList").SelectedIndex = 39;
            Click(form, "btnApplied_Click");
            // 李四 in UTF-16: 674E 56DB
            Assert.True(HostGot("000C0600001A0328674E56DBFCFC"));
            TouchScreenManagement unit = Common.TouchScreenManagementData.Single(t => t.MicID == 26);
            Assert.Equal(3, unit.MicAvatar);
            Assert.Equal(40, unit.MicNation);
            // the unit's other data stays
            Assert.Equal(new object[] { "888888", 1 }, new object[] { unit.mPassword, unit.LoginSwitch });
        }

        [Fact]
        public void JobsWhileDisconnected_ShowTheNetworkMessage_AndSendNothing()
        {
            // No Connect here. The test only waits until a connection from an earlier test has
            // closed, so the job must find the network down.
            Assert.True(WaitFor(() => !Common.ConnectionStatus));
            Open();
            Select(1);
            Assert.Equal(new[] { Disconnected }, Messages(() => Click(form, "btnApplied_Click")));
            // Nothing was queued for sending after the refusal.
            Assert.Empty(Common.SendDataList);
        }

        [Fact]
        public void Reset_SetsDefaultAvatarAndCountry_ClearsTheName_TurnsICAndLoginCheckOff()
        {
            Connect();
            Open();
            Select(1);
            // The avatar is changed first, so the reset to avatar 0 is a visible change.
            Get<ComboBox>(form, "AvatarList").SelectedIndex = 3;
            Click(form, "btndefault_Click");
            // Reset sends four frames in any order and leaves unit 26 with MicAvatar 0, MicNation
            // 1 and ICSwitch 0.
            Assert.True(HostGot("000A0600001A00010000FCFC", "000A0600001A0001FFFFFCFC", "0006002D011AFCFC", "0006002E011AFCFC"));
            TouchScreenManagement unit = Common.TouchScreenManagementData.First(t => t.MicID == 26);
            Assert.Equal(0, unit.MicAvatar);
            Assert.Equal(1, unit.MicNation);
            Assert.Equal(0, unit.ICSwitch);
        }

        [Fact]
        public void LoginCheckAndICCard_OnAndOffForTheSelectedUnit()
        {
            Connect();
            Open();
            Select(1);
            TouchScreenManagement unit = Common.TouchScreenManagementData.First(t => t.MicID == 26);
            // Each button updates the unit's switch at once. The four frames are checked together
            // at the end, in any order.
            Click(form, "BtnOpenCurrentLogo_Click");
            Assert.Equal(1, unit.LoginSwitch);
            Assert.True(Get<Button>(form, "BtnCloseCurrentLogo").Enabled);
            Click(form, "BtnCloseCurrentLogo_Click");
            Assert.Equal(0, unit.LoginSwitch);
            Click(form, "btncloseic_Click");
            Assert.Equal(0, unit.ICSwitch);
            Click(form, "btnopenic_Click");
            Assert.Equal(1, unit.ICSwitch);
            Assert.True(HostGot("0006002E001AFCFC", "0006002E011AFCFC", "0006002D011AFCFC", "0006002D001AFCFC"));
        }

        [Fact]
        public void TickedUnits_ICCardOffAndOn_OneFrameAfterAnotherAsTheHostAcknowledges()
        {
            Connect();
            Open();
            // The same handler toggles: this first click ticks every row, and the second click
            // further down unticks them all.
            Click(form, "btnAllSelected_Click");
            Assert.All(Grid.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
            string done = LanguageSwitching.ObtainTranslation("操作执行完成!");
            // Messages waits for the completion box, which is shown once the units have been
            // handled one after another.
            Assert.Equal(new[] { done }, Messages(() => Click(form, "closeic_s_Click")));
            Assert.All(Common.TouchScreenManagementData, t => Assert.Equal(0, t.ICSwitch));
            Assert.Equal(new[] { done }, Messages(() => Click(form, "openic_s_Click")));
            Assert.All(Common.TouchScreenManagementData, t => Assert.Equal(1, t.ICSwitch));
            // Compared as a whole and in order: the host received exactly these four frames, unit
            // 3 before unit 26 for each command.
            Assert.Equal(new[] { "0006002D0103FCFC", "0006002D011AFCFC", "0006002D0003FCFC", "0006002D001AFCFC" }, Received());

            Click(form, "btnAllSelected_Click");
            Assert.All(Grid.Items.Cast<ListViewItem>(), i => Assert.False(i.Checked));
        }

        [Fact]
        public void PresetLoginName_OfTheSelectedUnitAndOfTheTickedUnits()
        {
            Connect();
            Open();
            Select(1);
            Click(form, "BtnLoginName_Click");
            Assert.True(HostGot("000B0500001A02674E56DBFCFC"));
            // Ticking row 0 selects unit 3 for the preset. The message texts that follow are not
            // checked.
            Grid.Items[0].Checked = true;
            Messages(() => Click(form, "SelectedPreset_Click"));
            // 张三 in UTF-16: 5F20 4E09
            Assert.True(HostGot("000B05000003025F204E09FCFC"));
        }

        [Fact]
        public void SyncNamesOfTheTickedUnits_SendsEachItsDisplay_AndListsUnitNames()
        {
            Connect();
            Open();
            Grid.Items[0].Checked = true;
            Grid.Items[1].Checked = true;
            Messages(() => Click(form, "BtnSynchronousName_Click"));
            Assert.True(HostGot("000C0600000300005F204E09FCFC", "00B756A788953E8B845CF9D442C9"));
            // The sync also rebuilds Common.TouchScreenIDList. Its size and the name stored for
            // unit 26 are checked.
            Assert.Equal(208, Common.TouchScreenIDList.Count);
            Assert.Equal("李四", Common.TouchScreenIDList.First(i => i.mUnitID == 26).mUnitName);
        }

        [Fact]
        public void AddEditAndDeleteUsers_InTheMeetingDatabase()
        {
            Open();
            // The answer is registered before the click, because the handler shows the dialog
            // modally and Click blocks until it closes. The answer runs from a timer inside the
            // dialog's loop.
            Answer<AddedAndEditUsers>(dlg =>
            {
                Edit(dlg, "编号：", "7");
                Edit(dlg, "姓名：", "王五");
                Edit(dlg, "职务：", "秘书");
                Edit(dlg, "触屏密码：", "888888");
                Click(dlg, "btnOK_Click");
            });
            Click(form, "BtnAddUser_Click");
            // The grid lists units by ID, so the new user 7 lands between 3 and 26, and its
            // password column is masked.
            Assert.Equal(new[] { "3", "7", "26" }, Grid.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal("******", Grid.Items[1].SubItems[4].Text);
            Assert.Equal("秘书", db.GetTableTB_PERSON_INFO("").Rows.Cast<System.Data.DataRow>().First(r => r["name"].ToString() == "王五")["job"]);

            // After the insert, row 2 is unit 26.
            Select(2);
            Answer<AddedAndEditUsers>(dlg =>
            {
                Assert.Equal("李四", Field(dlg, "姓名：").Text);
                Edit(dlg, "职务：", "副主席");
                Click(dlg, "btnOK_Click");
            });
            Click(form, "BtnEdit_Click");
            Assert.Equal("副主席", Grid.Items[2].SubItems[5].Text);

            // Ticks row 0, unit 3, and deletes it, which leaves two rows both in the grid and in
            // the database.
            Grid.Items[0].Checked = true;
            Click(form, "DeleteSelectID_Click");
            Assert.Equal(new[] { "7", "26" }, Grid.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal(2, db.GetTableTB_PERSON_INFO("").Rows.Count);
        }

        [Fact]
        public void AddUser_RefusesAnIDInUse()
        {
            Open();
            List<string> texts = null;
            Answer<AddedAndEditUsers>(dlg =>
            {
                Edit(dlg, "编号：", "26");
                Edit(dlg, "姓名：", "王五");
                // The refusal box is caught inside the answer. The dialog stays open after the
                // refused OK, so the answer closes it and lets BtnAddUser's handler return.
                texts = Messages(() => Click(dlg, "btnOK_Click"));
                dlg.Close();
            });
            Click(form, "BtnAddUser_Click");
            Assert.Equal(new[] { LanguageSwitching.ObtainTranslation("ID已存在!") }, texts);
            Assert.Equal(2, db.GetTableTB_PERSON_INFO("").Rows.Count);
        }

        [Fact]
        public void GlobalSettings_GiveEveryUnitOneAvatarAndCountry()
        {
            Connect();
            Open();
            Answer<TouchScreenAdvancedSettings>(dlg =>
            {
                Get<ComboBox>(dlg, "AvatarList").SelectedIndex = 2;
                // In the global dialog, avatar index 2 becomes MicAvatar 2 and country index 39
                // becomes MicNation 40 for every unit, sent as one frame.
                Get<ComboBox>(dlg, "NationalList").SelectedIndex = 39;
                Click(dlg, "button1_Click");
            });
            Click(form, "btnGlobal_Click");
            Assert.True(HostGot("000A06000FFF0228FFFEFCFC"));
            Assert.All(Common.TouchScreenManagementData, t => Assert.Equal(2, t.MicAvatar));
            Assert.All(Common.TouchScreenManagementData, t => Assert.Equal(40, t.MicNation));
        }

        [Fact]
        public void CustomAvatar_ChangeOne_RestoreTheBuiltInOnes_SyncEveryUnit()
        {
            Connect();
            Open();
            // The path where the changed picture for slot 2 is expected once the change is made.
            string custom = Path.Combine(UnitArt.Folder("Built-in-avatar"), "custom2.png");
            List<string> texts = null;
            Answer<TouchScreenCustomAvatar>(dlg =>
            {
                PictureBox[] pictures = Get<PictureBox[]>(dlg, "pictures");
                // Calls the mouse-down handler with pictures[2] as sender and null event
                // arguments, which chooses slot 2 before the change.
                dlg.GetType().GetMethod("picture_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { pictures[2], null });
                // Registered before itemChange_Click, which opens the file dialog and waits on it.
                ChooseFile(Path.Combine(UnitArt.Folder("Built-in-avatar"), "0.jpg"));
                Click(dlg, "itemChange_Click");
                Assert.True(File.Exists(custom));
                Assert.Equal("custom2.png", Common.AvatarImageClassData[2].ImageName);
                // Restoring deletes the custom file and puts the built-in name 2.jpg back in slot
                // 2.
                Click(dlg, "btnRestore_Click");
                Assert.False(File.Exists(custom));
                Assert.Equal("2.jpg", Common.AvatarImageClassData[2].ImageName);
                // Sync sends each unit its display: the same two frames as the name-sync test.
                texts = Messages(() => Click(dlg, "btnSync_Click"));
                dlg.Close();
            });
            Click(form, "CustomAvatar_Click");
            Assert.Equal(new[] { LanguageSwitching.ObtainTranslation("操作已完成！") }, texts);
            Assert.True(HostGot("000C0600000300005F204E09FCFC", "00B756A788953E8B845CF9D442C9"));
        }

        [Fact]
        public void CustomBackground_ChangeAndRestore_PerUnitType()
        {
            Open();
            string file = null;
            Answer<TouchScreenCustomBack>(dlg =>
            {
                ChooseFile(Path.Combine(UnitArt.Folder("Built-in-avatar"), "0.jpg"));
                Click(dlg, "btnChange_Click");
                // Reads the file the change wrote and checks that it was saved at 800 by 424.
                file = dlg.BackgroundFile;
                using (Image saved = Image.FromFile(file))
                    Assert.Equal(new Size(800, 424), saved.Size);
                Get<RadioButton>(dlg, "radioDMD").Checked = true;
                // Choosing another unit type switches BackgroundFile. Switching back before
                // Restore makes Restore remove the first file, checked once the dialog has closed.
                Assert.NotEqual(file, dlg.BackgroundFile);
                Get<RadioButton>(dlg, "radioMAW").Checked = true;
                Click(dlg, "btnRestore_Click");
                dlg.Close();
            });
            Click(form, "CustomBack_Click");
            Assert.False(File.Exists(file));
        }

        private static string[] Row(ListView list, int row)
        {
            // Texts of every column of the row, column 0 first.
            return list.Items[row].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray();
        }

        private void ResetGroups()
        {
            // Group and speaking lists are static and shared, so each test starts with only group
            // 0, no members in it, and one speaking record, for unit 26.
            Common.GroupDataStructList.RemoveAll(g => g.group_id != 0);
            Common.GroupDataStructList[0].group_memberlist.Clear();
            Common.SpeakingIDRecordList.Clear();
            Common.SpeakingIDRecordList.Add(new SpeakingIDRecord { MicID = 26 });
        }

        [Fact]
        public void SpeakingGroups_AddEditAndEditMembers()
        {
            ResetGroups();
            SpeakingGroup groups = new SpeakingGroup();
            groups.Show();
            ListView list = Get<ListView>(groups, "SpkingGroupData");
            Assert.Equal(LanguageSwitching.ObtainTranslation("未分配"), Row(list, 0)[1]);

            // Accepting the add dialog unchanged creates group 1 with the default name, timing not
            // recorded and 0 members, as the next line asserts.
            Answer<SpeakingGroupAdd>(dlg => Click(dlg, "Btn_OK_Click"));
            Click(groups, "Group_Add_Click");
            Assert.Equal(new[] { "1", LanguageSwitching.ObtainTranslation("新建发言组") + "1", LanguageSwitching.ObtainTranslation("不记录发言计时"), "0", "" }, Row(list, 1));

            list.Items[1].Selected = true;
            Answer<SpeakingGroupEdit>(dlg =>
            {
                Get<Control>(dlg, "GroupNameData").Text = "一组";
                // Mode index 1 shows as timing recorded in column 2.
                Get<ComboBox>(dlg, "GroupModeData").SelectedIndex = 1;
                Click(dlg, "Btn_OK_Click");
            });
            Click(groups, "Group_Edit_Click");
            Assert.Equal("一组", Row(list, 1)[1]);
            Assert.Equal(LanguageSwitching.ObtainTranslation("记录发言计时"), Row(list, 1)[2]);

            list.Items[1].Selected = true;
            // The member list shows each person as "ID name". Ticking both moves 3 and 26 into
            // group 1, and unit 26's record takes group 1's ID and mode.
            Answer<AllocationID>(dlg =>
            {
                CheckedListBox members = Get<CheckedListBox>(dlg, "listMembers");
                Assert.Equal(new[] { "3 张三", "26 李四" }, members.Items.Cast<object>().Select(o => o.ToString()));
                members.SetItemChecked(0, true);
                members.SetItemChecked(1, true);
                Click(dlg, "btnOK_Click");
            });
            Click(groups, "Group_EditList_Click");
            Assert.Equal("3,26", Row(list, 1)[4]);
            Assert.Equal(1, Common.SpeakingIDRecordList[0].GroupID);
            Assert.Equal(1, Common.SpeakingIDRecordList[0].GroupMode);
            groups.Dispose();
        }

        [Fact]
        public void SpeakingGroups_Delete_MembersReturnToGroupZero_WhichCannotBeDeleted()
        {
            ResetGroups();
            // Group 0 starts with unit 3 and group 1 with unit 26, so deleting group 1 must move
            // 26 back into group 0.
            Common.GroupDataStructList[0].group_memberlist.Add(3);
            Common.GroupDataStructList.Add(new GroupDataStruct { group_id = 1, group_name = "一组", group_color = "255,0,128,0", group_memberlist = new List<int> { 26 } });
            Common.AnalyzeGroupDataStructList();
            SpeakingGroup groups = new SpeakingGroup();
            groups.Show();
            ListView list = Get<ListView>(groups, "SpkingGroupData");

            list.Items[1].Selected = true;
            // Reply answers the confirmation box with Yes. Group 1's member returns to group 0,
            // whose list becomes "3,26".
            Reply(() => Click(groups, "Group_Delete_Click"), "Yes");
            Assert.Equal(1, list.Items.Count);
            Assert.Equal("3,26", Row(list, 0)[4]);
            Assert.Equal(0, Common.SpeakingIDRecordList[0].GroupID);

            list.Items[0].Selected = true;
            // Deleting group 0 is confirmed with Yes, then refused. The second box, answered with
            // OK, carries the refusal text.
            List<string> texts = Reply(() => Click(groups, "Group_Delete_Click"), "Yes", "OK");
            Assert.Equal(LanguageSwitching.ObtainTranslation("禁止删除该发言组!"), texts[1]);
            Assert.Equal(1, list.Items.Count);
            groups.Dispose();
        }

        [Fact]
        public void Registration_ExportSerialsToAnIniFile_ImportCodesFromOne_SendThem()
        {
            // The host serves only units 3 and 26, so fetching serials yields two entries.
            Connect(3, 26);
            UnitRegistrationUpgrade reg = new UnitRegistrationUpgrade();
            reg.Show();
            Click(reg, "Btn_GetCode_Click");
            Assert.True(WaitFor(() => reg.UnitRegistrationList.Count == 2));

            // The folder dialog appears as a window of type DialogForm whose private owner field
            // holds the FolderBrowserDialog. Setting SelectedPath there and DialogResult OK on the
            // form ends it as if a folder had been chosen.
            Answer<Form>(f => f.GetType().Name == "DialogForm", dlg =>
            {
                ((FolderBrowserDialog)dlg.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg)).SelectedPath = dir;
                dlg.DialogResult = DialogResult.OK;
            });
            Click(reg, "Btn_ExCode_Click");
            string ini = Path.Combine(dir, "Unit serial number.ini");
            string[] lines = File.ReadAllLines(ini);
            Assert.Equal(new[] { "[NumberSize]", "SIZE=2", "[DATA_0]" }, lines.Take(3));
            Assert.Equal("SER=" + reg.UnitRegistrationList[1].mSER, lines[6]);
            Assert.Equal("RC=", lines[7]);

            // The codes come back in the same file; unit 3's is a whole 20-byte frame, unit 26's is short.
            string code3 = "001205000003" + "05" + new string('0', 22) + "FCFC";
            // The Replace fills unit 0's code, the RC= directly before [DATA_1]. ReadAllLines
            // dropped the final line break, so the appended short frame continues the last line
            // and becomes unit 26's RC.
            File.WriteAllText(ini, string.Join("\r\n", lines).Replace("RC=\r\n[DATA_1]", "RC=" + code3 + "\r\n[DATA_1]") + "00070500001A05FCFC\r\n");
            ChooseFile(ini);
            Click(reg, "Btn_ImportCode_Click");
            ListView list = Get<ListView>(reg, "UnitCodeList");
            // Column 2 of row 0 shows the imported code for unit 3.
            Assert.Equal(code3, list.Items[0].SubItems[2].Text);

            Click(reg, "Btn_SetCode_Click");
            // Sending colours each row by its outcome. The test waits for row 1's colour to
            // change, then checks row 0's exact colour and that the host received code3.
            Assert.True(WaitFor(() => list.Items[1].BackColor.R == 237));
            Assert.Equal(Color.FromArgb(255, 34, 177, 76), list.Items[0].BackColor);
            Assert.Contains(code3, Received());
            reg.Dispose();
        }

        [Fact]
        public void OperatorLogin_RightNameAndPassword_EnterThatUsersMode_WrongOneRefused()
        {
            // The login type lives on the shared singleton, so it is saved here and put back at
            // the end.
            ELoginType saved = root.LoginType;
            // With the default users, "system" with the password "root" is refused by a message
            // box, leaving DialogResult None and the login type unchanged.
            root.SetUserlist(OperUserInfo.createDefaultUser());
            UserAuthentication login = new UserAuthentication();
            login.SetUserName("system");
            Get<TextBox>(login, "textBoxPasswd").Text = "root";
            Assert.Equal(new[] { LanguageHelper.get("user_login_frm_mb_login_failure") }, Reply(() => Click(login, "buttonLogin_Click"), "OK"));
            Assert.Equal(DialogResult.None, login.DialogResult);
            Assert.Equal(saved, root.LoginType);

            Get<TextBox>(login, "textBoxPasswd").Text = "system";
            // The matching password closes the dialog with OK and switches to administrator mode.
            Click(login, "buttonLogin_Click");
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal(ELoginType.ADMIN_USER_LOGIN, root.LoginType);
            Assert.Equal("ADMIN", Common.CurrentOperationMode);
            Assert.Equal("system", Common.CurrentLoginName.UserName);
            login.Dispose();
            root.LoginType = saved;
        }

        [Fact]
        public void AttendeeEditor_AddEditAndDelete_WithItsCustomDropDownLists()
        {
            // The editor and SetComboBoxWin read StartupPath\Config.xml; under the test runner that is the
            // SDK's test host folder, so the Config.xml built beside the tests is put there meanwhile.
            string config = Path.Combine(Application.StartupPath, "Config.xml");
            // Overwrites any Config.xml already there. The finally block deletes it again.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml"), config, true);
            try
            {
                CaldeLio.PersonInfoWin win = new CaldeLio.PersonInfoWin();
                win.Show();
                ListView list = Get<ListView>(win, "listPersons");
                list.Items[1].Selected = true;
                Assert.Equal("李四", Field(win, "姓名：").Text);
                // The gender choices come from the Config.xml copied in above.
                Assert.Equal(new object[] { "男", "女" }, ((ComboBox)Field(win, "性别：")).Items.Cast<object>());
                Edit(win, "职务：", "副主席");
                Click(win, "btnSave_Click");

                Click(win, "btnNew_Click");
                Edit(win, "编号：", "7");
                Edit(win, "姓名：", "王五");
                Click(win, "btnSave_Click");

                list.Items[0].Selected = true;
                // Deleting row 0, unit 3, after the saves leaves 王五 (ID 7) and 李四 (ID 26).
                // Ordering by ID gives that order.
                Click(win, "btnDelete_Click");
                System.Data.DataRow[] rows = db.GetTableTB_PERSON_INFO("").Rows.Cast<System.Data.DataRow>().OrderBy(r => r["ID"]).ToArray();
                Assert.Equal(new[] { "王五", "李四" }, rows.Select(r => r["name"].ToString()));
                Assert.Equal("副主席", rows[1]["job"]);

                Answer<SetComboBoxWin>(dlg =>
                {
                    ListBox lists = Get<ListBox>(dlg, "listBox");
                    lists.SelectedIndex = 6;
                    // The list is picked with index 6 and the handlers are called with null
                    // arguments. The new items are then stored by the key-down handler, and the
                    // job field of the editor lists them afterwards.
                    dlg.GetType().GetMethod("listBox_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { lists, null });
                    Get<TextBox>(dlg, "textBox").Text = "主席\r\n委员";
                    dlg.GetType().GetMethod("textBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { null, null });
                    dlg.Close();
                });
                Click(win, "btnCustomList_Click");
                Assert.Equal(new object[] { "主席", "委员" }, ((ComboBox)Field(win, "职务：")).Items.Cast<object>());
                win.Dispose();
            }
            finally
            {
                File.Delete(config);
            }
        }

        [Fact]
        public void StatusIconColours_ForTheChosenUnits_ShownAgainWhenReopened()
        {
            // The status icon dialog applies to the units in this shared list, here only unit 26.
            Common.SelectTheMicrophoneID.Clear();
            Common.SelectTheMicrophoneID.Add(26);
            DrawTools.DrawRectangle seat = new DrawTools.DrawRectangle { MicID = 26 };
            DrawTools.CustomStatusIcon icons = new DrawTools.CustomStatusIcon(seat, root);
            Assert.Equal("DeepSkyBlue", Get<ComboBox>(icons, "ColorList_1").Text);
            Get<ComboBox>(icons, "ColorList_1").Text = "HotPink";
            Click(icons, "button1_Click");
            // A second dialog for the same seat reads HotPink back, and unit 26 has two status
            // entries in the shared list.
            Assert.Equal("HotPink", new DrawTools.CustomStatusIcon(seat, root).Controls.Find("ColorList_1", true)[0].Text);
            Assert.Equal(new[] { "HotPink", "Lime" }, Common.MicroDefinitionStatusesData.Where(m => m.MicID == 26).Select(m => m.MicStatusSetting));
        }

        [Fact]
        public void SpeakingListDisplaySettings_KeptForTheNextOpening()
        {
            DrawTools.DisplaySetting settings = new DrawTools.DisplaySetting();
            settings.InitParameters(20, 14);
            Get<CheckBox>(settings, "CheckShowID").Checked = false;
            Get<ComboBox>(settings, "ShowColums").SelectedIndex = 2;
            Click(settings, "BtnClose_Click");
            // The font size passed to InitParameters is still there after closing.
            Assert.Equal(20, settings.t_fontsize);
            DrawTools.DisplaySetting again = new DrawTools.DisplaySetting();
            // A new instance shows the saved settings: ID column off, and column index 2 displayed
            // as "3".
            Assert.False(Get<CheckBox>(again, "CheckShowID").Checked);
            Assert.Equal("3", Get<ComboBox>(again, "ShowColums").Text);
            // Puts the shared static settings back, so other tests see the defaults.
            Common.SpeakingListSettingsData.IsShowID = true;
            Common.SpeakingListColumns = 1;
        }

        private static Control Field(Form dlg, string caption)
        {
            // The caption is translated first, so the Chinese captions work in whichever language
            // is loaded. The input is taken to be the control right after its label in Controls.
            Label label = dlg.Controls.OfType<Label>().First(l => l.Text == LanguageSwitching.ObtainTranslation(caption));
            return dlg.Controls[dlg.Controls.IndexOf(label) + 1];
        }

        private static void Edit(Form dlg, string caption, string text)
        {
            Field(dlg, caption).Text = text;
        }
    }

    /// <summary>
    /// Driving windows in the tests: waiting, private fields and handlers, and answering the
    /// modal windows (dialogs, message boxes, Mono's file dialogs) the code under test opens itself.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Pumps messages and checks every 20 ms up to ms, about 250 rounds for the default 5000.
        /// It checks once more at the end, so success at the last moment still counts.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int ms = 5000)
        {
            for (int t = 0; t < ms && !done(); t += 20)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static T Get<T>(object owner, string field)
        {
            // Reads instance fields only, public or not. A missing field name fails with a
            // NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string handler)
        {
            // Calls the handler directly, with owner as sender and EventArgs.Empty, so it must
            // take (object, EventArgs). It runs on the calling thread, so a modal dialog inside it
            // blocks until something answers it.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        /// <summary>
        /// Runs action and waits for the message box it shows (also one its worker task shows on
        /// its own thread); closes it and returns its text.
        /// </summary>
        public static List<string> Messages(Action action)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) => CloseMessageBoxes(texts);
            timer.Start();
            // A box shown modally on this thread blocks action, and the timer tick inside its loop
            // closes it. After action returns, WaitFor keeps looking for up to 5 s for a box shown
            // from a worker thread.
            action();
            WaitFor(() => { CloseMessageBoxes(texts); return texts.Count > 0; });
            timer.Dispose();
            return texts;
        }

        private static void CloseMessageBoxes(List<string> texts)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                // The Tag marks a box already handled. Close is only queued, so the box can still
                // be listed on the next tick and must not be counted twice.
                if (box.IsDisposed || box.Tag != null) continue;
                box.Tag = "closed";
                lock (texts)
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                // BeginInvoke runs Close on the thread that owns the box, which may be a worker
                // thread.
                box.BeginInvoke(new Action(box.Close));
            }
        }

        /// <summary>
        /// Answers the next modal window of type T that the code under test opens itself.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            Answer(f => true, answer);
        }

        public static void Answer<T>(Func<T, bool> which, Action<T> answer) where T : Form
        {
            // Only modal windows of type T that pass which count. Modal.Answer's default count
            // answers one window.
            Modal.Answer(f => f is T && f.Modal && which((T)f), f => answer((T)f));
        }

        /// <summary>
        /// Answers the next file dialog (Mono's own window) with this file, as a user types it
        /// and presses Open (or Save).
        /// </summary>
        public static void ChooseFile(string path)
        {
            Answer<Form>(dlg => dlg.GetType().Name == "DialogForm", dlg =>
            {
                Label label = dlg.Controls.OfType<Label>().First(l => l.Text == "File name:");
                // Takes the plain ComboBox nearest the "File name:" label vertically, excluding
                // subclasses by the exact type check, types the path there and presses Open or
                // Save, whichever the dialog has.
                dlg.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
                dlg.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        /// <summary>
        /// Runs action and answers the message boxes it shows, in turn, with these buttons (e.g.
        /// "Yes", then "OK"); returns their texts.
        /// </summary>
        public static List<string> Reply(Action action, params string[] buttons)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Tag == null);
                // Stops answering once every button has been used. An extra box stays open for
                // TestHost's cleanup to close.
                if (box == null || texts.Count == buttons.Length) return;
                box.Tag = "answered";
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                // The n-th box answered gets buttons[n-1], found by its exact button text.
                box.Controls.OfType<Button>().First(b => b.Text == buttons[texts.Count - 1]).PerformClick();
            };
            timer.Start();
            action();
            // No waiting after action returns, so only boxes shown while action runs on this
            // thread get answered.
            timer.Dispose();
            return texts;
        }
    }
}
