// Stand-in for the window region that DockPanelSuite cuts into the DockPanel on Windows in the
// DockingMdi document style: there the pages (MDI children of the main form, in its MdiClient
// behind the DockPanel) show through a hole over the document area. Mono's X11 child windows have
// no window regions, so the DockPanel covers the pages. This keeps the MdiClient in front of the
// DockPanel, over the content area of the document pane (below its tab strip), so the pages show
// and the active page stays the form's ActiveMdiChild. Mono's MdiClient also shows scroll bars
// (and a size grip) when an MDI child lies outside it, and the docking library parks the inactive
// pages just left of the document area; the MdiClient is given bars that sit in no window.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CaldeLio
{
    public static class MdiDocumentArea
    {
        public static void Attach(Form form, DockPanel dockPanel)
        {
            MdiClient mdiClient = form.Controls.OfType<MdiClient>().First();
            foreach (string name in new[] { "hbar", "vbar", "sizegrip" })
            {
                FieldInfo field = typeof(MdiClient).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null) continue;
                object[] args = name == "sizegrip" ? new object[] { mdiClient } : new object[0];
                field.SetValue(mdiClient, Activator.CreateInstance(field.FieldType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null));
            }
            Action place = () => Place(form, dockPanel, mdiClient);
            EventHandler later = (s, e) =>
            {
                if (form.IsHandleCreated) form.BeginInvoke(place);
            };
            dockPanel.Layout += (s, e) => later(s, e);
            dockPanel.ActiveDocumentChanged += later;
            dockPanel.ContentRemoved += (s, e) => later(s, e);
            form.Shown += later;
        }

        private static void Place(Form form, DockPanel dockPanel, MdiClient mdiClient)
        {
            if (form.IsDisposed) return;
            DockPane pane = dockPanel.Panes.FirstOrDefault(p => p.DockState == DockState.Document && !p.IsHidden);
            Rectangle bounds = Rectangle.Empty;
            if (pane != null)
            {
                Rectangle screen = pane.RectangleToScreen(pane.ClientRectangle);
                int top = pane.TabStripControl.Bottom;
                bounds = form.RectangleToClient(new Rectangle(screen.X, screen.Y + top, screen.Width, screen.Height - top));
                // The MdiClient's border lies outside that area, so the pages fill it exactly.
                Point client = mdiClient.PointToScreen(Point.Empty);
                Rectangle outer = form.RectangleToScreen(mdiClient.Bounds);
                bounds.Inflate(client.X - outer.X, client.Y - outer.Y);
            }
            mdiClient.Dock = DockStyle.None;
            if (mdiClient.Bounds != bounds)
            {
                mdiClient.Bounds = bounds;
                mdiClient.BringToFront();
                if (pane != null) pane.PerformLayout();
            }
        }
    }
}
