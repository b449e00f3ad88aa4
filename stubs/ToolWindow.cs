// Stand-in for the docking library's sample class ToolWindow (not part of the DockPanelSuite
// package): a plain dockable tool window, the base of SolutionExplorer, whose designer part sets
// its dock areas, HideOnClose and ShowHint.
using System;

namespace Code.DigFrm
{
    public class ToolWindow : Code.DockContent
    {
        /// <summary>
        /// Docked, the pane gives the window its size. Mono lays out an AutoSize form's filling
        /// children at their own size, so the window's content would not fill the pane.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            AutoSize = false;
            base.OnLoad(e);
        }
    }
}
