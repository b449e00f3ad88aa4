/*
 * The tests drive the real MainForm and its SolutionExplorer by calling their private event
 * handlers through reflection. Each modal dialog is answered ahead of time through Modal.Answer.
 * The tests then check the shared RootNodeSingle tree, the meeting databases and the .dig files on
 * disk. The constructor grants every menu role, resets the shared root and the template folder,
 * writes a two-page PDF and builds a fresh main window; Dispose undoes this. The helpers chain
 * together: the explorer's context handlers act on MineSelectNode, so each helper selects its
 * meeting before it runs one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using DrawTools;
using NetCommunicate;
using PdfFile;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Meetings and pages from the main window's meeting explorer, and .dig project files.
    /// </summary>
    public class MeetingsTests : IDisposable
    {
        /// <summary>
        /// GetInstance returns one shared root for every test object, so the constructor and
        /// Dispose both clear its meetings and current meeting; otherwise nodes from one test would
        /// show up in the next.
        /// </summary>
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        // Files of the test straight in the temp folder, which stays for the file dialog to open in.
        private readonly string prefix = "meetings-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Path of the two-page PDF that the constructor writes; ImportDocument types it into the
        /// file dialog.
        /// </summary>
        private readonly string pdf;
        private readonly MainForm main;

        public MeetingsTests()
        {
            // Behind the licence, then what Program.Main does.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            // The template folder is created before clearTemplate runs, so the template list holds
            // only what the running test saves.
            Utility.CreateTmpDirectory();
            Directory.CreateDirectory(Utility.TemplatePath);
            Utility.clearTemplate();
            // Reset before the MainForm is built, so the new window's explorer starts with no
            // meetings and nothing locked.
            root.ListNodes.Clear();
            root.CurMeet = null;
            root.IsLock = false;
            // A non-null filePath makes a new MainForm open that project at start (see
            // StartedWithADigPath_TheProgramOpensIt), so it is cleared here.
            MainForm.filePath = null;
            // A two-page document (no cross-reference table: the reader rebuilds it).
            pdf = TempFile("agenda.pdf");
            // The text defines a catalog, a page tree with two 300 by 400 pages and a trailer; the
            // page count of 2 is what the template test later checks.
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Count 2/Kids[3 0 R 4 0 R]>>endobj\n"
                + "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 300 400]>>endobj\n4 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 300 400]>>endobj\n"
                + "trailer<</Root 1 0 R>>\n%%EOF\n");
            // Built last, after the roles and the root reset, so the window sees the granted roles
            // and an empty tree.
            main = new MainForm();
        }

        public void Dispose()
        {
            // The window is disposed before the root is cleared, so its pages close while their
            // meetings still exist.
            main.Dispose();
            root.ListNodes.Clear();
            root.CurMeet = null;
            Utility.clearTemplate();
            // The wildcard matches every name TempFile produced, such as the PDF and saved .dig
            // files, because all of them begin with this test's prefix.
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), prefix + "*")) File.Delete(file);
        }

        private string TempFile(string name)
        {
            // For example, the name "project.dig" becomes <temp>\meetings-<32 hex
            // digits>-project.dig.
            return Path.Combine(Path.GetTempPath(), prefix + "-" + name);
        }

        private SolutionExplorer Explorer { get { return main.SolutionExplorer; } }

        /// <summary>
        /// Shows the main window small enough for the test display (the document viewer copies
        /// its area from the screen).
        /// </summary>
        private void ShowMain()
        {
            // A maximized window ignores a new Size, so the state is set to Normal first.
            main.WindowState = FormWindowState.Normal;
            main.Size = new System.Drawing.Size(600, 420);
            main.Show();
        }

        /// <summary>
        /// Runs a private event handler of the target (or of its base class).
        /// </summary>
        private static void Handler(object target, string name)
        {
            // GetMethod with DeclaredOnly finds only private methods declared on that exact type,
            // so the loop climbs the base types until one declares the name; if none does, type
            // becomes null and the next call throws.
            Type type = target.GetType();
            while (type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) type = type.BaseType;
            // The handler gets a null sender and EventArgs.Empty, so only handlers that ignore
            // both can be driven this way.
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Acts in the next modal window whose type name ends with the given name.
        /// </summary>
        private static void When(string formType, Action<Form> act)
        {
            // Every call site registers the answer before the step that opens the dialog, because
            // a modal dialog blocks the calling handler until it closes.
            Modal.Answer(f => f.Modal && f.GetType().Name.EndsWith(formType), act);
        }

        /// <summary>
        /// The cast throws if the dialog has no accept button or if it is not a Button.
        /// </summary>
        private static void Ok(Form dialog)
        {
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// Answers the meeting dialog with a title (and a memo).
        /// </summary>
        private static void WhenMeetInfo(string title, string memo = null)
        {
            When("MeetInfoFrm", dialog =>
            {
                // The controls are looked up by name among the dialog's direct children, so
                // renaming them breaks these helpers.
                dialog.Controls["textBoxTitle"].Text = title;
                if (memo != null) dialog.Controls["textBoxMemo"].Text = memo;
                Ok(dialog);
            });
        }

        /// <summary>
        /// Answers a file dialog with a path (or a name in the folder it offers).
        /// </summary>
        private static void WhenFileDialog(string path)
        {
            When("DialogForm", dialog =>
            {
                // The exact type check skips ComboBox subclasses, and DropDown style picks the
                // editable file-name box; a bare name is resolved in the folder the dialog shows.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.AcceptButton.PerformClick();
            });
        }

        private MeetNode NewMeeting(string title)
        {
            WhenMeetInfo(title);
            // toolStripButton1_Click is the explorer's new-meeting button; the title dialog
            // answered above opens inside it.
            Handler(Explorer, "toolStripButton1_Click");
            // The new meeting is found again by its title among the root's meetings.
            return (MeetNode)root.ListNodeFindChirdByName(title);
        }

        private BrowseFile ImportDocument(MeetNode meet)
        {
            Explorer.MineSelectNode = meet;
            WhenFileDialog(pdf);
            Handler(Explorer, "ContextLoadPdf_Click");
            // The new document is taken as the last BrowseFile of the meeting.
            return meet.ListNodes.OfType<BrowseFile>().Last();
        }

        /// <summary>
        /// The meeting's "new page" from the explorer, with a seat placed by the pencil tool.
        /// </summary>
        private PageDrawFrom NewScenePage(MeetNode meet, int x, int y)
        {
            Explorer.MineSelectNode = meet;
            // ContextNewPage_Click adds a drawing page to the selected meeting, and the new page
            // is the last PageDrawFrom in its list.
            Handler(Explorer, "ContextNewPage_Click");
            PageDrawFrom page = meet.ListNodes.OfType<PageDrawFrom>().Last();
            PlaceSeat(page, x, y);
            return page;
        }

        /// <summary>
        /// Tools > Pencil from the main window, then a click in the page's canvas.
        /// </summary>
        private void PlaceSeat(PageDrawFrom page, int x, int y)
        {
            Handler(main, "ToolPencil_Click");
            // The pencil tool stays selected in the main window, so the click lands as a seat on
            // this page.
            ClickAt(page, x, y);
        }

        private static void ClickAt(PageDrawFrom page, int x, int y)
        {
            // OnMouseDown and OnMouseUp are protected on Control, so they are invoked through
            // reflection; a left button press then release at (x, y) makes one click in drawArea's
            // client coordinates.
            foreach (string what in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(page.drawArea, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }
        }

        private static DrawRectangle[] Seats(PageDrawFrom page)
        {
            GraphicsList list = page.drawArea.drawAreaDoc.GraphicsList;
            // GraphicsList is read by index only, so the range builds the sequence; OfType keeps
            // DrawRectangle objects and drops the page's other objects.
            return Enumerable.Range(0, list.Count).Select(i => list[i]).OfType<DrawRectangle>().ToArray();
        }

        /// <summary>
        /// A page added to the meeting and shown as the program shows its pages.
        /// </summary>
        private BDigForm AddPage(MeetNode meet, string title)
        {
            // The page is built and added directly rather than through a menu, and OnShowBDigFrm
            // shows it as the program would.
            BDigForm page = new BDigForm(main) { TitleName = title };
            meet.ListNodeAdd(page);
            main.OnShowBDigFrm(page);
            // The tree is refreshed so that FindTreeNode and the context menus see the new page.
            Explorer.UpdateTreeNode();
            return page;
        }

        [Fact]
        public void NewMeeting_WithoutTemplates_AsksItsTitleAndCreatesItsDatabase()
        {
            ShowMain();
            MeetNode meet = NewMeeting("Board");

            // The first meeting created becomes the current one.
            Assert.Same(meet, root.CurMeet);
            Assert.True(File.Exists(meet.Sqlite.Filename));
            Assert.Empty(meet.Sqlite.GetTableTB_PAGE().Rows);
            // Creating the meeting fills the root's user list with three default users, in this
            // order.
            Assert.Equal(new[] { "root", "system", "user" }, root.UserList.Select(u => u.UserName));
            // The current meeting is marked in bold in the tree.
            Assert.True(Explorer.FindTreeNode(meet).NodeFont.Bold);
        }

        [Fact]
        public void NewMeeting_TitleOfAnotherMeeting_IsRefused()
        {
            NewMeeting("Board");
            // Each answer is nested: the message box answer is registered before Ok, since Ok
            // raises the refusal at once. The next title dialog is then closed, which cancels the
            // second meeting.
            bool told = false;
            When("MeetInfoFrm", dialog =>
            {
                dialog.Controls["textBoxTitle"].Text = "Board";
                When("MessageBoxForm", box => { told = true; box.Close(); });
                Ok(dialog);
                When("MeetInfoFrm", again => again.Close());
            });
            Handler(Explorer, "toolStripButton1_Click");

            Assert.True(told);
            // Only the first "Board" meeting exists.
            Assert.Single(root.ListNodes);
        }

        [Fact]
        public void NewMeeting_FromATemplate_OpensItsPagesUnderTheNewTitle()
        {
            // A meeting with an imported PDF is the source of the template.
            ImportDocument(NewMeeting("Plan"));
            // "Save template" offers the templates folder.
            WhenFileDialog("Plan.dig");
            ((ToolStripMenuItem)typeof(MainForm).GetField("menuSaveTemplate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main)).PerformClick();
            // The save dialog offered the templates folder, so the bare name "Plan.dig" landed
            // there.
            Assert.True(File.Exists(Utility.TemplatePath + "Plan.dig"));
            // NewDig_Click clears the project, so the later meeting can come only from the
            // template.
            Handler(main, "NewDig_Click");
            Assert.Empty(root.ListNodes);

            // In the template dialog, the entry at index 1 is picked, and its Ok opens the title
            // dialog, so that answer is registered inside before Ok.
            When("TemplateFrm", dialog =>
            {
                ((ListBox)dialog.Controls["listBoxTemplate"]).SelectedIndex = 1;
                WhenMeetInfo("Board");
                Ok(dialog);
            });
            Handler(Explorer, "toolStripButton1_Click");

            MeetNode meet = (MeetNode)root.ListNodes.Single();
            Assert.Equal("Board", meet.TitleName);
            // The single document page of the template holds the two PDF pages written by the
            // constructor.
            Assert.Equal(2, ((BrowseFile)meet.ListNodes.Single()).Viewer.Pages);
            Assert.True(File.Exists(meet.Sqlite.Filename));
            Assert.NotNull(Explorer.FindTreeNode(meet.ListNodes[0]));
        }

        [Fact]
        public void SetCurrent_HidesTheOldMeetingsPages_ShowPageShowsOnlyPagesOfTheCurrent()
        {
            ShowMain();
            BDigForm a = AddPage(NewMeeting("M1"), "A");
            MeetNode m2 = NewMeeting("M2");
            BDigForm b = AddPage(m2, "B");
            // Creating M2 does not change the current meeting, which stays M1.
            Assert.Same(root.ListNodes[0], root.CurMeet);

            Explorer.MineSelectNode = b;
            bool warned = false;
            // Showing a page of a meeting that is not current only warns.
            When("MessageBoxForm", box => { warned = true; box.Close(); });
            Handler(Explorer, "pageContextShow_Click");
            Assert.True(warned);

            Explorer.MineSelectNode = m2;
            Handler(Explorer, "contextSetCurrent_Click");
            Assert.Same(m2, root.CurMeet);
            // Making M2 current hides the pages of M1.
            Assert.True(a.IsHidden);

            // NodeParent of page A is M1, which is made current again before A is opened by double
            // click.
            Explorer.MineSelectNode = a.NodeParent;
            Handler(Explorer, "contextSetCurrent_Click");
            Explorer.MineSelectNode = a;
            Handler(Explorer, "treeViewList_DoubleClick");
            // DoEvents processes the pending activation and layout before the window state is
            // checked.
            Application.DoEvents();
            Assert.False(a.IsHidden);
            Assert.Same(a, main.ActiveMdiChild);
            // The page lies in the main window's document area, not under the docking panel.
            Assert.True(main.Controls.OfType<MdiClient>().Single().Bounds.Contains(main.RectangleToClient(a.RectangleToScreen(a.ClientRectangle))));
        }

        [Fact]
        public void ToolsAndProjection_ActOnThePageShown()
        {
            ShowMain();
            MeetNode meet = NewMeeting("Board");
            PageDrawFrom first = NewScenePage(meet, 120, 90);
            PageDrawFrom second = NewScenePage(meet, 300, 90);
            // The status bar shows the image size of the latest page shown.
            Assert.Equal("Size: " + second.drawArea.drawAreaDoc.Image.Size, main.Controls.OfType<StatusStrip>().Single().Items["Size"].Text);
            Explorer.MineSelectNode = first;
            Handler(Explorer, "pageContextShow_Click");
            // Once the first page is shown again, the pencil acts on it, giving it two seats while
            // the second keeps one.
            PlaceSeat(first, 300, 200);
            Assert.Equal(2, Seats(first).Length);
            Assert.Single(Seats(second));

            // One screen here: the projected page is chosen, then projecting is refused.
            When("MessageBoxForm", box => box.Close());
            // With one screen, the chosen page is marked as projected, and the refusal message is
            // closed by the answer registered above.
            Handler(main, "ProjectionOn_Click");
            Assert.True(first.ProjectionState && first.drawArea.drawAreaDoc.IsProjective);
            Assert.False(second.ProjectionState || second.drawArea.drawAreaDoc.IsProjective);
        }

        [Fact]
        public void Login_ReachesThePagesAlreadyOpen()
        {
            ShowMain();
            PageDrawFrom page = NewScenePage(NewMeeting("Login"), 120, 90);
            // The login type and operation mode are shared statics, so they are saved and restored
            // for later tests.
            ELoginType saved = root.LoginType;
            string mode = Common.CurrentOperationMode;
            Common.SwitchOrdinary(true);
            // SwitchOrdinary(true) passes the user login on to a page that was already open.
            Assert.Equal(ELoginType.COMMAND_USER_LOGIN, page.LoginType);
            root.LoginType = saved;
            Common.CurrentOperationMode = mode;
        }

        [Fact]
        public void DeleteMeeting_RefusedWhileConnected_ThenAsksAndClosesItsPages()
        {
            MeetNode meet = NewMeeting("Board");
            BrowseFile page = ImportDocument(meet);
            Explorer.MineSelectNode = meet;
            // A client in the ClientList makes deletion refused; the TcpClient is never connected.
            meet.ClientList.Add(new MyNetClient(meet) { Client = new TcpClient() });
            When("MessageBoxForm", box => box.Close());
            Handler(Explorer, "ContextDeleteMeet_Click");
            Assert.Contains(meet, root.ListNodes);

            meet.ClientList.Clear();
            // Setting DialogResult to Yes closes the modal box and confirms the deletion.
            When("MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
            Handler(Explorer, "ContextDeleteMeet_Click");
            Assert.Empty(root.ListNodes);
            // Deleting the meeting disposes its pages and clears the current meeting.
            Assert.True(page.IsDisposed);
            Assert.Null(root.CurMeet);
        }

        [Fact]
        public void MeetingProperties_RenameTheMeetingAndItsDatabase_AndSaveTheProject()
        {
            string path = TempFile("project.dig");
            MeetNode meet = NewMeeting("Board");
            ImportDocument(meet);
            WhenFileDialog(path);
            Handler(main, "SaveDig_Click");
            // The database path is taken before the rename, to check that the old file goes away.
            string oldDb = meet.Sqlite.Filename;

            Explorer.MineSelectNode = meet;
            WhenMeetInfo("Council", "Budget");
            Handler(Explorer, "ContextMeetInfo_Click");
            Assert.Equal("Council", meet.TitleName);
            // Renaming the meeting moves its database file to a new name.
            Assert.False(File.Exists(oldDb));
            Assert.Equal("Council", Explorer.FindTreeNode(meet).Text);

            // The project was saved before the rename, so the new title and memo here show that
            // the properties dialog saved the project again.
            main.OpenDig(path);
            MeetNode again = (MeetNode)root.ListNodes.Single();
            Assert.Equal("Council", again.TitleName);
            Assert.Equal("Budget", again.MeetMemo);
            Assert.Single(again.ListNodes);
        }

        [Fact]
        public void CloseAll_HidesEveryPage_ShowPageBringsOneBack()
        {
            ShowMain();
            MeetNode meet = NewMeeting("Board");
            BDigForm a = AddPage(meet, "A");
            BDigForm b = AddPage(meet, "B");

            // Close all is run from one page and hides every page of the meeting without removing
            // them.
            Handler(a, "ToolStripCloseAll_Click");
            Assert.True(a.IsHidden && b.IsHidden);
            Assert.Equal(2, meet.ListNodes.Count);

            Explorer.MineSelectNode = b;
            Handler(Explorer, "pageContextShow_Click");
            Assert.False(b.IsHidden);
            Assert.True(a.IsHidden);
        }

        [Fact]
        public void CopiedPage_PastesIntoAMeetingWithItsObjects_UnderAFreeName()
        {
            ShowMain();
            MeetNode m1 = NewMeeting("M1");
            PageDrawFrom page = NewScenePage(m1, 150, 100);
            MeetNode m2 = NewMeeting("M2");
            Explorer.MineSelectNode = page;
            Handler(Explorer, "Copy_ToolStripMenuItem_Click");

            Explorer.MineSelectNode = m2;
            Handler(Explorer, "Past_ToolStripMenuItem_Click");
            // M2 was empty, so the paste keeps the page's title.
            PageDrawFrom pasted = (PageDrawFrom)m2.ListNodes.Single();
            Assert.Equal(page.TitleName, pasted.TitleName);
            Assert.Equal(Seats(page).Single().MicID, Seats(pasted).Single().MicID);
            Assert.Equal(Seats(page).Single().Rectangle, Seats(pasted).Single().Rectangle);

            Explorer.MineSelectNode = m1;
            Handler(Explorer, "Past_ToolStripMenuItem_Click");
            // Pasting into the page's own meeting prefixes the localized "past file" text to the
            // title.
            Assert.Equal(LanguageHelper.get("solution_explorer_past_file") + page.TitleName, m1.ListNodes[1].TitleName);
            // The pasted copy gets a PageId of its own.
            Assert.NotEqual(page.PageId, ((BDigForm)m1.ListNodes[1]).PageId);
        }

        [Fact]
        public void SavedProject_OpensAgainWithItsMeetingsAndPages()
        {
            string path = TempFile("project.dig");
            ShowMain();
            MeetNode m1 = NewMeeting("M1");
            PageDrawFrom scene = NewScenePage(m1, 120, 90);
            // Row and number are set on the seat to give the saved file seat fields.
            Seats(scene)[0].row = 3;
            Seats(scene)[0].number = 12;
            // a title (Tools > title) and a text on the page
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .First(i => i.Text == LanguageHelper.get("main_form_tool_title")).PerformClick();
            // The menu item only picks the title tool; the dialog opens on the click below, so its
            // answer is registered between the two.
            When("TitleDialog", dialog => { dialog.Controls.OfType<TextBox>().First().Text = "Agenda"; Ok(dialog); });
            ClickAt(scene, 200, 200);
            Handler(main, "ToolText_Click");
            // The text dialog is answered the same way before the click that opens it; Find
            // searches nested controls.
            When("TextDialog", dialog => { dialog.Controls.Find("txtTheText", true)[0].Text = "Welcome"; ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick(); });
            ClickAt(scene, 60, 300);
            NewScenePage(m1, 300, 90);
            m1.MeetStartTime = new DateTime(2024, 5, 6, 9, 30, 0);
            m1.MeetMemo = "Budget";
            MeetNode m2 = NewMeeting("M2");
            // The lock flag of M2 is checked after reopening.
            m2.IsLock = true;
            // SaveDig with a path writes straight to it, with no file dialog.
            main.SaveDig(path);

            main.OpenDig(path);
            Assert.Equal(new[] { "M1", "M2" }, root.ListNodes.Select(m => m.TitleName));
            MeetNode again = (MeetNode)root.ListNodes[0];
            Assert.Equal(new DateTime(2024, 5, 6, 9, 30, 0), again.MeetStartTime);
            Assert.Equal("Budget", again.MeetMemo);
            Assert.True(root.ListNodes[1].IsLock);
            PageDrawFrom sceneAgain = (PageDrawFrom)again.ListNodes[0];
            Assert.Equal(scene.TitleName, sceneAgain.TitleName);
            Assert.Equal(scene.PageId, sceneAgain.PageId);
            // Each page keeps its own objects (page ids are distinct).
            Assert.Equal(Seats(scene).Select(seat => seat.Rectangle), Seats(sceneAgain).Select(seat => seat.Rectangle));
            Assert.Equal(Seats(scene).Select(seat => seat.SeatID), Seats(sceneAgain).Select(seat => seat.SeatID));
            GraphicsList objects = sceneAgain.drawArea.drawAreaDoc.GraphicsList;
            // The title object is found by type name, and its text field is read through
            // reflection.
            DrawObject title = Enumerable.Range(0, objects.Count).Select(i => objects[i]).Single(o => o.GetType().Name == "DrawTitle");
            Assert.Equal("Agenda", title.GetType().GetField("text").GetValue(title));
            Assert.Contains("Welcome", Enumerable.Range(0, objects.Count).Select(i => objects[i]).OfType<DrawText>().Select(text => text.text));
            Assert.Single(Seats((PageDrawFrom)again.ListNodes[1]));
            // The first meeting becomes current on open, and its first page is shown.
            Assert.Same(again, root.CurMeet);
            Assert.False(sceneAgain.IsHidden);
            Assert.Equal(new[] { "root", "system", "user" }, root.UserList.Select(u => u.UserName));
        }

        [Fact]
        public void StartedWithADigPath_TheProgramOpensIt()
        {
            string path = TempFile("project.dig");
            ImportDocument(NewMeeting("Board"));
            main.SaveDig(path);
            Handler(main, "NewDig_Click");

            // The static path is read by the second MainForm at start; using disposes that form
            // while main stays for Dispose.
            MainForm.filePath = path;
            using (MainForm started = new MainForm())
            {
                started.Show();
                Application.DoEvents();
                Assert.Equal("Board", root.ListNodes.Single().TitleName);
                // The reopened document page fits the width of its docked pane.
                ImageCombineViewer viewer = ((BrowseFile)root.ListNodes[0].ListNodes.Single()).Viewer;
                // The page width must be 10 to 30 pixels less than the viewer's width.
                Assert.InRange(viewer.PageWidth, viewer.Width - 30, viewer.Width - 10);
                Assert.Contains("project", started.Text);
            }
        }

        [Fact]
        public void ProjectFile_NamingAFileOutsideTheDatabaseFolder_IsRefused_AndTheOpenProjectStays()
        {
            MeetNode meet = NewMeeting("Board");
            BrowseFile page = ImportDocument(meet);
            string path = TempFile("bad.dig");
            // The database entry in this project file names ..\escaped.db, which lies above the
            // database folder.
            File.WriteAllBytes(path, Encoding.UTF8.GetBytes("1\n0,..\\escaped.db,3\nabc"));
            bool told = false;
            When("MessageBoxForm", box => { told = true; box.Close(); });
            WhenFileDialog(path);
            Handler(main, "OpenDig_Click");

            Assert.True(told);
            // The refused open keeps the existing meeting, its page and its database as they were.
            Assert.Same(meet, root.ListNodes.Single());
            Assert.False(page.IsDisposed);
            Assert.True(File.Exists(meet.Sqlite.Filename));
            // No database file was created outside the folder.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "escaped.db")));
        }
    }
}
