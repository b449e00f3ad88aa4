// Stand-in for the docking library's customised DockContent that the first commit was built
// against: DockPanelSuite 3.1.1 has no DockCloseActivePageEvent / DockDoubleClickTabEvent
// virtuals. BDigForm overrides both; the tab strip of Code.PlainDockTheme calls them.
using System;
using System.Windows.Forms;

namespace Code
{
    public class DockContent : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// The tab strip's close button. By default the pane closes its active content as the
        /// library does (hidden instead when HideOnClose is set).
        /// </summary>
        protected virtual void DockCloseActivePageEvent(object sender, EventArgs e)
        {
            this.Pane.CloseActiveContent();
        }

        /// <summary>
        /// A double-click on this content's tab. Nothing by default.
        /// </summary>
        protected virtual void DockDoubleClickTabEvent(object sender, EventArgs e)
        {
        }

        internal void OnTabCloseButton(object sender)
        {
            DockCloseActivePageEvent(sender, EventArgs.Empty);
        }

        internal void OnTabDoubleClick(object sender)
        {
            DockDoubleClickTabEvent(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Pages are MDI children of the main window (DockingMdi). Mono's MDI window manager throws
        /// when such a child closes while the docking library takes it out of the MDI client, and
        /// its error ends the program; so an MDI child closes here: FormClosing, FormClosed, Dispose.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLOSE && MdiParent != null)
            {
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                OnFormClosing(closing);
                if (closing.Cancel) return;
                OnFormClosed(new FormClosedEventArgs(CloseReason.UserClosing));
                Dispose();
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The same when the main window closes with its pages: Mono raises Closed on each MDI
        /// child, and its window manager's handler throws. The pages are disposed with the window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (MdiParent != null) return;
            base.OnClosed(e);
        }

        /// <summary>
        /// The same when the main window is disposed with its pages: a page leaving the MDI client
        /// turns invisible, and the window manager's handler looks for the client's form, already gone.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (MdiParent != null && Parent == null) return;
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// When the docking library takes a page out of the MDI client, Mono changes its size while
        /// the MDI window manager, which has already lost the MdiParent, still handles SizeChanged
        /// and throws. That one size change is not passed on.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!TopLevel && Parent == null && MdiParent == null) return;
            base.OnSizeChanged(e);
        }
    }
}
