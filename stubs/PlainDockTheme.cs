// Stand-in for a DockPanelSuite theme package (ThemeVS2005 and the like are not served here, and
// DockPanel refuses to show contents without a theme): a plain theme that draws a tab strip with a
// close button, a pane caption and splitters. The close button and a double-click on a tab reach
// Code.DockContent's DockCloseActivePageEvent / DockDoubleClickTabEvent. Docking by dragging
// tabs or captions is not offered: no drag is started, so the drag-only factories are never used.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Code
{
    public class PlainDockTheme : ThemeBase
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public PlainDockTheme()
        {
            Factories factories = new Factories();
            Extender.DockPaneStripFactory = factories;
            Extender.DockPaneCaptionFactory = factories;
            Extender.AutoHideStripFactory = factories;
            Extender.AutoHideWindowFactory = factories;
            Extender.DockPaneSplitterControlFactory = factories;
            Extender.WindowSplitterControlFactory = factories;
            Extender.DockWindowFactory = factories;
            Extender.DockIndicatorFactory = factories;
            Extender.PaneIndicatorFactory = factories;
            Extender.PanelIndicatorFactory = factories;
            Extender.DockOutlineFactory = factories;
        }

        /// <summary>
        /// The library's own themes build real drag indicators and outlines; the four drag-only
        /// methods below throw NotSupportedException instead.
        /// </summary>
        private sealed class Factories :
            DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IWindowSplitterControlFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Strip(pane); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new DockPanel.AutoHideWindowControl(panel); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new WindowSplitter(host); }
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new PaneWindow(dockPanel, dockState); }

            // Only a drag asks for these, and no drag is started.
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { throw new NotSupportedException(); }
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { throw new NotSupportedException(); }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { throw new NotSupportedException(); }
            public DockOutlineBase CreateDockOutline() { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Tabs left to right; document panes have a close button at the right end.
        /// </summary>
        private sealed class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private bool IsDocument
            {
                get { return Appearance == DockPane.AppearanceStyle.Document; }
            }

            private Rectangle CloseButton
            {
                get { int size = Height - 6; return new Rectangle(Width - size - 3, 3, size, size); }
            }

            /// <summary>
            /// Tabs are measured again on every call: the text width plus 12 pixels, 2 pixels
            /// apart, starting at x = 2. With text widths 40 and 60, the second tab spans x 56 to
            /// 128. Unlike the library's VS2005 strip, there is no scrolling or overflow list, so
            /// tabs past the width fall outside the control.
            /// </summary>
            private Rectangle TabRectangle(int index)
            {
                int x = 2;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, Font).Width + 12;
                    if (i == index)
                        return new Rectangle(x, 2, width, Height - 2);
                    x += width + 2;
                }
                return Rectangle.Empty;
            }

            protected override int MeasureHeight()
            {
                // A tool window pane with one content shows its name in the caption only.
                if (!IsDocument && Tabs.Count <= 1)
                    return 0;
                return Font.Height + 10;
            }

            /// <summary>
            /// Only repaints; unlike the library's strips, it does not scroll the tab into view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
                Invalidate();
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (TabRectangle(i).Contains(point))
                        return i;
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(TabRectangle(index)));
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return TabRectangle(Tabs.IndexOf(tab));
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    IDockContent content = Tabs[i].Content;
                    Rectangle rect = TabRectangle(i);
                    if (content == DockPane.ActiveContent)
                        e.Graphics.FillRectangle(SystemBrushes.Window, rect);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width, rect.Height - 1);
                    TextRenderer.DrawText(e.Graphics, content.DockHandler.TabText, Font, rect, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                if (IsDocument && Tabs.Count > 0)
                {
                    Rectangle button = CloseButton;
                    button.Inflate(-3, -3);
                    e.Graphics.DrawLine(SystemPens.ControlText, button.Left, button.Top, button.Right, button.Bottom);
                    e.Graphics.DrawLine(SystemPens.ControlText, button.Left, button.Bottom, button.Right, button.Top);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // The library closes a tab on a middle click, past DockCloseActivePageEvent.
                if (e.Button != MouseButtons.Middle)
                    base.OnMouseDown(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                // No drag docking.
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                // The library closes through DockPane.CloseActiveContent. Here a Code.DockContent
                // is asked first through OnTabCloseButton, whose default does the same, and the
                // release is not passed on to the base.
                if (IsDocument && e.Button == MouseButtons.Left && CloseButton.Contains(e.Location) && DockPane.ActiveContent != null)
                {
                    Code.DockContent page = DockPane.ActiveContent as Code.DockContent;
                    if (page != null)
                        page.OnTabCloseButton(this);
                    else
                        DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }

            /// <summary>
            /// Where end-user docking is allowed, the library's strip toggles a tab's content
            /// between floating and docked on a double-click. Here the message never reaches the
            /// base, so a double-click only calls the page's DockDoubleClickTabEvent. It does
            /// nothing off a tab or on content that is not a Code.DockContent. The point is read
            /// from lParam as signed 16-bit x (low word) and y (high word).
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_LBUTTONDBLCLK)
                {
                    int lParam = m.LParam.ToInt32();
                    int index = HitTest(new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16)));
                    Code.DockContent page = index == -1 ? null : Tabs[index].Content as Code.DockContent;
                    if (page != null)
                        page.OnTabDoubleClick(this);
                    return;
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The pane's caption: its text on the caption colour.
        /// </summary>
        private sealed class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                bool active = DockPane.IsActivated;
                e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - 8, Height),
                    active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // No drag docking.
            }

            protected override void WndProc(ref Message m)
            {
                // The library floats the pane on a double-click; a floating pane could not be moved here.
                if (m.Msg != WM_LBUTTONDBLCLK)
                    base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Nothing is auto-hidden in this program (the caption has no auto-hide button). The library
        /// lays this strip over the whole panel and cuts it to its edges with a window region, which
        /// Mono does not honour, so the strip stays hidden.
        /// </summary>
        private sealed class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                Visible = false;
            }

            protected override void SetVisibleCore(bool value)
            {
                base.SetVisibleCore(false);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            protected override IDockContent HitTest(Point point)
            {
                return null;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// The library's dock window (its constructor is not public).
        /// </summary>
        private sealed class PaneWindow : DockWindow
        {
            public PaneWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState)
            {
            }
        }

        /// <summary>
        /// The splitter between a dock window and the rest of the panel.
        /// </summary>
        private sealed class WindowSplitter : SplitterBase
        {
            private readonly ISplitterHost m_host;

            public WindowSplitter(ISplitterHost host)
            {
                m_host = host;
                BackColor = SystemColors.Control;
            }

            protected override int SplitterSize
            {
                get { return m_host.DockPanel.Theme.Measures.SplitterSize; }
            }

            protected override void StartDrag()
            {
                m_host.DockPanel.BeginDrag(m_host, m_host.DragControl.RectangleToScreen(Bounds));
            }
        }
    }
}
