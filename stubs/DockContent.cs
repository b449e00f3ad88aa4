// Stand-in (skeleton): see README.
using System;

namespace Code
{
    public class DockContent : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        protected virtual void DockCloseActivePageEvent(object sender, EventArgs e) { }
        protected virtual void DockDoubleClickTabEvent(object sender, EventArgs e) { }
    }
}
