// Stand-in for the docking library's customised DockContent that the first commit was built
// against: DockPanelSuite 3.1.1 has no DockCloseActivePageEvent / DockDoubleClickTabEvent
// virtuals. BDigForm overrides both; the tab strip of Code.PlainDockTheme calls them.
using System;

namespace Code
{
    public class DockContent : WeifenLuo.WinFormsUI.Docking.DockContent
    {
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
    }
}
