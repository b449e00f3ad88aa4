/*
 * Tests the meeting tree under the root singleton and the pages docked in the main window. xUnit
 * builds a new instance for each test, so the constructor runs before every test: it empties and
 * unlocks the shared root, makes a new main window and adds the meetings M1 and M2 in that order.
 * The tests drive the explorer's and the tab strip's non-public handlers through reflection, then
 * check the tree, the current meeting and the dock panel. Dialogs that the code opens are answered
 * ahead of time through Modal.Answer. Each test that shows the main window closes it at the end.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// The meeting tree (RootNodeSingle, MeetNode, pages) and the docked pages with the plain
    /// docking theme. (The save progress window is run by DbTests' SaveAll tests.)
    /// </summary>
    public class CoreTests
    {
        private readonly RootNodeSingle root = RootNodeSingle.GetInstance();
        private readonly BMainFrm main;
        private readonly MeetNode m1;
        private readonly MeetNode m2;

        public CoreTests()
        {
            Role.SelfRole.getInstance().RoleString = "2/3/4/5/6/7/8/9";
            // The root is process-wide, so meetings, a current meeting or a lock left by an
            // earlier test would otherwise carry into this one.
            root.ListNodes.Clear();
            root.CurMeet = null;
            root.IsLock = false;
            main = new BMainFrm();
            m1 = new MeetNode { TitleName = "M1" };
            m2 = new MeetNode { TitleName = "M2" };
            // M1 is added first, so it is the meeting the explorer makes current when CurMeet is
            // null.
            root.ListNodeAdd(m1);
            root.ListNodeAdd(m2);
        }

        private SolutionExplorer Explorer { get { return main.SolutionExplorer; } }

        /// <summary>
        /// Calls a non-public instance handler by name, with the target as sender and
        /// EventArgs.Empty, as a click would; a misspelt name makes GetMethod return null and the
        /// call throw.
        /// </summary>
        private void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { target, EventArgs.Empty });
        }

        /// <summary>
        /// Answers the next modal window (a dialog the code under test opens itself).
        /// </summary>
        private static void Answer(Action<Form> answer)
        {
            Modal.Answer(f => f.Modal, answer);
        }

        private BDigForm DockPage(DockPanel panel, string title)
        {
            // The page is added under M1 before it is docked, so it also appears under M1 in the
            // explorer tree.
            BDigForm page = new BDigForm(main) { TitleName = title };
            m1.ListNodeAdd(page);
            page.Show(panel, DockState.Document);
            return page;
        }

        private DockPanel ShowDockPanel()
        {
            // The panel fills the main window, and showing the window creates the handles that the
            // tab strip tests use.
            DockPanel panel = new DockPanel { Dock = DockStyle.Fill, Theme = new PlainDockTheme() };
            main.Controls.Add(panel);
            main.Show();
            return panel;
        }

        [Fact]
        public void MeetingsAndPagesUnderTheRoot_TitlesUniqueAmongSiblings()
        {
            // A second meeting titled M1 under the root is refused (false), while below the same
            // title P1 is accepted once under M1 and again under M2.
            Assert.False(root.ListNodeAdd(new MeetNode { TitleName = "M1" }));
            BDigForm p1 = new BDigForm { TitleName = "P1" };
            BDigForm p1InM2 = new BDigForm { TitleName = "P1" };
            Assert.True(m1.ListNodeAdd(p1));
            Assert.False(m1.ListNodeAdd(new BDigForm { TitleName = "P1" }));
            Assert.True(m2.ListNodeAdd(p1InM2));

            Explorer.UpdateTreeNode();
            Assert.Same(p1, Explorer.FindBaseNode(Explorer.FindTreeNode(p1)));
            Assert.Same(p1InM2, Explorer.FindBaseNode(Explorer.FindTreeNode(p1InM2)));
            // The meeting's database file is named after its title: "M2" gives PathDataBase +
            // "M2.db".
            Assert.Equal(Utility.PathDataBase + "M2.db", m2.Sqlite.Filename);
        }

        [Fact]
        public void CurrentMeeting_IsTheRootsCurMeet_FirstMeetingWhenNone()
        {
            Explorer.UpdateTreeNode();
            Assert.Same(m1, root.CurMeet);
            Assert.True(m1.IsCurrent);

            // Selecting M2 and running the "set current" handler moves CurMeet from M1 to M2, and
            // M2's tree node turns bold.
            Explorer.MineSelectNode = m2;
            Click(Explorer, "contextSetCurrent_Click");
            Assert.Same(m2, root.CurMeet);
            Assert.False(m1.IsCurrent);
            Assert.True(Explorer.FindTreeNode(m2).NodeFont.Bold);
        }

        [Fact]
        public void LockedMeeting_HiddenWhileTheRootIsLocked()
        {
            Explorer.UpdateTreeNode();
            Explorer.MineSelectNode = m1;
            // Locks M1, then toggles the lock button. After the first toggle the locked meeting
            // has no tree node; after the second it reappears, underlined.
            Click(Explorer, "ContextLockUnLockMeet_Click");
            Click(Explorer, "toolStripBtnShowLock_Click");
            Assert.True(m1.IsLock);
            Assert.Null(Explorer.FindTreeNode(m1));
            Assert.NotNull(Explorer.FindTreeNode(m2));

            Click(Explorer, "toolStripBtnShowLock_Click");
            Assert.True(Explorer.FindTreeNode(m1).NodeFont.Underline);
        }

        [Fact]
        public void DeletePage_AfterYes_LeavesTheMeetingAndThePanel()
        {
            DockPanel panel = ShowDockPanel();
            BDigForm page = DockPage(panel, "P1");

            // Registered before the call, because OnDeletePage waits on its modal confirmation;
            // Yes lets the deletion go ahead.
            Answer(box => box.DialogResult = DialogResult.Yes);
            page.OnDeletePage(null, EventArgs.Empty);

            Assert.Empty(m1.ListNodes);
            Assert.DoesNotContain(page, panel.Contents);
            Assert.Null(Explorer.FindTreeNode(page));
            main.Close();
        }

        [Fact]
        public void TabCloseButton_HidesTheActivePage()
        {
            DockPanel panel = ShowDockPanel();
            BDigForm p1 = DockPage(panel, "P1");
            BDigForm p2 = DockPage(panel, "P2");
            Control strip = p2.Pane.TabStripControl;

            // The press lands at the centre of a square as high as the strip at its right end,
            // e.g. a strip 300 wide and 24 high gives (288, 12); the test expects this to hide the
            // active page (P2) without disposing it.
            strip.GetType().GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(strip, new object[] { new MouseEventArgs(MouseButtons.Left, 1, strip.Width - strip.Height / 2, strip.Height / 2, 0) });

            Assert.True(p2.IsHidden);
            Assert.False(p2.IsDisposed);
            Assert.False(p1.IsHidden);
            main.Close();
        }

        [Fact]
        public void TabDoubleClick_RenamesThePage_OnlyToAFreeName()
        {
            DockPanel panel = ShowDockPanel();
            BDigForm p1 = DockPage(panel, "P1");
            DockPage(panel, "P2");
            // M1, the meeting holding both pages, is made current before the renames.
            root.CurMeet = m1;
            Control strip = p1.Pane.TabStripControl;
            // 0x0203 is WM_LBUTTONDBLCLK; lParam holds y in the high word and x in the low word,
            // e.g. a height of 24 gives (12 << 16) | 10, a point 10 pixels in on the first tab,
            // P1's.
            Message dblClick = Message.Create(strip.Handle, 0x0203, IntPtr.Zero, (IntPtr)((strip.Height / 2 << 16) | 10));
            // Taken from Control, but Invoke dispatches virtually, so the tab strip's own WndProc
            // override handles the message.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

            // Renaming to P2, which the sibling page already holds, is refused: the nested answer
            // closes the refusal box, and P1 keeps its title.
            Answer(dialog =>
            {
                ((TitleEditFrm)dialog).TitleName = "P2";
                Answer(box => box.Close());
                dialog.DialogResult = DialogResult.OK;
            });
            wndProc.Invoke(strip, new object[] { dblClick });
            Assert.Equal("P1", p1.TitleName);

            // A free name is accepted, and the tree node still maps back to the same page.
            Answer(dialog =>
            {
                ((TitleEditFrm)dialog).TitleName = "P3";
                dialog.DialogResult = DialogResult.OK;
            });
            wndProc.Invoke(strip, new object[] { dblClick });
            Assert.Equal("P3", p1.TitleName);
            Assert.Same(p1, Explorer.FindBaseNode(Explorer.FindTreeNode(p1)));
            main.Close();
        }
    }
}
