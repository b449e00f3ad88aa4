// Stand-in for the docking library's sample class ToolWindow (not part of the DockPanelSuite
// package): a plain dockable tool window, the base of SolutionExplorer, whose designer part sets
// its dock areas, HideOnClose and ShowHint.
namespace Code.DigFrm
{
    public class ToolWindow : Code.DockContent
    {
    }
}
