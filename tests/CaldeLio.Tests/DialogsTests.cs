using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using DrawTools;
using NetCommunicate;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// The dialogs of a scene page's objects, opened from the object's menu or by a
    /// double-click on the page.
    /// </summary>
    public class DialogsTests : IDisposable
    {
        readonly MeetNode meet;
        readonly PageDrawFrom page;
        HostStandIn.Host host;

        public DialogsTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>()) + "/";
            Common.CurrentOperationMode = "PROJECT";
            Utility.CreateTmpDirectory();
            // A GUID in the title makes the meeting name, and with it the database file name,
            // unique for each test, so the root's rule against duplicate titles and files left by
            // earlier runs do not interfere.
            meet = new MeetNode { TitleName = "dlg" + Guid.NewGuid().ToString("N") };
            meet.Sqlite.CreateNewDataBase();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            RootNodeSingle.GetInstance().CurMeet = meet;
            page = new PageDrawFrom(null, meet) { PageId = 1, TitleName = "p1" };
            meet.ListNodeAdd(page);
            // Shows the page and handles its pending messages, so the draw area exists and is laid
            // out before any input is simulated.
            page.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            foreach (MyNetClient client in meet.ClientList)
                client.SocketClose();
            host?.Stop();
            // The meeting is removed from the shared root by its title, so later tests do not see
            // it.
            RootNodeSingle.GetInstance().ListNodeRemove(meet.TitleName);
            page.Dispose();
        }

        DrawArea Area { get { return page.drawArea; } }

        T Add<T>(T obj) where T : DrawObject
        {
            // Objects are added directly to the list, bypassing the drawing tools, so they sit
            // where their constructor places them.
            Area.drawAreaDoc.GraphicsList.Add(obj);
            return obj;
        }

        DrawRectangle Seat(int id, int x)
        {
            // Each seat is 40×40 at y = 100; the tests pass x values at least 100 apart, so a
            // click on one seat's centre cannot hit another seat.
            return Add(new DrawRectangle(x, 100, 40, 40, Area) { MicID = id });
        }

        static Point Centre(DrawObject o)
        {
            // E.g. a rectangle at (100, 100), 40×40, gives (120, 120).
            return Point.Round(new PointF(o.Rectangle.X + o.Rectangle.Width / 2, o.Rectangle.Y + o.Rectangle.Height / 2));
        }

        void Mouse(string what, Point p, MouseButtons button)
        {
            // Calls OnMouseDown, OnMouseUp or OnMouseDoubleClick by name on the draw area, with a
            // click count of 2 only for a double-click; virtual dispatch reaches DrawArea's own
            // overrides.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Area, new object[] { new MouseEventArgs(button, what == "DoubleClick" ? 2 : 1, p.X, p.Y, 0) });
        }

        /// <summary>Right-clicks the object on the page and clicks the menu item with this text.</summary>
        void Menu(DrawObject o, string text)
        {
            // The right press selects the object and prepares its menu; First throws if no item
            // has exactly this text.
            Mouse("Down", Centre(o), MouseButtons.Right);
            // The panels keep their menu in DrawRectangleBase's field without the ContextMenu property.
            ContextMenuStrip menu = o.ContextMenu ?? (ContextMenuStrip)typeof(DrawRectangleBase).GetField("contextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            // The menu is closed before the item is clicked, so the dialog the item opens is not
            // shown over an open menu.
            menu.Close();
            item.PerformClick();
        }

        void DoubleClick(DrawObject o)
        {
            Mouse("DoubleClick", Centre(o), MouseButtons.Left);
        }

        /// <summary>Does what the user does in the next window of type T the code opens (and waits on).</summary>
        static void Answer<T>(Action<T> answer) where T : Form
        {
            // Matches by the short type name, so the cast to T succeeds only for the window the
            // callback was written for.
            Answer(typeof(T).Name, f => answer((T)f));
        }

        /// <summary>The same by type name (for types internal to DrawTools, and Mono's message box).</summary>
        static void Answer(string type, Action<Form> answer)
        {
            Modal.Answer(f => f.GetType().Name == type, answer);
        }

        /// <summary>
        /// These two helpers need the dialog to set AcceptButton or CancelButton to a Button;
        /// otherwise the cast fails or gives null.
        /// </summary>
        static void Ok(Form dlg) { ((Button)dlg.AcceptButton).PerformClick(); }
        static void Cancel(Form dlg) { ((Button)dlg.CancelButton).PerformClick(); }

        /// <summary>Presses OK where the dialog refuses the input: returns the message shown; the dialog stays open.</summary>
        static string OkRefused(Form dlg)
        {
            string text = null;
            // Registered before OK is pressed, because the refusal box is modal and would block
            // Ok(dlg). The text is read from the box's non-public msgbox_text field and is null if
            // that field does not exist.
            Answer("MessageBoxForm", box =>
            {
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box);
                box.Close();
            });
            Ok(dlg);
            // Still visible after OK means the dialog rejected the input and stayed open.
            Assert.True(dlg.Visible);
            return text;
        }

        static T Input<T>(Form dlg, int index = 0) where T : Control
        {
            // Counts only the dialog's direct child controls of type T, in their Controls order,
            // so controls inside a container are not reached by these indexes.
            return dlg.Controls.OfType<T>().ElementAt(index);
        }

        void StartHost()
        {
            host = new HostStandIn.Host(Enumerable.Range(1, 8));
            for (int i = 0; ; i++)
            {
                try { host.Start(HostStandIn.Host.DefaultPort); return; }
                catch (SocketException) when (i < 50) { Thread.Sleep(200); }
            }
        }

        static bool WaitFor(Func<bool> done)
        {
            // Up to 300 rounds of 10 ms (about 3 s), handling the form's messages between checks
            // so callbacks on the window thread can run; the condition is checked once more at the
            // end.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>A host object on the page connected to the host stand-in.</summary>
        DrawHost ConnectedHost()
        {
            StartHost();
            DrawHost drawHost = HostObject();
            drawHost.ip = "127.0.0.1";
            drawHost.DigConnect(null);
            Assert.True(WaitFor(() => drawHost.ConState == DrawHost.ConnectState.Connect && host.ClientCount == 1));
            return drawHost;
        }

        DrawHost HostObject()
        {
            // Made with no size, then given a 60×40 rectangle, so its centre (330, 320) can be
            // clicked.
            DrawHost drawHost = Add(new DrawHost(300, 300, 0, 0, Area));
            drawHost.Rectangle = new RectangleF(300, 300, 60, 40);
            return drawHost;
        }

        List<string> Received()
        {
            lock (host.Received) return host.Received.ToList();
        }

        // ---- seats ----

        [Fact]
        public void SeatMenu_SetRowAndNumber_GoToEverySelectedSeat_CancelKeepsThem()
        {
            DrawRectangle a = Seat(1, 100), b = Seat(2, 200);
            // a picture selected with the seats (it has no type, so the seat menu still opens) is passed over
            DrawObject picture = Add(Internal("DrawImage", 400f, 400f, 20f, 20f, new Bitmap(20, 20), Area));
            a.Selected = b.Selected = picture.Selected = true;
            // The row entered in the one dialog goes to both selected seats; the picture, which
            // has no row, is skipped.
            Answer<SetSeat>(dlg => { Input<NumericUpDown>(dlg).Value = 3; Ok(dlg); });
            Menu(a, LanguageHelper.get("draw_rect_right_menu_set_row"));
            Assert.Equal(new[] { 3, 3 }, new[] { a.row, b.row });
            Menu(a, LanguageHelper.get("draw_rect_right_menu_id_substract_one"));
            // "ID minus one" works on every selected seat: 1 becomes 0 and 2 becomes 1.
            Assert.Equal(new[] { 0, 1 }, new[] { a.MicID, b.MicID });
            // Cancel leaves both numbers at 1.
            Answer<SetSeat>(dlg => { Input<NumericUpDown>(dlg).Value = 9; Cancel(dlg); });
            Menu(a, LanguageHelper.get("draw_rect_right_menu_set_number"));
            Assert.Equal(new[] { 1, 1 }, new[] { a.number, b.number });
        }

        [Fact]
        public void SeatMenu_EditID_RenumbersTheSeat_OnlyUpToTheHostsLargestUnitNumber()
        {
            DrawRectangle seat = Seat(7, 100);
            Menu(seat, LanguageHelper.get("draw_rect_right_menu_id_edit"));
            // ModifyID is modeless, so it is found among the open forms instead of being answered
            // through Modal.Answer, and OK or Cancel disposes it.
            ModifyID dlg = Application.OpenForms.OfType<ModifyID>().Single();
            Assert.False(dlg.Modal);
            Input<NumericUpDown>(dlg).Value = 42;
            Ok(dlg);
            Assert.Equal(42, seat.MicID);
            Assert.True(dlg.IsDisposed);

            Menu(seat, LanguageHelper.get("draw_rect_right_menu_id_edit"));
            dlg = Application.OpenForms.OfType<ModifyID>().Single();
            // No host is connected on this page, and the limit is 4095; Cancel keeps ID 42 even
            // though 8 was entered.
            Assert.Equal(4095, Input<NumericUpDown>(dlg).Maximum);
            Input<NumericUpDown>(dlg).Value = 8;
            Cancel(dlg);
            Assert.True(dlg.IsDisposed);
            Assert.Equal(42, seat.MicID);
        }

        [Fact]
        public void SeatDoubleClick_InfoDialog_ShowsTheDelegateAndKeepsTheEditedDetails()
        {
            DrawRectangle seat = Seat(5, 100);
            seat.personName = "张三";
            string shown = null;
            Answer<SenatorInfo>(dlg =>
            {
                // Text box 1 shows the person's name and text box 5 holds the nation; OK stores
                // the edit, Cancel discards "回".
                shown = Input<TextBox>(dlg, 1).Text;
                Input<TextBox>(dlg, 5).Text = "汉";
                Ok(dlg);
            });
            DoubleClick(seat);
            Assert.Equal("张三", shown);
            Assert.Equal("汉", seat.nation);
            Answer<SenatorInfo>(dlg => { Input<TextBox>(dlg, 5).Text = "回"; Cancel(dlg); });
            DoubleClick(seat);
            Assert.Equal("汉", seat.nation);
        }

        [Fact]
        public void SeatMenu_SendMessage_ReachesEachSelectedUnit_AnEmptyOneIsRefused()
        {
            ConnectedHost();
            DrawRectangle a = Seat(1, 100), b = Seat(3, 200);
            a.Selected = b.Selected = true;
            string refused = null;
            // OK with an empty text is refused first; the second OK sends the text.
            Answer<MsgDlg>(dlg =>
            {
                refused = OkRefused(dlg);
                Input<TextBox>(dlg).Text = "请发言";
                Ok(dlg);
            });
            Menu(b, LanguageHelper.get("draw_rect_right_menu_send_message"));
            Assert.Equal(LanguageHelper.get("msg_dlg_text_not_empty"), refused);
            // One UnitMessage per selected seat, for units 1 and 3; the order of arrival does not
            // matter, since the check only counts matches.
            string[] expected = { ProtocolAssembly.UnitMessage(1, "请发言"), ProtocolAssembly.UnitMessage(3, "请发言") };
            Assert.True(WaitFor(() => Received().Count(expected.Contains) == 2));
            // Fixes the exact string built for unit 1, so a change to ProtocolAssembly's output
            // also fails here.
            Assert.Equal("000C00460001C7EBB7A2D1D4FCFC", expected[0]);
        }

        [Fact]
        public void SeatMenu_UpdateNameCard_SendsTheNameAndPosition_BothEmptyRefused()
        {
            // The seat's menu refreshes the name from the active page of the main window.
            BMainFrm main = RootNodeSingle.GetInstance().MainFrm;
            // A main window is made only if none exists; at the end it is disposed only if the
            // test made it, and the previous value is put back.
            RootNodeSingle.GetInstance().MainFrm = main ?? new BMainFrm();
            ConnectedHost();
            DrawRectangle seat = Seat(2, 100);
            seat.personName = "张三";
            seat.position = "主席";
            string refused = null;
            Answer<SendMessage>(dlg =>
            {
                string name = Input<TextBox>(dlg, 0).Text;
                // Clearing both name and position is refused; then only the name is put back, so
                // the position goes out empty, as 32 '0' characters, and the seat's position
                // becomes "".
                Input<TextBox>(dlg, 0).Text = Input<TextBox>(dlg, 1).Text = "";
                refused = OkRefused(dlg);
                Input<TextBox>(dlg, 0).Text = name;
                Ok(dlg);
            });
            Menu(seat, LanguageHelper.get("draw_rect_right_menu_deskcard_update"));
            Assert.Equal(LanguageHelper.get("send_message_empty"), refused);
            string expected = ProtocolAssembly.UpdateNameOffice("0002", ConverHex.ConverToGBK("张三"), new string('0', 32));
            Assert.True(WaitFor(() => Received().Contains(expected)));
            Assert.Equal("", seat.position);
            if (main == null)
                RootNodeSingle.GetInstance().MainFrm.Dispose();
            RootNodeSingle.GetInstance().MainFrm = main;
        }

        // ---- the host ----

        [Fact]
        public void HostMenu_NetworkSettings_ConnectsAndSendsTheConfiguration_ABadAddressIsRefused()
        {
            // The host is started but not connected: the network settings dialog makes the
            // connection.
            StartHost();
            DrawHost drawHost = HostObject();
            string refused = null;
            Answer<HostSetupDialog>(dlg =>
            {
                Assert.Equal("192.168.10.100", Input<TextBox>(dlg).Text);
                Input<TextBox>(dlg).Text = "127.0.0.300";
                refused = OkRefused(dlg);
                Input<TextBox>(dlg).Text = "127.0.0.1";
                Ok(dlg);
            });
            Menu(drawHost, LanguageHelper.get("draw_host_right_menu_network_setting"));
            Assert.Equal(LanguageHelper.get("host_setup_dialog_bad_ip"), refused);
            Assert.Equal("127.0.0.1", drawHost.ip);
            // After a valid address the object connects and sends its configuration, of which
            // OpenSpeaker and EnableOpenMic are checked.
            Assert.True(WaitFor(() => drawHost.ConState == DrawHost.ConnectState.Connect && Received().Contains(ProtocolAssembly.OpenSpeaker)));
            Assert.Contains(ProtocolAssembly.EnableOpenMic, Received());

            string state = null;
            Answer<HostSetupDialog>(dlg =>
            {
                // The disconnect button is found by its text; label 4 then shows the disconnected
                // state, and Cancel closes the dialog without undoing the disconnect.
                dlg.Controls.OfType<Button>().Single(b => b.Text == LanguageHelper.get("host_setup_dialog_disconnect")).PerformClick();
                state = Input<Label>(dlg, 4).Text;
                Cancel(dlg);
            });
            Menu(drawHost, LanguageHelper.get("draw_host_right_menu_network_setting"));
            Assert.Equal(LanguageHelper.get("host_setup_dialog_disconnected"), state);
            Assert.True(WaitFor(() => host.ClientCount == 0));
        }

        [Fact]
        public void HostMenu_BasicSettings_ReachTheHostAndTheMeeting_CancelChangesNothing()
        {
            DrawHost drawHost = ConnectedHost();
            // Check box 1 sets the host object's forbidspeech and check box 4 sets the meeting's
            // IsSignVote, and OK sends the settings.
            Answer<HostSetup>(dlg => { Input<CheckBox>(dlg, 1).Checked = true; Input<CheckBox>(dlg, 4).Checked = true; Ok(dlg); });
            Menu(drawHost, LanguageHelper.get("draw_host_right_menu_base_setting"));
            Assert.True(drawHost.forbidspeech);
            Assert.True(meet.IsSignVote);
            Assert.True(WaitFor(() => Received().Contains(ProtocolAssembly.OpenSpeaker)));
            Assert.Contains(ProtocolAssembly.Forbident, Received());
            // The count is taken so the Cancel case can show that nothing more was sent; the 100
            // ms wait gives a stray send time to arrive.
            int sent = Received().Count;

            Answer<HostSetup>(dlg => { Input<CheckBox>(dlg, 1).Checked = false; Cancel(dlg); });
            Menu(drawHost, LanguageHelper.get("draw_host_right_menu_base_setting"));
            Assert.True(drawHost.forbidspeech);
            Thread.Sleep(100);
            Assert.Equal(sent, Received().Count);
        }

        [Fact]
        public void HostMenu_AdvancedSettings_ReachTheHost()
        {
            DrawHost drawHost = ConnectedHost();
            // The settings set isanc and send AgnfC("3") and Voice_Infrared("06", "1"); the test
            // checks both strings arrive.
            Answer<HostAdvanceSetup>(dlg => { Input<NumericUpDown>(dlg, 0).Value = 0; Input<CheckBox>(dlg, 3).Checked = true; Ok(dlg); });
            Menu(drawHost, LanguageHelper.get("draw_host_right_menu_high_level_setting"));
            Assert.True(drawHost.isanc);
            Assert.True(WaitFor(() => Received().Contains(ProtocolAssembly.AgnfC("3"))));
            Assert.Contains(ProtocolAssembly.Voice_Infrared("06", "1"), Received());
        }

        // ---- charts and texts ----

        [Fact]
        public void ChartMenu_Parameters_GoToEverySelectedChart_CancelKeepsThem()
        {
            // The data string holds the mode, the maximum and the pass percentage; after the
            // dialog, lst_data becomes { "投票", "30", "60" }.
            DrawHistogram a = Add(new DrawHistogram(100, 100, 150, 100, Area, "投票,100,50"));
            DrawHistogram b = Add(new DrawHistogram(300, 100, 150, 100, Area, "投票,100,50"));
            a.Selected = b.Selected = true;
            Answer<HistogramSetup>(dlg =>
            {
                Input<NumericUpDown>(dlg, 0).Value = 30;
                Input<NumericUpDown>(dlg, 1).Value = 60;
                Input<TextBox>(dlg, 0).Text = "Ja";
                Ok(dlg);
            });
            Menu(a, LanguageHelper.get("draw_histogram_right_menu_params_setting"));
            Assert.Equal(new[] { 30, 30 }, new[] { a.MaxNum, b.MaxNum });
            Assert.Equal(60f, b.passPercent);
            // Only the first bar's label comes from text box 0; the other two keep their labels.
            Assert.Equal(new[] { "Ja", "弃权", "反对" }, b.list.Select(p => p.text));
            Assert.Equal(new[] { "投票", "30", "60" }, a.lst_data);

            // Cancel leaves the maximum at 30.
            Answer<HistogramSetup>(dlg => { Input<NumericUpDown>(dlg, 0).Value = 5; Cancel(dlg); });
            Menu(a, LanguageHelper.get("draw_histogram_right_menu_params_setting"));
            Assert.Equal(30, a.MaxNum);

            // set up again alone, a keeps b's bars and b keeps its own
            b.Selected = false;
            Answer<HistogramSetup>(dlg => { Input<TextBox>(dlg, 0).Text = "Oui"; Ok(dlg); });
            Menu(a, LanguageHelper.get("draw_histogram_right_menu_params_setting"));
            Assert.Equal("Oui", a.list[0].text);
            Assert.Equal(new[] { "Ja", "弃权", "反对" }, b.list.Select(p => p.text));
        }

        [Fact]
        public void ChartDoubleClick_VotingDetails_ListEachSeatsKeyInUnitOrder()
        {
            // Seat 2 is added before seat 1, yet the rows come out in unit order (1, then 2). The
            // ticket "no" is shown as "never voted", and "3" as the draw_rect_vote_fd text.
            Seat(2, 300).ticket = "3";
            Seat(1, 200).ticket = "no";
            DrawHistogram chart = Add(new DrawHistogram(100, 200, 150, 100, Area, "投票,100,50"));
            // The area's vote mode is set to the chart's mode, 投票.
            Area.CurVoteMode = "投票";
            string[][] rows = null;
            Answer<VoteInfo>(dlg =>
            {
                rows = Input<ListView>(dlg).Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[2].Text }).ToArray();
                Cancel(dlg);
            });
            DoubleClick(chart);
            Assert.Equal(new[] { new[] { "1", LanguageHelper.get("draw_rect_never_vote") }, new[] { "2", LanguageHelper.get("draw_rect_vote_fd") } }, rows);
        }

        [Fact]
        public void IntroductionText_DoubleClick_ShowsTheChosenPersonsIntroduction_NoChoiceRefused()
        {
            // Two people with introductions are stored in the meeting's database, then written
            // with insert_db.
            meet.Sqlite.AddPersonInfo(1, "", "张三", "", 1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "主持会议");
            meet.Sqlite.AddPersonInfo(2, "", "李四", "", 1, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "财务报告");
            meet.Sqlite.insert_db();
            // Place a dynamic text with its tool and make it show an introduction (its "text type" menu).
            Area.ActiveTool = DrawArea.DrawToolType.TextDynamic;
            Mouse("Down", new Point(100, 100), MouseButtons.Left);
            Mouse("Up", new Point(100, 100), MouseButtons.Left);
            // The graphics list was empty, so the text the tool just placed is at index 0.
            DrawText text = (DrawText)Area.drawAreaDoc.GraphicsList[0];
            // Item 4 of the text type list is the introduction type that the double-click below
            // relies on.
            Answer("NewTextDialog", dlg => { Input<ComboBox>(dlg).SelectedIndex = 4; Ok(dlg); });
            Menu(text, LanguageHelper.get("draw_text_dynamic_font_type"));

            string refused = null;
            // OK with no person chosen is refused; item 1, the second person stored, fills the
            // text with that person's introduction.
            Answer("SetInfoID", dlg =>
            {
                refused = OkRefused(dlg);
                Input<ComboBox>(dlg).SelectedIndex = 1;
                Ok(dlg);
            });
            DoubleClick(text);
            Assert.Equal(LanguageHelper.get("set_info_id_choose"), refused);
            Assert.Equal("财务报告", text.text);
        }

        [Fact]
        public void TitleMenu_Settings_ChangeTheTitle_AnEmptyTextIsRefused_CancelKeepsIt()
        {
            // A title box as the page loader makes it.
            DrawObject title = Add(Internal("DrawTitle", 100, 100, "Agenda", 1, new SizeF(60, 20), new SizeF(300, 60), "127.0.0.1",
                new List<DrawStringParam> { new DrawStringParam("Agenda", new Font("Arial", 24), 2, 20) }, Area, 1));
            // text is a public field of the internal DrawTitle type, so it is read through
            // reflection.
            FieldInfo text = title.GetType().GetField("text");
            string refused = null;
            Answer("TitleDialog", dlg =>
            {
                // A title of only white space counts as empty and is refused.
                Input<TextBox>(dlg).Text = " ";
                refused = OkRefused(dlg);
                Input<TextBox>(dlg).Text = "Budget";
                Ok(dlg);
            });
            Menu(title, LanguageHelper.get("draw_title_right_menu_set"));
            Assert.Equal(LanguageHelper.get("tool_title_text_not_empty"), refused);
            Assert.Equal("Budget", text.GetValue(title));
            Answer("TitleDialog", dlg => { Input<TextBox>(dlg).Text = "Other"; Cancel(dlg); });
            Menu(title, LanguageHelper.get("draw_title_right_menu_set"));
            Assert.Equal("Budget", text.GetValue(title));
        }

        [Fact]
        public void SpeakGroupAndVotingAnalysis_DisplaySettings_ReachThePanels()
        {
            // Nothing in the program places these panels yet; they are made as their loader would.
            DrawObject group = Add(Internal("DrawSpeakGroup", 100, 100, Area, 200, 150, 1));
            DrawObject analysis = Add(Internal("DrawVotingAnalysis", 400, 100, Area, 200, 150, 1));
            // The menu item's text comes from LanguageSwitching, not from LanguageHelper.
            string show = LanguageSwitching.ObtainTranslation("显示设置");
            // The check box sets gs_mDisplayTotalDuration to 1 and numeric box 0 sets the title
            // font size to 20; gs_mDrawAutoFontsize stays at 13.
            Answer<SpeakGroupSetting>(dlg => { Input<CheckBox>(dlg).Checked = true; Input<NumericUpDown>(dlg, 0).Value = 20; Ok(dlg); });
            Menu(group, show);
            Assert.Equal(new[] { 1, 20, 13 }, new[] { "gs_mDisplayTotalDuration", "gs_Title_Fontsize", "gs_mDrawAutoFontsize" }.Select(p => Get(group, p)));
            // Combo item 1 gives analysis mode 1, and numeric box 1 sets gs_mDrawAutoFontsize to
            // 9.
            Answer<VotingAnalysisSetting>(dlg => { Input<ComboBox>(dlg).SelectedIndex = 1; Input<NumericUpDown>(dlg, 1).Value = 9; Ok(dlg); });
            Menu(analysis, show);
            Assert.Equal(new[] { 1, 9 }, new[] { "gs_Analysis_Mode", "gs_mDrawAutoFontsize" }.Select(p => Get(analysis, p)));
        }

        /// <summary>An object of a type internal to DrawTools, made with these constructor arguments.</summary>
        static DrawObject Internal(string type, params object[] args)
        {
            // Activator picks the constructor from the arguments' run-time types, so the literal
            // types must match: DrawImage is given floats (400f), while the other types here are
            // given ints.
            return (DrawObject)Activator.CreateInstance(typeof(DrawArea).Assembly.GetType("DrawTools." + type), args);
        }

        static int Get(DrawObject o, string property)
        {
            // The property must be an int; any other type fails the unboxing cast.
            return (int)o.GetType().GetProperty(property).GetValue(o);
        }
    }
}
