/*
 * Drives the main window in run mode through xUnit: the constructor builds a fresh meeting from
 * the shipped template and Dispose tears it down again. Tests that need the conference hardware
 * call Connect, which starts a HostStandIn host on the loopback port and links the page's DrawHost
 * to it. Sent filters the frames the host received, and the host's own methods push unit events
 * back to the page. Clicks reach the draw area's protected mouse handlers by reflection, or go
 * through menu items, and modal windows are answered through Answer, which has to be registered
 * before the action that shows them.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
using DrawTools;
using NetCommunicate;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Running a meeting: a scene page in the main window, its objects clicked in run mode,
    /// against the host stand-in on 127.0.0.1:10166.
    /// </summary>
    public class RunningTests : IDisposable
    {
        /// <summary>
        /// A process-wide singleton, so the meeting this class adds has to be removed from it again
        /// in Dispose.
        /// </summary>
        readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        readonly MainForm main;
        /// <summary>
        /// Reassigned by Reopen, because opening a saved file puts a new meeting object and page in
        /// the root.
        /// </summary>
        MeetNode meet;
        PageDrawFrom page;
        /// <summary>
        /// Null until a test calls Connect, which is why Dispose stops it only through a null
        /// check.
        /// </summary>
        HostStandIn.Host host;

        public RunningTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>()) + "/";
            // a running meeting (not the layout editing of the project mode)
            Common.CurrentOperationMode = "USER";
            // BackSendInfo is a singleton shared by every test, so speaking requests and the
            // buzzer switch left by an earlier test are cleared here first.
            BackSendInfo.getInstance().ApplyInfoMap.Clear();
            BackSendInfo.getInstance().OpenBeep = false;
            main = new MainForm();
            main.Show();
            // the meeting made from the shipped template with the new-meeting button: its page holds the
            // host, the session buttons, the request list, the speaking control and a picture
            Directory.CreateDirectory(Utility.TemplatePath);
            // Overwrites any earlier copy, so each run starts from the template that ships beside
            // the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "Meeting.dig"), Utility.TemplatePath + "Meeting.dig", true);
            // Registered before the new-meeting button is invoked, because the template and
            // meeting-info dialogs are modal and open inside that call; each handler returns false
            // for any other window so it waits for its own.
            Answer(d =>
            {
                if (!(d is TemplateFrm)) return false;
                ((ListBox)d.Controls["listBoxTemplate"]).SelectedItem = "Meeting";
                return true;
            });
            Answer(d =>
            {
                if (!(d is MeetInfoFrm)) return false;
                d.Controls["textBoxTitle"].Text = "Run";
                return true;
            });
            // The new-meeting handler is private, so it is invoked by reflection with a null
            // sender, as a toolbar click without a control would give.
            typeof(SolutionExplorer).GetMethod("toolStripButton1_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(main.SolutionExplorer, new object[] { null, EventArgs.Empty });
            meet = root.CurMeet;
            // Single throws unless the template made exactly one page, so a changed template fails
            // here rather than in a later test.
            page = (PageDrawFrom)meet.ListNodes.Single();
            // Lets the new page's pending window messages run before a test starts drawing on it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Closes the meeting's client sockets before the host stops, so neither side is left
            // waiting on the other.
            foreach (MyNetClient client in meet.ClientList)
                client.SocketClose();
            host?.Stop();
            // Closes dialogs a test left open, leaving the main window for the disposal below.
            Application.OpenForms.Cast<Form>().Where(f => f != main && f.Visible).ToList().ForEach(f => f.Close());
            root.ListNodeRemove(meet.TitleName);
            root.CurMeet = null;
            meet.ListNodes.OfType<Form>().ToList().ForEach(p => p.Dispose());
            main.Dispose();
            // Pooled SQLite connections can keep the database file open, and an open file cannot
            // be deleted on Windows, so the pools are cleared before the delete.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(meet.Sqlite.Filename);
        }

        PageDrawFrom NewPage()
        {
            // Adds a second scene page to the current meeting; DoEvents lets it finish showing
            // before it is used.
            var p = (PageDrawFrom)main.CreateNewDigFrm(meet, EPageType.SCENE_PAGE);
            Application.DoEvents();
            return p;
        }

        /// <summary>File > Save, then File > Open of that file: the meeting and its page as loaded again.</summary>
        void Reopen()
        {
            // A new GUID per call keeps parallel or repeated runs from writing the same temp file.
            string path = Path.Combine(Path.GetTempPath(), "running-" + Guid.NewGuid().ToString("N") + ".dig");
            main.SaveDig(path);
            main.OpenDig(path);
            File.Delete(path);
            // The fields are read again from the root; the old meet and page no longer belong to
            // the open meeting after OpenDig.
            meet = root.CurMeet;
            page = (PageDrawFrom)meet.ListNodes.Single();
        }

        T Add<T>(T o) where T : DrawObject
        {
            // Objects go straight into the document's list, bypassing the drawing tools, and the
            // refresh draws them once so their drawn state exists.
            page.drawArea.drawAreaDoc.GraphicsList.Add(o);
            page.drawArea.Refresh();
            return o;
        }

        DrawRectangle Seat(int id, int x, string name = "")
        {
            // Every seat sits at y 300; x keeps seats apart so a press on one seat's centre cannot
            // land on another.
            return Add(new DrawRectangle(x, 300, page.drawArea) { MicID = id, personName = name });
        }

        DrawButton Button(string code, int y)
        {
            // Session buttons sit at x 400 with the start state set; the code string picks which
            // session the button runs.
            return Add(new DrawButton(400, y, page.drawArea) { code1 = code, Bdefault = true });
        }

        void Connect()
        {
            // The host answers for unit ids 1 to 8; every seat id used in these tests lies in that
            // range.
            host = new HostStandIn.Host(Enumerable.Range(1, 8));
            for (int i = 0; ; i++)
            {
                // Start is retried while it throws SocketException, such as when the port is still
                // held: the filter passes for i from 0 to 49, so after 50 waits of 200 ms the
                // fifty-first failure is thrown to the test.
                try { host.Start(HostStandIn.Host.DefaultPort); break; }
                catch (SocketException) when (i < 50) { Thread.Sleep(200); }
            }
            // Single requires the page to hold exactly one host object, the one the template
            // supplies.
            DrawHost drawHost = Objects().OfType<DrawHost>().Single();
            drawHost.ip = "127.0.0.1";
            drawHost.DigConnect(null);
            // Both sides must agree: the page reports itself connected and the host counts one
            // client, so frames sent later are sure to reach this host.
            Assert.True(WaitFor(() => drawHost.ConState == DrawHost.ConnectState.Connect && host.ClientCount == 1));
        }

        static bool WaitFor(Func<bool> done, int ms = 4000)
        {
            // Polls every 10 ms while pumping window messages, so handlers that post to the UI
            // thread can run; with the default 4000 the wait ends after about 400 polls, counting
            // only the sleep time.
            for (int t = 0; t < ms && !done(); t += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more after the loop, so a condition that turns true during the last
            // sleep still passes.
            return done();
        }

        /// <summary>Frames of this command the host received.</summary>
        List<string> Sent(string cmd)
        {
            // The host's list is filled from its network side, so it is read under the same lock;
            // the command code is the four characters from index 4, so a frame shorter than eight
            // characters would throw.
            lock (host.Received) return host.Received.Where(f => f.Substring(4, 4) == cmd).ToList();
        }

        static void Mouse(Control area, string what, int x, int y)
        {
            // OnMouseDown and OnMouseUp are protected on Control, so they are reached by
            // reflection with a left-button single click and no wheel delta.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        void Press(DrawObject o)
        {
            // Presses the centre of the object; the cast truncates, so an odd width of 41 at X 100
            // gives 120.
            Press((int)(o.X + o.GetSize.Width / 2), (int)(o.Y + o.GetSize.Height / 2));
        }

        void Press(int x, int y)
        {
            // Down then up, the pair the draw area sees in a real click.
            Mouse(page.drawArea, "Down", x, y);
            Mouse(page.drawArea, "Up", x, y);
        }

        /// <summary>Clicks the main menu item showing the text of this language key.</summary>
        void Menu(string key)
        {
            // Only the second menu level is searched, the items under each top-level menu, matched
            // by the text the language key gives in the current language; First throws if no item
            // matches.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .First(i => i.Text == LanguageHelper.get(key)).PerformClick();
        }

        List<DrawObject> Objects()
        {
            var list = page.drawArea.drawAreaDoc.GraphicsList;
            // Copied by index into a fresh list, so later additions to the page do not change a
            // list a test already holds.
            return Enumerable.Range(0, list.Count).Select(i => list[i]).ToList();
        }

        static void MenuItem(DrawObject o, int index)
        {
            // The context menu is built on demand, so it is initialised before an item is clicked
            // by its position.
            o.InitContextMenu();
            o.ContextMenu.Items[index].PerformClick();
        }

        /// <summary>
        /// Answers the next count windows matching that the code under test shows itself (their
        /// "Yes" or "OK" button, or the accept button, else closes them); the list gets the text
        /// each one showed.
        /// </summary>
        static List<string> Answer(Func<Form, bool> match, int count = 1)
        {
            // The list is empty when returned and filled only when the matching windows appear, so
            // callers read it after the action that shows them.
            List<string> texts = new List<string>();
            Modal.Answer(match, form =>
            {
                // Message boxes keep their text in a private field; any other window contributes
                // its title instead.
                FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                texts.Add(field != null ? (string)field.GetValue(form) : form.Text);
                // A button labelled Yes or OK is preferred, then the form's accept button; a
                // window with neither is closed.
                IButtonControl button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes" || b.Text == "OK") ?? form.AcceptButton;
                if (button != null) button.PerformClick(); else form.Close();
            }, count);
            return texts;
        }

        static List<string> AnswerMessages(int count = 1)
        {
            // Matched by type name, since the message box class is not referenced here.
            return Answer(f => f.GetType().Name == "MessageBoxForm", count);
        }

        [Fact]
        public void Seat_ClickAndMenuTurnTheMicOnAndOff_SeatAndSpeakerListFollowTheHost()
        {
            Connect();
            DrawRectangle seat = Seat(3, 100, "Ann");
            // The dynamic-text tool is picked from the menu and placed by a press in project mode,
            // as placing objects needs the layout mode; the run mode is then restored.
            Menu("main_form_tool_text_dynamic");
            Common.CurrentOperationMode = "PROJECT";
            Press(200, 100);
            Common.CurrentOperationMode = "USER";
            // The text placed by that press is expected as the first element of the page list.
            DrawText speakers = (DrawText)Objects()[0];
            // The field is set by reflection to the type string that makes this text list the
            // current speakers.
            speakers.GetType().GetField("mainType").SetValue(speakers, "发言人");

            Press(seat);
            // Pressing the seat sends the open frame for unit 3 five times, and the test counts
            // exactly five.
            Assert.Equal(5, Sent(ProtocolAssembly.CmdTurnID).Count(f => f == ProtocolAssembly.TurnID(3, true)));
            // OpenMic follows the host's reply, not the press, so it is awaited.
            Assert.True(WaitFor(() => seat.OpenMic));
            page.drawArea.Refresh();
            // The speaker text is built when the page is drawn, hence the refresh; the leading
            // space and opening bracket pin Ann as a list entry.
            Assert.Contains(" Ann(", speakers.text);

            // The first context-menu item turns the open microphone off, sending five close frames
            // in turn.
            MenuItem(seat, 0);
            Assert.True(WaitFor(() => !seat.OpenMic));
            Assert.Equal(5, Sent(ProtocolAssembly.CmdTurnID).Count(f => f == ProtocolAssembly.TurnID(3, false)));
            page.drawArea.Refresh();
            Assert.DoesNotContain("Ann", speakers.text);
        }

        [Fact]
        public void SpeakingRequests_AppearInTheRequestList_AcceptOpensTheMic_RejectDropsIt()
        {
            Connect();
            DrawRectangle ann = Seat(3, 100, "Ann"), bob = Seat(5, 200, "Bob");
            host.RequestSpeak(3);
            host.RequestSpeak(5);
            var requests = BackSendInfo.getInstance().ApplyInfoMap;
            Assert.True(WaitFor(() => requests.Count == 2));
            // Requests are keyed by unit id, and ordering by ApplyId expects Ann's request, sent
            // first, ahead of Bob's.
            Assert.Equal(new[] { "Ann", "Bob" }, requests.Values.OrderBy(a => a.ApplyId).Select(a => a.ApplyName));
            Assert.True(ann.IsWatiOpenMic);
            // A waiting request also lights the unit's green lamp through its own command.
            Assert.Contains(ProtocolAssembly.ShowGreenLight(3), Sent(ProtocolAssembly.CmdShowGreenLight));

            page.drawArea.Refresh();
            // The Yes and No rectangles are set when the list is drawn, so each press follows a
            // refresh and lands 5 pixels inside the rectangle.
            System.Drawing.Rectangle yes = requests[3].YesRect;
            Press(yes.X + 5, yes.Y + 5);
            Assert.Contains(ProtocolAssembly.WaitUnitOpenMic(3, true), Sent(ProtocolAssembly.CmdWaitUnitOpenMic));
            // Accepting opens Ann's microphone and removes her row once the host answers.
            Assert.True(WaitFor(() => ann.OpenMic && !requests.ContainsKey(3)));

            page.drawArea.Refresh();
            System.Drawing.Rectangle no = requests[5].NoRect;
            Press(no.X + 5, no.Y + 5);
            Assert.Contains(ProtocolAssembly.WaitUnitOpenMic(5, false), Sent(ProtocolAssembly.CmdWaitUnitOpenMic));
            // Rejecting clears the list and Bob's waiting flag without opening his microphone.
            Assert.True(WaitFor(() => requests.IsEmpty && !bob.IsWatiOpenMic));
            Assert.False(bob.OpenMic);

            // A waiting unit opened from its seat keeps its row without buttons: the rows below it
            // stay a row apart, and a row later drawn where its buttons were answers for itself.
            DrawRectangle cid = Seat(7, 300, "Cid");
            Seat(8, 400, "Dan");
            host.RequestSpeak(5);
            host.RequestSpeak(7);
            Assert.True(WaitFor(() => requests.Count == 2));
            page.drawArea.Refresh();
            Press(cid);
            // Opening Cid from the seat marks his request as speaking while it stays in the list.
            Assert.True(WaitFor(() => cid.OpenMic && requests[7].IsSpeaking));
            host.RequestSpeak(8);
            Assert.True(WaitFor(() => requests.Count == 3));
            page.drawArea.Refresh();
            // Unit 8's row is drawn 60 pixels below unit 5's, with Cid's speaking row between
            // them.
            Assert.Equal(60, requests[8].YesRect.Y - requests[5].YesRect.Y);
            no = requests[5].NoRect;
            Press(no.X + 5, no.Y + 5);
            Assert.True(WaitFor(() => !requests.ContainsKey(5)));
            page.drawArea.Refresh();
            no = requests[8].NoRect;
            Press(no.X + 5, no.Y + 5);
            Assert.Contains(ProtocolAssembly.WaitUnitOpenMic(8, false), Sent(ProtocolAssembly.CmdWaitUnitOpenMic));
        }

        /// <summary>Starts, lets the delegates press keys, ends and quits a session with the button.</summary>
        [Fact]
        public void Vote_StartKeysEndQuit_CountsReachChartsCountersSeats_AndTheSessionIsRecordedNamedAfterReopening()
        {
            // named vote, as the host's basic settings store it with the page
            Objects().OfType<DrawHost>().Single().IsSignVote = true;
            // Saving and reopening checks that the named-vote setting travels with the page; the
            // seats are added only after, on the reloaded page.
            Reopen();
            Connect();
            DrawRectangle ann = Seat(1, 100, "Ann"), bob = Seat(2, 200, "Bob");
            Seat(3, 300, "Cy");
            // the vote result template: a bar chart with its labels and counters
            Common.CurrentOperationMode = "PROJECT";
            Menu("main_form_tool_template");
            // The template dialog is answered with the first entry in both of its combo boxes,
            // then the template is placed by a press at (20, 20) in project mode.
            Answer(d =>
            {
                if (!d.Modal) return false;
                d.Controls.OfType<ComboBox>().ElementAt(0).SelectedIndex = 0;
                d.Controls.OfType<ComboBox>().ElementAt(1).SelectedIndex = 0;
                return true;
            });
            Press(20, 20);
            Common.CurrentOperationMode = "USER";
            var objects = Objects();
            DrawHistogram chart = objects.OfType<DrawHistogram>().Single();
            // The counter for votes against is found by its type and subType strings, read by
            // reflection.
            DrawText disagree = objects.OfType<DrawText>().Single(o => o.Type == "DynamicText" && (string)o.GetType().GetField("subType").GetValue(o) == "反对票数");
            DrawButton button = objects.OfType<DrawButton>().Single(b => b.code1 == "投票");

            Press(button);
            // One press enters voting; the mode frame and the page's vote mode must both follow.
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdEnterVoting).Count == 1));
            Assert.Equal(ProtocolAssembly.VoteMode, Sent(ProtocolAssembly.CmdVoteMode).Single());
            Assert.Equal("投票", page.drawArea.CurVoteMode);
            // Unit 1 presses key 1 and unit 2 presses key 3; unit 3 presses nothing.
            host.PressKey(1, 1);
            host.PressKey(2, 3);
            Assert.True(WaitFor(() => bob.ticket == "3"));

            // The second press ends the vote: the chart, the counter and the seat labels take the
            // counts, and one check frame goes out.
            Press(button);
            Assert.True(WaitFor(() => chart.one == 1 && chart.three == 1));
            Assert.Equal("1", disagree.text);
            Assert.Single(Sent(ProtocolAssembly.CmdCheckVoting));
            page.drawArea.Refresh();
            Assert.Equal("赞成", ann.showText);

            // Each unit gets a result row joined to its session: id, name, choice and mode, with
            // unit 3 recorded as not having voted.
            DataTable rows = meet.Sqlite.GetDataTable("select b.id,b.name,b.detail,a.mode from TB_RESULT_INFO b join TB_RESULT a on a.rowid=b.pid order by b.id");
            Assert.Equal(new[] { "1 Ann 赞成 投票", "2 Bob 反对 投票", "3 Cy 未表决 投票" },
                rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            string time = meet.Comargs.SignVoteList.Single().Key;
            // The session's key in SignVoteList is its time, and the notes table stores that time
            // followed by the page name.
            Assert.Equal(time + ",Vote-Page0", meet.Sqlite.GetTableVote_Notes("").Rows.Cast<DataRow>().Single()["DATETIME"]);

            // The third press quits the session, restoring the meeting mode and the button's start
            // state.
            Press(button);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdQuitVoting).Count == 1));
            Assert.Equal("会议", page.drawArea.CurVoteMode);
            Assert.True(button.IsStart);
        }

        [Theory]
        [InlineData("选举", "0005002002FCFC")]
        [InlineData("评级", "0005002003FCFC")]
        public void ElectionAndRating_CountdownEndsTheSessionByItself(string kind, string modeFrame)
        {
            Connect();
            DrawButton button = Button(kind, 150);
            // A one-second countdown means the session ends without a second press.
            button.countdownTS = TimeSpan.FromSeconds(1);
            Press(button);
            Assert.Equal(modeFrame, Sent(ProtocolAssembly.CmdVoteMode).Single());
            // No check frame goes out at the press; within the longer 5000 ms wait exactly one
            // does, after which the button is in its quit state and the session is recorded under
            // its kind.
            Assert.Empty(Sent(ProtocolAssembly.CmdCheckVoting));
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdCheckVoting).Count == 1, 5000));
            Assert.True(button.IsQuit);
            Assert.Equal(kind, meet.Comargs.SignVoteList.Single().Value.mode);
        }

        [Fact]
        public void SessionButton_RefusedWhileAnotherSessionRuns()
        {
            Connect();
            Press(Button("投票", 100));
            // Registered before the sign-in press, whose refusal shows the message box.
            List<string> message = AnswerMessages();
            Press(Button("签到", 200));
            Assert.Equal(new[] { LanguageHelper.get("draw_button_vote_or_sign_ing") }, message);
            // The refused press sends no sign-in frame.
            Assert.Empty(Sent(ProtocolAssembly.CmdEnterSign));
        }

        void SignIn(params int[] delegates)
        {
            // Forwards with no action to run while the session is open.
            SignIn(null, delegates);
        }

        void SignIn(Action whileOpen, params int[] delegates)
        {
            DrawButton button = Button("签到", 100);
            // The expected count of delegates; the start frame carries it as "004" in the sign-in
            // test.
            button.SignNum = "4";
            // Frames from earlier sessions are counted first, so the waits below pick up only this
            // session's start and end.
            int sessions = Sent(ProtocolAssembly.CmdEnterSign).Count;
            Press(button);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdEnterSign).Count == sessions + 1));
            foreach (int id in delegates)
                host.SignIn(id);
            // With no delegates All is true at once, so an empty sign-in session is opened and
            // closed straight away.
            Assert.True(WaitFor(() => delegates.All(id => SeatOf(id).IsSign)));
            // Runs between the sign-ins and the closing press, while the session is still open.
            whileOpen?.Invoke();
            Press(button);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdEndSign).Count == sessions + 1));
        }

        DrawRectangle SeatOf(int id)
        {
            return Objects().OfType<DrawRectangle>().First(s => s.MicID == id);
        }

        [Fact]
        public void SignIn_StartEnd_SeatsChartAndCounterFollow_AndTheSessionIsRecorded()
        {
            Connect();
            Seat(1, 100, "Ann");
            Seat(2, 200, "Bob");
            // The chart is built from its config string and counts signed and unsigned delegates.
            DrawHistogram chart = Add(new DrawHistogram(20, 20, 150, 100, page.drawArea, "签到,4,50"));
            // A signed delegate waiting to speak shows the signed image (a placeholder of its own here).
            ImagePath.signImagePath_D = (System.Drawing.Imaging.Metafile)ImagePath.signImagePath_D.Clone();
            SignIn(() =>
            {
                host.RequestSpeak(2);
                Assert.True(WaitFor(() => SeatOf(2).IsWatiOpenMic));
                page.drawArea.Refresh();
                Assert.Same(ImagePath.signImagePath_D, SeatOf(2).image);
            }, 2);
            Assert.Equal(ProtocolAssembly.EnterSign("004"), Sent(ProtocolAssembly.CmdEnterSign).Single());
            Assert.True(SeatOf(2).IsSign);
            Assert.False(SeatOf(1).IsSign);
            // One delegate of the four expected has signed, so the chart holds 1 and 4 - 1 = 3.
            Assert.True(WaitFor(() => chart.one == 1 && chart.two == 3));
            DataTable rows = meet.Sqlite.GetDataTable("select b.name,b.detail,a.mode from TB_RESULT_INFO b join TB_RESULT a on a.rowid=b.pid order by b.id");
            Assert.Equal(new[] { "Ann 未签到 签到", "Bob 已签到 签到" }, rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        [Fact]
        public void ResultsList_ViewsDeletesOneAndClearsAll()
        {
            Connect();
            Seat(1, 100, "Ann");
            SignIn(1);
            // The second session starts at least a second later, keeping the two sessions' time
            // keys apart.
            Thread.Sleep(1000);
            SignIn();
            SignListFrm list = new SignListFrm(main);
            list.Show();
            ListView rows = (ListView)list.Controls.Find("listView_SignVote", true)[0];
            Assert.Equal(2, rows.Items.Count);

            rows.Items[0].Selected = true;
            // Both selection and focus are set before the view button is pressed.
            rows.FocusedItem = rows.Items[0];
            ListView detail = null;
            Answer(f =>
            {
                if (!(f is SignDetailFrm)) return false;
                detail = (ListView)f.Controls.Find("listViewSignDetail", true)[0];
                return true;
            });
            ((Button)list.Controls.Find("buttonView", true)[0]).PerformClick();
            Assert.Equal("Ann", detail.Items.Cast<ListViewItem>().Single().SubItems[1].Text);

            // asked to confirm, then told it is done
            List<string> messages = AnswerMessages(2);
            ((Button)list.Controls.Find("buttonDel", true)[0]).PerformClick();
            // Two message boxes come in order, a confirmation and then the success message, so the
            // second text is checked.
            Assert.Equal(LanguageHelper.get("sign_ist_frm_delete_success"), messages[1]);
            Assert.Single(rows.Items.Cast<ListViewItem>());
            Assert.Single(meet.Comargs.SignVoteList);
            // One session is left in the list, in SignVoteList and in the database table.
            Assert.Equal(1L, meet.Sqlite.GetDataTable("select count(*) from TB_RESULT").Rows[0][0]);

            AnswerMessages();
            ((Button)list.Controls.Find("buttonClear", true)[0]).PerformClick();
            Assert.Empty(rows.Items);
            Assert.Empty(meet.Comargs.SignVoteList);
            // Clearing all empties the list view, SignVoteList and the detail table.
            Assert.Equal(0L, meet.Sqlite.GetDataTable("select count(*) from TB_RESULT_INFO").Rows[0][0]);
        }

        [Fact]
        public void TeaRequests_ReachTheMessageWindow_HandleOneHandleAllClearHandled_AndTheSeatMenu()
        {
            Connect();
            DrawRectangle ann = Seat(3, 100, "Ann");
            Seat(4, 200, "Bob");
            Seat(5, 300, "Cy");
            host.CallTea(3);
            ShortMsgForm window = null;
            // The message window opens on the first tea request, so it is awaited by type among
            // the open forms.
            Assert.True(WaitFor(() => (window = Application.OpenForms.OfType<ShortMsgForm>().FirstOrDefault()) != null));
            Assert.True(ann.callwater);
            ListBox messages = (ListBox)window.Controls.Find("MS_listBox", true)[0];
            Assert.True(WaitFor(() => messages.Items.Count == 1));
            // Each entry starts with "ID:" and the unit id followed by a space, and names the
            // delegate.
            Assert.StartsWith("ID:3 ", (string)messages.Items[0]);
            Assert.Contains("Ann", (string)messages.Items[0]);

            messages.SelectedIndex = 0;
            ((Button)window.Controls.Find("btn_dealwith", true)[0]).PerformClick();
            Assert.False(ann.callwater);
            // Handling the selected entry marks it with a trailing tick, clears the seat's flag
            // and tells the host.
            Assert.EndsWith("-√", (string)messages.Items[0]);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdApplyWaterDealWith).Contains(ProtocolAssembly.ApplyWaterDealWith(3))));
            ((Button)window.Controls.Find("button2", true)[0]).PerformClick();
            // Removing handled entries empties the window and the client's request list, and the
            // host is sent a cancel frame.
            Assert.Empty(messages.Items);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdApplyWaterCancel).Contains(ProtocolAssembly.ApplyWaterCancel(3))));
            Assert.Empty(meet.ClientList[0].WaterMsgLisg);

            host.CallTea(4);
            Assert.True(WaitFor(() => messages.Items.Count == 1));
            ((Button)window.Controls.Find("button1", true)[0]).PerformClick();
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdApplyWaterDealWith).Contains(ProtocolAssembly.ApplyWaterDealWith(4))));
            Assert.False(SeatOf(4).callwater);

            host.CallTea(5);
            host.CallTea(3);
            DrawRectangle cy = SeatOf(5);
            Assert.True(WaitFor(() => cy.callwater && meet.ClientList[0].WaterMsgLisg.Contains("5") && meet.ClientList[0].WaterMsgLisg.Contains("3")));
            // Both seats are selected, and context-menu item 11 is clicked on Cy's seat.
            cy.Selected = ann.Selected = true;
            MenuItem(cy, 11);
            Assert.False(cy.callwater);
            Assert.DoesNotContain("5", meet.ClientList[0].WaterMsgLisg);
            // two requests handled at once leave the window listing the rest, each once
            Assert.Equal(meet.ClientList[0].WaterMsgLisg.Select(id => "ID:" + id + " "), messages.Items.Cast<string>().Select(m => m.Substring(0, m.IndexOf(' ') + 1)));
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdApplyWaterDealWith).Contains(ProtocolAssembly.ApplyWaterDealWith(5))));
        }

        [Fact]
        public void FaultBuzzerButton_SoundsOnlyWhileSwitchedOnAndAUnitIsFaulty_UnitStatusAndVolumeLevelsReachThePage()
        {
            Connect();
            DrawRectangle seat = Seat(2, 100);
            DrawBeepBtn beep = Add(new DrawBeepBtn(20, 20, page.drawArea));
            DrawVolume meter = Add(new DrawVolume(20, 400, "", "Arial", 10, System.Drawing.Color.Black, 0, false, "", page.drawArea, true));
            // Switched is a shared static list, so it is cleared under the lock the buzzer code
            // uses.
            lock (Buzzer.Switched) Buzzer.Switched.Clear();

            // The first press switches the fault buzzer on; it sounds only once unit 2 reports a
            // fault.
            Press(beep);
            Assert.True(BackSendInfo.getInstance().OpenBeep);
            host.SetFault(2, true);
            Assert.True(WaitFor(() => beep.HasBreakdown && seat.isbreakdown == true));
            Assert.True(Buzzer.Sounding);
            Press(beep);
            // A second press silences it while the fault is still present.
            Assert.False(Buzzer.Sounding);
            host.SetFault(2, false);
            Assert.True(WaitFor(() => !beep.HasBreakdown && seat.isbreakdown == false));
            // The cleared fault adds no entry, so one start and one stop are all that was
            // recorded.
            Assert.Equal(new[] { "start", "stop" }, Buzzer.Switched);
            host.SetOnline(2, true);
            Assert.True(WaitFor(() => seat.isonline));

            host.SendLevels(Enumerable.Range(0, 16).ToArray());
            // Sixteen levels 0 to 15 reach the meter, which shows them joined by slashes.
            Assert.True(WaitFor(() => meter.Text == string.Join("/", Enumerable.Range(0, 16))));
        }

        [Fact]
        public void NameCardsOnConnectAndFromTheMenu_AndSeatPermissions_SendTheirCommands()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "permission.ini"));
            DrawRectangle seat = Seat(6, 100, "Ann"), other = Seat(7, 200);
            seat.position = "Chair";
            Connect();
            // the name cards go out when the host connects
            string card = ProtocolAssembly.UpdateNameOffice("0006", ConverHex.ConverToGBK("Ann"), ConverHex.ConverToGBK("Chair"));
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdUpdateNameOffice).Contains(card)));
            // the rights go to every selected unit
            seat.Selected = other.Selected = true;
            // Context-menu item 7 opens the rights dialog, which applies to every selected seat.
            MenuItem(seat, 7);
            Form rights = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "ObjectProperty");
            ((CheckBox)rights.Controls.Find("checkBoxVote", true)[0]).Checked = true;
            ((Button)rights.Controls.Find("buttonOK", true)[0]).PerformClick();
            // Ticking the vote right in the dialog leaves canVote false on both seats.
            Assert.False(seat.canVote || other.canVote);
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdMikeRight).Count == 6));
            // Two units with three rights each make six frames; both lists are sorted, since the
            // order between units is not fixed.
            Assert.Equal(new[] { "006", "007" }.SelectMany(id => new[] { "3", "4", "7" }.Select(r => ProtocolAssembly.MikeRight(id, r))).OrderBy(f => f),
                Sent(ProtocolAssembly.CmdMikeRight).OrderBy(f => f));

            List<string> report = AnswerMessages();
            // Context-menu item 13 reports a count containing 1 and sends Ann's card a second
            // time.
            MenuItem(seat, 13);
            Assert.Contains("1", report.Single());
            Assert.True(WaitFor(() => Sent(ProtocolAssembly.CmdUpdateNameOffice).Count(f => f == card) == 2));
        }

        [Fact]
        public void Projection_WithOneScreenIsRefused_FromTheToolbarAndFromAProjectionButton()
        {
            // No host is connected here; the refusal only needs the one-screen check.
            List<string> message = AnswerMessages();
            Menu("main_form_projection_on");
            Assert.Equal(new[] { LanguageHelper.get("draw_button_check_only_one_screen") }, message);
            Assert.Empty(Application.OpenForms.OfType<FrmProjection>());

            DrawButton button = Button("投影", 100);
            // The button projects the current page, and after the refusal it keeps its start state
            // with no projection window opened.
            button.ProjectID = page.PageId;
            message = AnswerMessages();
            Press(button);
            Assert.Equal(new[] { LanguageHelper.get("draw_button_check_only_one_screen") }, message);
            Assert.True(button.IsStart);
            Assert.Empty(Application.OpenForms.OfType<FrmProjection>());
        }

        [Fact]
        public void ProjectWindowSettings_SwitchTheProjectedPageWhenAVoteStartsAndEnds()
        {
            Connect();
            PageDrawFrom results = NewPage();
            SetProjectWindow settings = new SetProjectWindow(main);
            settings.Show();
            ListView events = (ListView)settings.Controls.Find("listViewEvent", true)[0];
            // Event row 0 gets the results page and row 1 the current page; after OK the first
            // becomes the page projected when a vote starts.
            events.Items[0].SubItems[1].Text = results.TitleName;
            events.Items[1].SubItems[1].Text = page.TitleName;
            ((Button)settings.Controls.Find("buttonOK", true)[0]).PerformClick();
            Assert.Equal(results.PageId, meet.ProjectWindowPage.StartVotePageID);

            DrawButton button = Button("投票", 100);
            Press(button);
            // Starting the vote projects the results page and takes projection off the current
            // one.
            Assert.True(results.ProjectionState && results.drawArea.drawAreaDoc.IsProjective);
            Assert.False(page.ProjectionState || page.drawArea.drawAreaDoc.IsProjective);
            Press(button);
            // Ending the vote projects the current page again.
            Assert.True(page.ProjectionState && page.drawArea.drawAreaDoc.IsProjective);
            Assert.False(results.ProjectionState || results.drawArea.drawAreaDoc.IsProjective);
        }

        [Fact]
        public void TitleBox_OpenAndCloseSendTheirFramesToTheBoxOverUdp()
        {
            // The socket is bound to loopback port 8889 before the title object exists, so no
            // frame arrives before it listens.
            using (UdpClient box = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8889)))
            {
                // With the timeout, a missing frame makes Receive throw after 3 seconds rather
                // than hang the test.
                box.Client.ReceiveTimeout = 3000;
                Common.CurrentOperationMode = "PROJECT";
                Menu("main_form_tool_title");
                Answer(d =>
                {
                    if (!d.Modal) return false;
                    // The first text box takes the title text and the second the box's address.
                    d.Controls.OfType<TextBox>().ElementAt(0).Text = "Chair";
                    d.Controls.OfType<TextBox>().ElementAt(1).Text = "127.0.0.1";
                    return true;
                });
                Press(30, 30);
                DrawObject title = Objects()[0];
                Assert.Equal("Title", title.Type);
                IPEndPoint from = null;
                MenuItem(title, 0);
                // BitConverter writes bytes as dash-separated hex pairs, so removing the dashes
                // leaves one hex string to compare with the frame.
                Assert.Equal("FEAC00000000FC", BitConverter.ToString(box.Receive(ref from)).Replace("-", ""));
                MenuItem(title, 1);
                Assert.Equal("FEAD00000000FC", BitConverter.ToString(box.Receive(ref from)).Replace("-", ""));
            }
        }
    }
}
