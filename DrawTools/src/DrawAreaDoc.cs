/*
 * Keeps the document state behind one DrawArea control: the background image held by KP_DrawObject
 * (zoom, position and on-screen BoundingBox), the GraphicsList of placed objects, the scrollbars
 * and a copy buffer shared by every page. Zoom and scroll handlers change the image first and then
 * call UpdatePanels, which pushes the percentage to the owner's scale box, re-lays the scrollbars
 * and repaints. OnPaint then moves and rescales every object from the image rectangle seen at the
 * previous paint to the current one, so objects stay pinned to the image. Editing tools snapshot
 * the selection into a command, apply the change and push the command into the DrawArea's history
 * only when the change reports success. LoadUIFromSqlite rebuilds a page's objects from the
 * meeting database and sets isLoad, so the next paint draws them where they were stored instead of
 * rescaling them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using KaiwaProjects;
using Excel;
using Role;
using Code.Sqlite;
using System.IO;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;

namespace DrawTools
{
    /// <summary>
    /// One instance serves one DrawArea. The constructor hooks a global copy-page event and unhooks
    /// it when the control is disposed, so only live pages answer that event.
    /// </summary>
    public class DrawAreaDoc
    {
        /// <summary>
        /// Direction sent with AfterZoom. Callers pick it by comparing the requested zoom with the
        /// old one, or from the sign of the mouse-wheel delta.
        /// </summary>
        public enum KpZoom
        {
            ZoomIn,
            ZoomOut
        }

        /// <summary>
        /// ImageViewerZoomEventArgs
        /// </summary>
        public class ImageViewerZoomEventArgs : EventArgs
        {
            /// <summary>
            /// Zoom as a whole percentage, for example 125 for a factor of 1.25.
            /// </summary>
            private int zoom;
            private KpZoom inOut;

            public int Zoom => zoom;

            public KpZoom InOut => inOut;

            public ImageViewerZoomEventArgs(double zoom, KpZoom inOut)
            {
                // The factor is turned into a percent with Math.Round, which rounds halves to
                // even: 0.125 gives 12.5, which rounds to 12 rather than 13.
                this.zoom = Convert.ToInt32(Math.Round((zoom * 100), 0));
                this.inOut = inOut;
            }
        }

        public delegate void ImageViewerZoomEventHandler(object sender, ImageViewerZoomEventArgs e);

        // after zoom
        public event ImageViewerZoomEventHandler AfterZoom;

        /// <summary>
        /// Raises AfterZoom only when something is subscribed. Every caller in this class first
        /// checks that drawing.Image is not null, so no zoom event fires while no image is loaded.
        /// </summary>
        public virtual void OnZoom(ImageViewerZoomEventArgs e)
        {
            if (AfterZoom != null)
            {
                AfterZoom(this, e);
            }
        }

        #region fields

        /// <summary>
        /// The control this document draws on. It supplies the size, the scrollbars, the context
        /// menu, the Owner form and the undo history used throughout the class.
        /// </summary>
        public DrawArea drawArea;
        /// <summary>
        /// Created anew on every import, so no spreadsheet state carries over from one import to
        /// the next.
        /// </summary>
        private OfficeFileManage officeManager;


        /// <summary>
        /// Holds the background image together with its zoom, position and BoundingBox. BoundingBox
        /// is the image rectangle in control coordinates, and it is the reference for every object
        /// position in OnPaint.
        /// </summary>
        public KP_DrawObject drawing;
        /// <summary>
        /// Its double buffer is rebuilt at the control's current size in InitControl, which runs on
        /// each resize.
        /// </summary>
        public KP_DrawEngine drawEngine;

        /// <summary>
        /// Static, so objects copied in one page's document can be pasted in any other page. It
        /// stays null until the first copy, and both paste methods return early while it is null.
        /// </summary>
        private static List<DrawObject> cloneList = null;
        /// <summary>
        /// Enables the context menu's paste item only together with a non-null cloneList.
        /// CopyMeetPage clears it right after its copy, so the whole-page copy fills cloneList but
        /// leaves the paste item disabled.
        /// </summary>
        private static bool isCopy = false;

        private string imageName; // to receive the name chosen from the
        // file dialog

        private bool isScrolling;

        private GraphicsList graphicsList;
        private string title = string.Empty;

        /// <summary>
        /// Arc factor passed to GraphicsList.Arc. OnArcTool resets it to 1 for flags 1 and 3 and to
        /// -1 for flags 2 and 4. The add and reduce tools then step it by 0.1. Because it is
        /// static, all pages share it.
        /// </summary>
        private static float a = 1; //弧形放大比例
        /// <summary>
        /// Flag of the last arc that succeeded, reused by the add and reduce tools. It is 0 until
        /// an arc succeeds.
        /// </summary>
        private static int lastFlag; //记录上次弧形窗口化排列的方式

        // ! this has to be public for the moment
        public bool isLoad = false; //是否在加载窗口记忆位置
        public bool isbackimg = false; //是否绘制背景图片

        /// <summary>
        /// Offscreen copy of the page. PaintMemoryBitmap rebuilds it, and GetMemoryBitmap hands out
        /// clones of it.
        /// </summary>
        Bitmap memoryBitmap;//内存中缓冲的位图

        /// <summary>
        /// When true, every OnPaint also re-renders the page into memoryBitmap and notifies the
        /// owner's node.
        /// </summary>
        public bool IsProjective;
        /// <summary>
        /// Static scratch rectangle. LoadUIFromSqlite uses it to place each unit's name label.
        /// </summary>
        public static Rectangle rectme;

        /// <summary>
        /// Master switch for the scrollbars. When it is false, the layout methods hide the
        /// horizontal and vertical bars and the corner panel.
        /// </summary>
        private bool scrollbars = true;
        /// <summary>
        /// Public so the hosting control can store the cursor position. UpdatePanels passes it on
        /// to SetScrollbarValues.
        /// </summary>
        public Point curMousePos = Point.Empty;

        /// <summary>
        /// Origin of the image rectangle at the previous paint. The value (9999, 9999) marks "no
        /// paint yet", and OnPaint then uses the current origin instead.
        /// </summary>
        private PointF picOldPoint = new PointF(9999, 9999);
        /// <summary>
        /// Size of the image rectangle at the previous paint. OnPaint divides by it to get the
        /// scale ratio, so it starts at (1, 1) rather than zero.
        /// </summary>
        public SizeF picOldSize = new SizeF(1, 1);

        /// <summary>
        /// Process-wide root node. OnExportExcel reads the current meeting's database through it.
        /// </summary>
        RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
        
        /// <summary>
        /// Cursor position recorded by the copy methods.
        /// </summary>
        Point ptStartCopy = Point.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// The Bitmap constructor throws ArgumentException for a zero width or height, so drawArea
        /// must already have a non-empty size when this document is created.
        /// </summary>
        public DrawAreaDoc(DrawArea drawArea)
        {
            this.drawArea = drawArea;
            graphicsList = new GraphicsList();
            this.drawEngine = new KP_DrawEngine(drawArea);
            this.drawing = new KP_DrawObject(drawArea);
            // The initial buffer matches the control's size at construction. PaintMemoryBitmap
            // later replaces it at the size current at that time.
            memoryBitmap = new Bitmap(PanelWidth,PanelHeight);//内存中数据

            // Every page document subscribes to the same global event. CopyMeetPage filters by
            // meeting and page title, so only the matching page acts on it.
            Showinfo._showinf.CopyMeetPage += CopyMeetPage; //复制到整个当前会议
            // Unsubscribes when the control is disposed, so a deleted page stops reacting to copy
            // requests and is no longer referenced by the global event.
            drawArea.Disposed += (s, e) => Showinfo._showinf.CopyMeetPage -= CopyMeetPage; //删除的页面不再响应复制

        }
        #endregion

        public string ImageName
        {
            get { return imageName; }
            set { imageName = value; }
        }


        /// <summary>
        /// Forwards drawArea.Width. The constructor uses it to size the first memory bitmap.
        /// </summary>
        public int PanelWidth
        {
            get
            {
                if (this != null)
                {
                    return drawArea.Width;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Forwards drawArea.Height. The constructor uses it to size the first memory bitmap.
        /// </summary>
        public int PanelHeight
        {
            get
            {
                if (this != null)
                {
                    return drawArea.Height;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Invalidate only queues a repaint for the next paint cycle. The other methods in this
        /// class call Refresh, which repaints at once.
        /// </summary>
        public void InvalidatePanel()
        {
            drawArea.Invalidate();
        }

        /// <summary>
        /// Pixel size of the loaded image as read, before zoom.
        /// </summary>
        public Size OriginalSize => drawing.OriginalSize;

        /// <summary>
        /// Size of the image at the current zoom. The scrollbar math divides it into 101 units.
        /// </summary>
        public Size CurrentSize => drawing.CurrentSize;

        /// <summary>
        /// Write-only. After drawing loads the file, the zoom text, the scrollbar visibility and
        /// the scrollbar positions are refreshed in that order, because SetScrollbarValues reads
        /// the Visible flags that DisplayScrollbars sets.
        /// </summary>
        public string ImagePath
        {
            set
            {
                // we are loading an image, so we need to reset all
                // settings
                drawing.ImagePath = value;
                UpdatePanels(true);
                DisplayScrollbars();
                SetScrollbarValues(Point.Empty);
            }
        }

        /// <summary>
        /// Assigning null is ignored and keeps the current image.
        /// </summary>
        public Bitmap Image
        {
            get { return drawing.Image; }
            set
            {
                if (value != null)
                {
                    drawing.Image = value;

                    if (drawing.CurrentSize.Width > 0)
                    {
                        if (drawing.OriginalSize.Width > 0)
                        {
                            // Percent shown in the owner's scale box: the displayed width over the
                            // original width, rounded to two decimals and then scaled. A 640 px
                            // wide rectangle over an 800 px image gives 0.8, shown as "80%".
                            string s = ((int)(Math.Round(
                                (double)drawing.BoundingBox.Width /
                                (double)drawing.OriginalSize.Width, 2) * 100)) + "%";

                            // Owner may be null while the control is not yet hosted. In that case
                            // the scale box is simply not updated.
                            if (drawArea.Owner != null)
                            {
                                drawArea.Owner.OnExecutedMainFrmSacaleCombox(new SacaleComboxEventArgrs(s));
                            }
                        }
                    }

                    DisplayScrollbars();
                    SetScrollbarValues(Point.Empty);
                    // Reads the size back through the getter, so the status bar shows the size of
                    // the image drawing now holds.
                    Showinfo._showinf.OnSetMainStatusBarLabel("Size", this.Image.Size.ToString());
                }
            }
        }

        /// <summary>
        /// Expressed in percent. The getter turns a factor of 1.5 into 150. The setter divides by
        /// 100 as a double, so 150 gives 1.5 and 75 gives 0.75.
        /// </summary>
        public double Zoom
        {
            get { return System.Math.Round(drawing.Zoom * 100, 0); }
            set
            {
                // Zero and negative percentages are ignored, so the factor handed to SetZoom is
                // always positive.
                if (value > 0)
                {
                    double Zm = value / 100;
                    drawing.SetZoom(Zm);
                    UpdatePanels(true);
                }
            }
        }

        #region Methods

        /// <summary>
        /// Recreates the drawing engine's double buffer at the control's current size. OnReSize
        /// calls this before anything else, so later drawing uses a buffer that matches the
        /// control.
        /// </summary>
        public void InitControl()
        {
            drawEngine.CreateDoubleBuffer(drawArea.Size.Width, drawArea.Size.Height);
            if (!scrollbars)
            {
                drawArea.sbHoriz.Visible = false;
                drawArea.sbVert.Visible = false;
                drawArea.sbPanel.Visible = false;
            }
        }


        private void FocusOnMe()
        {
            drawArea.Focus();
        }


        /// <summary>
        /// Decides which scrollbars are visible. A bar appears when the zoomed image, less a 1%
        /// margin, is larger than the control along that axis.
        /// </summary>
        private void DisplayScrollbars()
        {
            if (scrollbars)
            {
                if (Image != null)
                {
                    // The margin is 1% of the zoomed width, using integer division. For a 1010 px
                    // wide image w is 10, so the horizontal bar shows on a control narrower than
                    // 1000 px.
                    int w = CurrentSize.Width / 100;
                    // horizontal scrollbar
                    if (CurrentSize.Width - w > drawArea.Width)
                    {
                        drawArea.sbHoriz.Visible = true;
                    }
                    else
                    {
                        drawArea.sbHoriz.Visible = false;
                    }

                    // vertical scrollbar
                    if (CurrentSize.Height - w > drawArea.Height)
                    {
                        drawArea.sbVert.Visible = true;
                    }
                    else
                    {
                        drawArea.sbVert.Visible = false;
                    }

                    //Both Visible
                    if (drawArea.sbVert.Visible && drawArea.sbHoriz.Visible)
                    {
                        // With both bars visible, each is shortened by 18 px and the corner panel
                        // fills the square where they would otherwise overlap.
                        drawArea.sbPanel.Visible = true;
                        drawArea.sbVert.Height = drawArea.Height - 18;
                        drawArea.sbHoriz.Width = drawArea.Width - 18;
                    }
                    else
                    {
                        // With one bar or none visible, the visible bar, if any, runs the full
                        // length of its edge.
                        drawArea.sbPanel.Visible = false;

                        if (drawArea.sbVert.Visible)
                        {
                            drawArea.sbVert.Height = drawArea.Height;
                        }
                        else
                        {
                            drawArea.sbHoriz.Width = drawArea.Width;
                        }
                    }
                }
                else
                {
                    // No image means nothing to scroll, so all three parts are hidden.
                    drawArea.sbHoriz.Visible = false;
                    drawArea.sbVert.Visible = false;
                    drawArea.sbPanel.Visible = false;
                }
            }
            else
            {
                drawArea.sbHoriz.Visible = false;
                drawArea.sbVert.Visible = false;
                drawArea.sbPanel.Visible = false;
            }
        }

        /// <summary>
        /// Places the bars 15 px thick along the right and bottom edges and sets their values from
        /// the image position. Both bars use a fixed range of 0 to 100, with the zoomed image split
        /// into 101 equal units.
        /// </summary>
        private void SetScrollbarValues(Point mousePos)
        {
            drawArea.sbVert.SetBounds(drawArea.Width - 15, 0, 15, drawArea.Height - 15);
            drawArea.sbHoriz.SetBounds(0, drawArea.Height - 15, drawArea.Width - 15, 15);
            drawArea.sbPanel.SetBounds(drawArea.Width - 15, drawArea.Height - 15, 15, 15);
            if (scrollbars)
            {
                if (drawArea.sbHoriz.Visible)
                {
                    // OnHorizScroll and OnVertScrool return early while this is true, so they do
                    // not move the image while the values here are being set.
                    isScrolling = true;

                    double w = CurrentSize.Width / 101d;
                    // Thumb size in scroll units is the control width divided by one unit. For a
                    // 2020 px wide image a unit is 20 px, so an 800 px control gives LargeChange
                    // 40.
                    double nw = drawArea.Width / w;

                    drawArea.sbHoriz.Minimum = 0;
                    drawArea.sbHoriz.Maximum = 100;
                    // set the large change value: how much is shown
                    // in the panel
                    drawArea.sbHoriz.LargeChange = Convert.ToInt32(Math.Round(nw, 0));

                    // An image shifted left by 400 px has BoundingBox.X of -400, which gives 400 /
                    // 20 = 20 units of scroll.
                    double ws = -drawing.BoundingBox.X / w;
                    if (ws > drawArea.sbHoriz.Maximum)
                    {
                        // Clamps to the highest value a user can reach by dragging, Maximum -
                        // LargeChange + 1. With LargeChange 40 that is 61.
                        drawArea.sbHoriz.Value = drawArea.sbHoriz.Maximum - drawArea.sbHoriz.LargeChange +
                                                 ((drawArea.sbHoriz.LargeChange > 0) ? 1 : 0);
                    }
                    else if (ws < 0)
                    {
                        drawArea.sbHoriz.Value = 0;
                    }
                    else
                    {
                        drawArea.sbHoriz.Value = Convert.ToInt32(Math.Round(ws, 0));
                    }

                    isScrolling = false;
                }

                if (drawArea.sbVert.Visible)
                {
                    isScrolling = true;

                    // Same computation as the horizontal bar, with the zoomed height, the control
                    // height and BoundingBox.Y.
                    double h = CurrentSize.Height / 101d;
                    double nh = drawArea.Height / h;

                    drawArea.sbVert.Minimum = 0;
                    drawArea.sbVert.Maximum = 100;
                    // set the large change value: how much is shown
                    // in the panel
                    drawArea.sbVert.LargeChange = Convert.ToInt32(Math.Round(nh, 0));

                    double hs = -drawing.BoundingBox.Y / h;
                    if (hs > drawArea.sbVert.Maximum)
                    {
                        // Clamps to Maximum - LargeChange + 1, the highest value a drag can reach.
                        drawArea.sbVert.Value = drawArea.sbVert.Maximum - drawArea.sbVert.LargeChange +
                                                ((drawArea.sbVert.LargeChange > 0) ? 1 : 0);
                    }
                    else if (hs < 0)
                    {
                        drawArea.sbVert.Value = 0;
                    }
                    else
                    {
                        drawArea.sbVert.Value = Convert.ToInt32(Math.Round(hs, 0));
                    }

                    isScrolling = false;
                }
            }
            else
            {
                drawArea.sbHoriz.Visible = false;
                drawArea.sbVert.Visible = false;
            }
        }

        /// <summary>
        /// Refresh repaints the control first, which erases the previous frame. The XOR frame is
        /// then drawn in screen coordinates, so rect must come from CalculateReversibleRectangle or
        /// be in screen coordinates already.
        /// </summary>
        public void DrawReversibleRectangle(Rectangle rect)
        {
            drawArea.Refresh();
            ControlPaint.DrawReversibleFrame(rect, Color.LightGray, FrameStyle.Thick);
        }

        /// <summary>
        /// Turns two client points into a screen rectangle with a non-negative size whatever the
        /// drag direction. For a start of (100, 50) and an end of (40, 80), after the screen offset
        /// is applied, X starts at 40 with width 60 and Y starts at 50 with height 30.
        /// </summary>
        public Rectangle CalculateReversibleRectangle(Point ptSelectStart, Point ptSelectEnd)
        {
            Rectangle rect = new Rectangle();

            // Both points are converted to screen coordinates, because
            // ControlPaint.DrawReversibleFrame draws on the screen.
            ptSelectStart = drawArea.PointToScreen(ptSelectStart);
            ptSelectEnd = drawArea.PointToScreen(ptSelectEnd);

            if (ptSelectStart.X < ptSelectEnd.X)
            {
                rect.X = ptSelectStart.X;
                rect.Width = ptSelectEnd.X - ptSelectStart.X;
            }
            else
            {
                rect.X = ptSelectEnd.X;
                rect.Width = ptSelectStart.X - ptSelectEnd.X;
            }


            if (ptSelectStart.Y < ptSelectEnd.Y)
            {
                rect.Y = ptSelectStart.Y;
                rect.Height = ptSelectEnd.Y - ptSelectStart.Y;
            }
            else
            {
                rect.Y = ptSelectEnd.Y;
                rect.Height = ptSelectStart.Y - ptSelectEnd.Y;
            }

            return rect;
        }

        /// <summary>
        /// Reads the scale box text, for example "150%", which becomes 1.5. double.Parse throws
        /// FormatException on text that is not a number, and nothing here catches it.
        /// </summary>
        public void OncbZoomSelectedIndexChanged(ToolStripComboBox cbZoom, object sender, EventArgs e)
        {
            double zo = double.Parse(cbZoom.Text.Replace("%", "")) / 100;
            // Factors above 10, that is more than 1000%, are ignored and leave the zoom unchanged.
            if (zo > 10)
            {
                return;
            }
            double oldzoom = drawing.Zoom;

            // we need to set the new zoom and update the panels
            if (drawing.Zoom != zo)
            {
                drawing.SetZoom(zo);
                if (drawing.Image != null)
                {
                    // The direction compares the requested factor with the old one. The event
                    // carries drawing.Zoom as it is after SetZoom.
                    if (zo > oldzoom)
                    {
                        OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomIn));
                    }
                    else
                    {
                        OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomOut));
                    }
                }



                UpdatePanels(true);
            }
        }

        /// <summary>
        /// Filters what can be typed into the scale box. Digits are never handled here, so they
        /// pass through. Non-digits are handled as follows: '.' and Backspace pass through, Enter
        /// applies the typed value, and any other key is swallowed.
        /// </summary>
        public void OncbZoomKeyPress(ToolStripComboBox cbZoom,object sender, KeyPressEventArgs e)
        {
            try
            {
                // verify the KeyPress event
                if (!char.IsDigit(e.KeyChar))
                {
                    if (e.KeyChar == '.')
                    {
                        e.Handled = false;
                    }
                    else if (e.KeyChar == (char)Keys.Back)
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        if (e.KeyChar == (char)Keys.Enter)
                        {
                            // we are trying an adhoc zoom value, limited to one
                            // decimal place
                            int adhocZoom = 0;
                            // Only whole numbers take effect. "150%" gives 150, which becomes 1.5.
                            // Text containing a decimal point fails to parse, which leaves
                            // adhocZoom at 0, so nothing is applied.
                            int.TryParse(cbZoom.Text.Replace("%", ""), out adhocZoom);

                            if (adhocZoom > 0)
                            {
                                double zo = adhocZoom / 100d;
                                drawing.SetZoom(zo);
                                UpdatePanels(true);
                            }

                        }

                        // Marks Enter and every other non-digit key as handled, so those keys do
                        // not reach the text box.
                        e.Handled = true;
                    }

                }
            }
            catch (Exception error)
            {
                // Any exception is reported in a message box instead of propagating out of the key
                // handler.
                MessageBox.Show("ImageViewer error: " + error.ToString());
            }
        }


        // zoom in
        public void OnZoomIn(object sender, EventArgs e)
        {
            // drawing decides the step size. The event afterwards reports the resulting factor.
            drawing.ZoomIn();

            if (drawing.Image != null)
            {
                OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomIn));
            }

            UpdatePanels(true);
        }

        // zoom out
        public void OnZoomOut(object sender, EventArgs e)
        {
            // drawing decides the step size. The event afterwards reports the resulting factor.
            drawing.ZoomOut();

            if (drawing.Image != null)
            {
                OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomOut));
            }

            UpdatePanels(true);
        }

        /// <summary>
        /// Does nothing until an image with a positive current and original width is loaded. The
        /// order matters: the scale text first, then visibility, then the values SetScrollbarValues
        /// computes from that visibility, and last a synchronous Refresh that runs OnPaint to
        /// reposition the objects.
        /// </summary>
        public void UpdatePanels(bool updatePreview)
        {
            if (drawing.CurrentSize.Width > 0)
            {
                if (drawing.OriginalSize.Width > 0)
                {
                    string s = ((int)(Math.Round(
                        (double)drawing.BoundingBox.Width /
                        (double)drawing.OriginalSize.Width, 2) * 100)) + "%";
                    if (drawArea.Owner != null)
                    {
                        drawArea.Owner.OnExecutedMainFrmSacaleCombox(new SacaleComboxEventArgrs(s));
                    }
                    DisplayScrollbars();

                    SetScrollbarValues(curMousePos);

                    drawArea.Refresh();
                }

            }
        }

        /// <summary>
        /// Only pushes the text "100%" to the owner's scale box. No zoom is set in this method.
        /// </summary>
        public void OnFitToScreen()
        {
            if (drawArea.Owner != null)
            {
                drawArea.Owner.OnExecutedMainFrmSacaleCombox(new SacaleComboxEventArgrs("100%"));
            }
        }

        /// <summary>
        /// drawing.Scroll applies the wheel change. The reported direction follows the wheel: a
        /// negative Delta (wheel toward the user) reports ZoomOut, anything else reports ZoomIn.
        /// </summary>
        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // pan zoom in or out, as we scroll with the mouse
            // wheel
            drawing.Scroll(this, e);


            if (drawing.Image != null)
            {
                if (e.Delta < 0)
                {
                    OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomOut));
                }
                else
                {
                    OnZoom(new ImageViewerZoomEventArgs(drawing.Zoom, KpZoom.ZoomIn));
                }
            }

            // UpdatePanels runs even with no image loaded, but it returns early in that case.
            UpdatePanels(true);
        }


        #endregion

        #region graphics fields

        /// <summary>
        /// Document title, stored as given.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// The setter replaces the list the document works on. Methods that go through the property
        /// and methods that read the graphicsList field both see the replacement.
        /// </summary>
        public GraphicsList GraphicsList
        {
            get { return graphicsList; }
            set { graphicsList = value; }
        }

        #endregion

        #region 处理调入背景图响应事件
        /// <summary>
        /// Maps every object's position and size from the current image rectangle to a new width
        /// and height. An object at X = 200 on a 1000 px wide rectangle, with Fwidth 500, moves to
        /// X = 100, and its width is halved the same way.
        /// </summary>
        public void ReSetAfterBackground(int Fwidth,int FHeight)//(调入背景图片后。/宽度/高度)
        {
            SizeF newSize = new SizeF();
            DrawObject item = null;
            var rectangle = drawing.BoundingBox;
            PointF pt = PointF.Empty;

            // The divisor is the current on-screen image size. A zero-size rectangle makes the
            // float division yield infinity or NaN rather than throw.
            var size = (SizeF)rectangle.Size;

            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                item = this.GraphicsList[i];
                newSize = new SizeF(item.Width * Fwidth / size.Width, item.Height * FHeight / size.Height);
                pt = new PointF(item.X * Fwidth / size.Width, item.Y * FHeight / size.Height);


                item.GetPoint = pt;
                item.GetSize = newSize;


            }
        }
        #endregion

        #region 处理Paint
        /// <summary>
        /// Draws the background first and then the objects on top. Unless isLoad is set, each
        /// object is first moved and scaled so that it keeps its place relative to an image that
        /// may have been panned or zoomed since the last paint.
        /// </summary>
        public void OnPaint(BufferedGraphics e)
        {

            // High-quality smoothing for the lines and shapes, combined with fast compositing for
            // blending.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;

            drawing.Draw(e.Graphics, drawArea.isLoadBackgroudImage, drawArea.backGroudColor);
            var rectangle = drawing.BoundingBox;

            var size = (SizeF)rectangle.Size;
            var ptTransLate = (PointF)rectangle.Location;
            // The rescaling path runs only for a non-empty list while no load is pending. An empty
            // list with isLoad false draws nothing beyond the background.
            if (this.GraphicsList != null && this.GraphicsList.Count > 0 && !isLoad)
            {

                long documentItemCount = graphicsList.Count;

                PointF ptTransLateOld = PointF.Empty;
                PointF ptTransLateNew = PointF.Empty;
                for (long documentItemNumber = documentItemCount - 1; documentItemNumber >= 0; documentItemNumber--)
                {
                    DrawObject tmp_item = this.GraphicsList[(int)documentItemNumber];

                    var scaleValue = tmp_item.GetSize;
                    ptTransLateOld = tmp_item.GetPoint;
                    // Before the first paint there is no previous origin, so the offset is taken
                    // against the current one.
                    if (picOldPoint == new PointF(9999, 9999))
                    {
                        ptTransLateNew = new PointF(ptTransLateOld.X - rectangle.X,
                            ptTransLateOld.Y - rectangle.Y);
                    }
                    else
                    {
                        // Offset of the object from the image origin at the last paint. With an
                        // old origin of (100, 50) and an object at (300, 250), the offset is (200,
                        // 200).
                        ptTransLateNew = new PointF(ptTransLateOld.X - picOldPoint.X,
                            ptTransLateOld.Y - picOldPoint.Y);
                    }

                    // The offset grows or shrinks with the image. If the image went from 800 x 600
                    // to 1600 x 1200, the offset (200, 200) becomes (400, 400).
                    ptTransLateNew = new PointF(ptTransLateNew.X * size.Width / picOldSize.Width,
                        ptTransLateNew.Y * size.Height / picOldSize.Height);
                    // Back to control coordinates. With a new origin of (60, 40) the object lands
                    // at (460, 440).
                    ptTransLateOld = new PointF(ptTransLateNew.X + ptTransLate.X,
                        ptTransLateNew.Y + ptTransLate.Y);

                    // The object's size scales by the same ratio, so a 40 x 20 object becomes 80 x
                    // 40 in the example above.
                    scaleValue = new SizeF(scaleValue.Width * size.Width / picOldSize.Width,
                        scaleValue.Height * size.Height / picOldSize.Height);
                    tmp_item.GetSize = scaleValue;
                    // Current zoom as a factor, for example 2.0 at 200%.
                    tmp_item.ScaleVal = (float)Zoom / 100.0f;
                    tmp_item.GetPoint = ptTransLateOld;
                    // Stores the image-relative offset, before the new origin is added.
                    tmp_item.prejectivepot = ptTransLateNew;

                }



                // The list draws itself after every object has been repositioned.
                this.GraphicsList.Draw(e.Graphics, drawArea.drawAreaDoc.GraphicsList);


            }
            else if (isLoad)
            {
                if (this.GraphicsList == null)
                {
                    return;
                }
                this.GraphicsList.Draw(e.Graphics, drawArea.drawAreaDoc.GraphicsList);
                isLoad = false;
            }

            // Remembered on every paint, including one with no objects, so the next paint scales
            // from the rectangle that was actually on screen.
            picOldPoint = ptTransLate;
            picOldSize = size;
            // Projection mode renders a second copy of the page for outside use.
            if (IsProjective)
            {
                PaintMemoryBitmap();
            }
        }



        /// <summary>
        /// Re-renders the background and the objects, at their current positions and without
        /// rescaling, into a new bitmap sized to the control. The previous bitmap is disposed
        /// first.
        /// </summary>
        public void PaintMemoryBitmap()//将已经缓存的图片数据绘制到内存位图中
        {
            if (this.memoryBitmap != null)
            {
                this.memoryBitmap.Dispose();
                this.memoryBitmap = null;
            }

            // For a zero-size control the method returns with memoryBitmap set to null.
            // GetMemoryBitmap would then throw NullReferenceException until a later call succeeds.
            if (drawArea.Width == 0 || drawArea.Height == 0)
                return;

            this.memoryBitmap = new Bitmap(drawArea.Width, drawArea.Height);
            Graphics g1 = Graphics.FromImage(this.memoryBitmap);

            g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;


            this.drawing.Draw(g1, drawArea.isLoadBackgroudImage, drawArea.backGroudColor);

            this.graphicsList.Draw(g1, drawArea.drawAreaDoc.GraphicsList);
            g1.Dispose();
            // Tells the owner's node that a fresh bitmap is ready. drawArea.Owner must be set at
            // this point.
            drawArea.Owner.Model_mynode.m_MyEvent.OnReFresh(true);

        }

        /// <summary>
        /// Returns a clone, so the caller owns and disposes its own copy, and the next
        /// PaintMemoryBitmap can dispose the internal bitmap without affecting it.
        /// </summary>
        public Bitmap GetMemoryBitmap()//复制该类中的memorybitmap的缓存数据，并提供给外界使用
        {
            Bitmap copyMemoryBitmap = (Bitmap)memoryBitmap.Clone();
            return copyMemoryBitmap;
        }

        #endregion

        #region 处理鼠标双击
        /// <summary>
        /// Hit-tests the objects in list order, and the first object whose HitTest returns 0 wins.
        /// If that object is not already selected the selection is cleared, so double-clicking
        /// inside a multi-selection keeps the selection.
        /// </summary>
        public void OnDoubleClick(object sender, MouseEventArgs e)
        {
            Point pt = e.Location;
            int i = this.GraphicsList.Count;
            DrawObject gr = null;
            for (int n = 0; n < i; n++)
            {
                if (this.GraphicsList[n].HitTest(pt) == 0)
                {
                    gr = this.GraphicsList[n];
                    break;
                }
            }
            if (gr != null)
            {
                if (!gr.Selected)
                {
                    this.GraphicsList.UnselectAll();
                }
                gr.Selected = true;
                // The object handles the double-click itself after it has been made selected.
                gr.OnDoubleClick();
            }
        }
        #endregion

        #region 激发窗体大小变化响应事件

        /// <summary>
        /// The order matters: first the buffer is rebuilt at the new size, then the image is pulled
        /// back into view, then the scale text, scrollbars and paint are updated from the corrected
        /// position.
        /// </summary>
        public void OnReSize(object sender, EventArgs e)
        {
            InitControl();
            drawing.AvoidOutOfScreen();
            UpdatePanels(true);
        }
        #endregion

        #region 验证选择多个元素类型是否一致
        /// <summary>
        /// Compares each selected object's Type with the first one's. An empty selection or a
        /// single object counts as the same type.
        /// </summary>
        public bool isSameElement()
        {
            string oldType = null;
            string curType = null;
            foreach (DrawObject gr in this.GraphicsList.Selection)
            {
                if (oldType == null)
                {
                    oldType = gr.Type;
                }
                curType = gr.Type;

                if (oldType != curType)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
        #region 调入位置
        /// <summary>
        /// Positions are applied by the list itself, from the list name given.
        /// </summary>
        public void OnSetGraphics(DrawArea drawarea, string lstname)
        {
            graphicsList.SetGraphics(drawarea, lstname);
        }
        #endregion

        #region 上下文菜单
        /// <summary>
        /// Hit-tests like OnDoubleClick and then decides which menu to show. The object's own menu
        /// opens when an object was hit and the whole selection shares its type. Otherwise the
        /// general menu opens, except for the Vote login type, which gets no menu.
        /// </summary>
        public void OnContextMenu(MouseEventArgs e)
        {
            Point pt = e.Location;
            int i = this.GraphicsList.Count;
            int n;
            DrawObject gr = null;
            for (n = 0; n < i; n++)
            {
                if (this.GraphicsList[n].HitTest(pt) == 0)
                {
                    gr = this.GraphicsList[n];
                    break;
                }
            }
            if (gr != null)
            {
                if (!gr.Selected)
                {
                    this.GraphicsList.UnselectAll();
                }

                gr.Selected = true;

            }
            //粘贴项仅在已复制时可用
            if (isCopy && cloneList != null)
                drawArea.contextMenu.Items[2].Enabled = true;
            else
                drawArea.contextMenu.Items[2].Enabled = false;


            bool mul = false;

            // With more than one object selected, the object's menu is told to act on the group.
            if (this.GraphicsList.Selection.Count() > 1)
                mul = true;


            if (gr != null && isSameElement())
            {
                //添加右击时的上下文菜单
                gr.OpenContextMenu(mul, (int)drawArea.Owner.LoginType, drawArea.PointToScreen(pt));
            }
            else
            {
                if(drawArea.Owner.LoginType != ELoginType.Vote)
                    drawArea.contextMenu.Show(drawArea.PointToScreen(pt));
            }
        }

        #endregion

        #region 水平垂直滚动条
        /// <summary>
        /// Inverse of SetScrollbarValues: a scroll value times one unit gives the pixel offset.
        /// Value 20 on a 2020 px high image gives 20 x 20 = 400 px. AvoidOutOfScreen then clamps
        /// the position, and UpdatePanels syncs the bars and repaints.
        /// </summary>
        public void OnVertScrool(object sender, ScrollEventArgs e)
        {
            if (!isScrolling)
            {
                // set the image's position
                double nh = CurrentSize.Height / 101d;
                double posY = e.NewValue * nh;
                drawing.SetPositionY(Convert.ToInt32(Math.Round(posY, 0)));
                drawing.AvoidOutOfScreen();
                UpdatePanels(true);
            }

        }

        /// <summary>
        /// Same as the event handler, for callers that supply the scroll value directly. It is also
        /// ignored while isScrolling is true.
        /// </summary>
        public void OnVertScrool(int Vvalue)
        {
            if (!isScrolling)
            {
                // set the image's position
                double nh = CurrentSize.Height / 101d;
                double posY = Vvalue * nh;
                drawing.SetPositionY(Convert.ToInt32(Math.Round(posY, 0)));
                drawing.AvoidOutOfScreen();
                UpdatePanels(true);
            }
        }

        /// <summary>
        /// Horizontal counterpart: for a 2020 px wide image, value 20 gives SetPositionX(400)
        /// before the clamp and repaint.
        /// </summary>
        public void OnHorizScroll(object sender, ScrollEventArgs e)
        {
            if (!isScrolling)
            {
                // set the image's position
                double nw = CurrentSize.Width / 101d;
                double posX = e.NewValue * nw;
                drawing.SetPositionX(Convert.ToInt32(Math.Round(posX, 0)));
                drawing.AvoidOutOfScreen();
                UpdatePanels(true);
            }

        }

        /// <summary>
        /// Same as the horizontal event handler, for callers that supply the value directly.
        /// </summary>
        public void OnHorizScroll(int Hvalue)
        {
            if (!isScrolling)
            {
                // set the image's position
                double nw = CurrentSize.Width / 101d;
                double posX = Hvalue * nw;
                drawing.SetPositionX(Convert.ToInt32(Math.Round(posX, 0)));
                drawing.AvoidOutOfScreen();
                UpdatePanels(true);
            }

        }
        #endregion

        #region 处理搜索

        /// <summary>
        /// SearchUnit receives this document and reports whether anything matched. The page
        /// repaints on a match, and the user sees a localized notice otherwise.
        /// </summary>
        public void OnSearch(string word, int match)
        {
            bool r = this.GraphicsList.SearchUnit(word, match, this);
            if (r)
                drawArea.Refresh();
            else
                MessageBox.Show(LanguageHelper.get("draw_area_doc_not_search_target"), "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion

        #region 导入EXCEL数据
        /// <summary>
        /// The setup dialog must be confirmed before the file dialog opens. The chosen filter picks
        /// the reader format and importExcelFile fills graphicsList directly. The repaint and the
        /// completion message happen only when the import reports success.
        /// </summary>
        public void OnImportExcel()
        {
            officeManager = new OfficeFileManage();
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string excelVersion = "";

            openFileDialog1.Filter = "Excel 97/2000/2003 File(*.xls)|*.xls|Excel 2007/2010 File(*.xlsx)|*.xlsx";
            ExcelSetup excelSetupDlg = new ExcelSetup();
            if (DialogResult.OK == excelSetupDlg.ShowDialog())
            {
                if (DialogResult.OK == openFileDialog1.ShowDialog())
                {
                    // FilterIndex is 1-based: 1 is the .xls entry, and anything else is treated as
                    // .xlsx.
                    if (openFileDialog1.FilterIndex == 1)
                        excelVersion = ExcelVersion.Excel8;
                    else
                        excelVersion = ExcelVersion.Excel12;

                    if (officeManager.importExcelFile(openFileDialog1.FileName, excelVersion, graphicsList))
                    {
                        drawArea.Refresh();
                        MessageBox.Show(LanguageHelper.get("draw_area_doc_import_complete"), "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
            }
        }
        #endregion

        #region 导出EXCEL数据
        /// <summary>
        /// Exports the current meeting's unit table to a spreadsheet. A missing table is reported
        /// before the file dialog opens. Empty unit rows or an empty EXCEL_SETUP table are reported
        /// only after a file has been chosen, and then nothing is written.
        /// </summary>
        public void OnExportExcel()
        {
            DataTable dType = m_RootNodeSingle.CurMeet.Sqlite.GetTableTB_UNIT_DIG();
            if (dType == null)
            {
                MessageBox.Show(LanguageHelper.get("draw_area_doc_not_found_datasource"));
                return;
            }
            DataTable excelType = m_RootNodeSingle.CurMeet.Sqlite.GetTableEXCEL_SETUP();
            string excelPath = "";
            var dialog = new SaveFileDialog();
            dialog.Filter = "Excel 97/2000/2003 File(*.xls)|*.xls|Excel 2007/2010 File(*.xlsx)|*.xlsx";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string excelVersion;
                if (dialog.FilterIndex == 1)
                    excelVersion = ExcelVersion.Excel8;
                else
                    excelVersion = ExcelVersion.Excel12;
                excelPath = dialog.FileName;
                if (dType.Rows.Count <= 0)
                {
                    MessageBox.Show(LanguageHelper.get("draw_area_doc_not_datasource_export"));
                    return;
                }
                if (excelType.Rows.Count <= 0)
                {
                    MessageBox.Show(LanguageHelper.get("draw_area_doc_not_datasource_struct"));
                    return;
                }
                // The headers are the column names of the EXCEL_SETUP table, not the values stored
                // in its rows.
                string[] titles = new string[excelType.Columns.Count];
                for (int i = 0; i < titles.Length; i++)
                {
                    titles[i] = excelType.Columns[i].ColumnName;
                }
                NPOIExcelFile.export(dType, titles, excelPath);
                MessageBox.Show(LanguageHelper.get("draw_area_doc_import_success"));
            }
        }


        #endregion

        #region 删除
        /// <summary>
        /// The command is built before the deletion, so it captures the state before the change. It
        /// joins the history only when DeleteSelection reports that something was removed.
        /// </summary>
        public void OnDeleteObject()
        {
            CommandDelete cmdDelete = new CommandDelete(graphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.DeleteSelection())
            {
                drawArea.Refresh();

                drawArea.AddCommandToHistory(cmdDelete);


            }
        }

        #endregion

        #region 复制所有到整个项目
        /// <summary>
        /// Handler for the global copy-page request. Only the document whose owner node title
        /// matches the meeting and whose owner title matches the page goes on.
        /// </summary>
        void CopyMeetPage(object sender, MyEventArgs e)
        {
            string titleMeet = e.meetname;
            string titlePage = e.pagename;
            if(((BaseNode)drawArea.Owner.Model_mynode).TitleName != titleMeet)
                return;
            if (drawArea.Owner.TitleName != titlePage)
                return;
            // Stores the background image and the owner's zoom box in PageDrawFrom's static fields
            // alongside the object copy.
            PageDrawFrom.bmp_copy = this.Image;
            PageDrawFrom.toolStripCbZoom_copy = drawArea.Owner.toolStripCbZoom;
            // Selects everything first, because the copy command clones the selection.
            this.GraphicsList.SelectAll();
            OnCopyObject(true);
            // Cleared after the copy, so the objects sit in cloneList while the context-menu paste
            // item stays disabled.
            isCopy = false;
        }
        #endregion
        #region 复制
        /// <summary>
        /// Fills the shared cloneList through CommandCopy with its extra flag set to true, and
        /// marks a copy as pending.
        /// </summary>
        public void OnCopyObject(bool copypage)
        {
            cloneList = new CommandCopy(graphicsList, this, true).cloneList;
            //得到相对WINDOW的坐标
            Point pt = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            //再转换得到相对窗体的坐标
            ptStartCopy = drawArea.PointToClient(pt);
            // The value kept is the cursor's screen position, because it is assigned after the
            // client-coordinate conversion.
            ptStartCopy = pt;//存储起始坐标

            isCopy = true;
        }

        /// <summary>
        /// Same as the overload above but builds the CommandCopy without the extra flag.
        /// </summary>
        public void OnCopyObject()
        {
            cloneList = new CommandCopy(graphicsList, this).cloneList;
            //得到相对WINDOW的坐标
            Point pt = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            //再转换得到相对窗体的坐标
            ptStartCopy = drawArea.PointToClient(pt);
            ptStartCopy = pt;//存储起始坐标

            isCopy = true;
        }
        #endregion

        #region 粘贴
        /// <summary>
        /// Pastes at (0, 0) with PasteSelection's last argument set to false, and adds no history
        /// entry. The selection is cleared even when there is nothing to paste.
        /// </summary>
        public void OnPasteObject(bool refesh)
        {
            this.GraphicsList.UnselectAll();
            Point ptPaste = new Point();
            ptPaste.X = 0;
            ptPaste.Y = 0;

            if (cloneList == null) return;

            if (this.GraphicsList.PasteSelection(ptPaste, cloneList, drawArea,false))
            {
                if (refesh)
                    drawArea.Refresh();
            }

            // Set whenever cloneList exists, even if PasteSelection reported nothing pasted, so
            // the next paint draws without rescaling.
            isLoad = true;
        }

        /// <summary>
        /// Pastes at the given point, truncated to whole pixels: (12.9, 3.2) becomes (12, 3). The
        /// paste command is added to history after the attempt, whether or not PasteSelection
        /// reported success.
        /// </summary>
        public void OnPasteObject(PointF PastePoint)
        {
            this.GraphicsList.UnselectAll();
            Point ptPaste = new Point();
            if (cloneList == null) return;

            ptPaste.X = (int)PastePoint.X;
            ptPaste.Y = (int)PastePoint.Y;

            if (this.GraphicsList.PasteSelection(ptPaste, cloneList, drawArea))
            {
                drawArea.Refresh();
            }

            CommandPaste cmdPaste = new CommandPaste(graphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);

            drawArea.AddCommandToHistory(cmdPaste);
        }

        #endregion

        #region 克隆
        /// <summary>
        /// Clones only the selected objects and keeps each one's ID and Selected flag. The undoable
        /// tools use the result as their "before" snapshot.
        /// </summary>
        public GraphicsList CloneGraphicsList()
        {
            GraphicsList gl = new GraphicsList();
            DrawObject cloneObj = null;
            foreach (var obj in graphicsList.Selection)
            {
                cloneObj = obj.Clone();
                // The clone is added before its ID and selection are copied. Both are set after
                // Add, so they are the values the clone keeps.
                gl.Add(cloneObj);
                cloneObj.ID = obj.ID;
                cloneObj.Selected = obj.Selected;
            }
            return gl;
        }
        #endregion

        #region 横向向左对齐
        /// <summary>
        /// Pattern shared by the layout tools below: snapshot the selection and the image
        /// rectangle, apply the change, and only when the change reports success repaint, record
        /// the new state and push the command into history.
        /// </summary>
        public void OnAlignTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.AlignSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 纵向向上对齐
        /// <summary>
        /// Same snapshot, apply and record pattern, using ValignSelection.
        /// </summary>
        public void OnValignTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.ValignSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 水平增加间隔
        /// <summary>
        /// Same pattern. The spacing step itself is decided by the list.
        /// </summary>
        public void OnAddHSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.AddHSpaceSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 水平减少间隔
        /// <summary>
        /// Same pattern, using ReduceHSpaceSelection.
        /// </summary>
        public void OnReduceHSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.ReduceHSpaceSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 水平等分
        /// <summary>
        /// Same pattern. EqualHSpaceSelection is called with (true, true), while the arc tool calls
        /// it with (true, false).
        /// </summary>
        public void OnEqualHSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.EqualHSpaceSelection(true, true))
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 纵向等分
        /// <summary>
        /// Same pattern, using EqualVSpaceSelection(true, false).
        /// </summary>
        public void OnEqualVSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.EqualVSpaceSelection(true, false))
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 垂直增加间隔
        /// <summary>
        /// Same pattern, using AddVSpaceSelection.
        /// </summary>
        public void OnAddVSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.AddVSpaceSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 垂直减少间隔
        /// <summary>
        /// Same pattern, using ReduceVSpaceSelection.
        /// </summary>
        public void OnReduceVSpaceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.ReduceVSpaceSelection())
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 表格复制
        /// <summary>
        /// Unlike the other tools, the command is created after SmartCopySelection succeeds, so it
        /// captures the list with the new copies in it.
        /// </summary>
        public void OnSmartCopy()
        {
            if (this.GraphicsList.SmartCopySelection(drawArea))
            {
                drawArea.Refresh();
                CommandSmartCopy cmdSmartCopy = new CommandSmartCopy(graphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdSmartCopy);
            }
        }
        #endregion

        #region 选择全部对象
        /// <summary>
        /// Selects everything and repaints, with no history entry.
        /// </summary>
        public void OnSelectAllObject()
        {
            this.GraphicsList.SelectAll();
            drawArea.Refresh();
        }
        #endregion

        #region 移到顶层
        /// <summary>
        /// Reorders the selection in the list and repaints. No history entry is recorded.
        /// </summary>
        public void OnMoveToTop()
        {
            this.GraphicsList.MoveSelectionToFront();
            drawArea.Refresh();
        }
        #endregion

        #region 移到底层
        /// <summary>
        /// Reorders the selection in the list and repaints. No history entry is recorded.
        /// </summary>
        public void OnMoveToBack()
        {
            this.GraphicsList.MoveSelectionToBack();
            drawArea.Refresh();
        }
        #endregion

        #region 弧形排列
        /// <summary>
        /// Flags 1 and 2 first align the selection horizontally and space it evenly. Flags 3 and 4
        /// first space it evenly and align it vertically. Any other flag skips this step and leaves
        /// the factor unchanged. The pre-arrangement is not checked for success; only Arc decides
        /// whether history is recorded.
        /// </summary>
        public void OnArcTool(int flag)
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            //记录弧形排列规则
            if (flag == 1 || flag == 3)
                a = 1;
            else if (flag == 2 || flag == 4)
                a = -1;

            if (flag == 1 || flag == 2)
            {
                this.GraphicsList.AlignSelection();
                this.GraphicsList.EqualHSpaceSelection(true, false);
            }
            else if (flag == 3 || flag == 4)
            {
                this.GraphicsList.EqualVSpaceSelection(true, false);
                this.GraphicsList.ValignSelection();
            }
            // lastFlag changes only on success, so a failed arc leaves the add and reduce tools
            // working on the previous arrangement.
            if (this.GraphicsList.Arc(flag, a))
            {
                lastFlag = flag;
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 弧形放大0.1%
        /// <summary>
        /// The factor grows by 0.1 before the arc is redrawn and stays changed even if Arc fails.
        /// After flag 2 the factor is -1, so one step makes it -0.9. Before any successful arc,
        /// lastFlag is 0.
        /// </summary>
        public void OnArcAddTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            a += 0.1f;
            if (this.GraphicsList.Arc((lastFlag), a))
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region 弧形缩小0.1%
        /// <summary>
        /// The factor shrinks by 0.1. For example 1 becomes 0.9. It is not restored if Arc fails.
        /// </summary>
        public void OnArcReduceTool()
        {
            CommandChangeState cmdChang = new CommandChangeState(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            a -= 0.1f;
            if (this.GraphicsList.Arc((lastFlag), a))
            {
                drawArea.Refresh();
                cmdChang.NewState(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdChang);
            }
        }
        #endregion

        #region resize
        /// <summary>
        /// Uses a move command with a before snapshot. NewPoint records the result after ReSize
        /// succeeds.
        /// </summary>
        public void OnResizeObject(object sender, EventArgs e)
        {
            CommandMove cmdResize = new CommandMove(CloneGraphicsList(), this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
            if (this.GraphicsList.ReSize())
            {
                drawArea.Refresh();
                cmdResize.NewPoint(this.GraphicsList, this.drawing.BoundingBox.Location, this.drawing.BoundingBox.Size);
                drawArea.AddCommandToHistory(cmdResize);
            }
        }
        #endregion

        #region 排序对象
        /// <summary>
        /// Opens a non-modal window that works on this document.
        /// </summary>
        public void OnModifyID()
        {
            SortIDWin sortID = new SortIDWin(this);
            sortID.Show();
        }
        #endregion

        #region 创建单位-弧形排列
        /// <summary>
        /// 创建单位-弧形排列
        /// </summary>
        public void CreateUnitEclipse()
        {

            CreateUnitEclipse cue = new CreateUnitEclipse(drawing.BoundingBox, Zoom);

            if (cue.ShowDialog() == DialogResult.OK)
            {
                this.GraphicsList.CreateUinitEclipse(cue.EclipsePoint, (int)cue.R, cue.UnitCount, drawArea);
                drawArea.Refresh();
            }

        }
        #endregion

        #region 创建单位-矩阵排列
        /// <summary>
        /// 创建单位-矩阵排列
        /// </summary>
        public void CreateUnitMatrix()
        {
            CreateUnitMatrixDlg cum = new CreateUnitMatrixDlg();

            if (cum.ShowDialog() == DialogResult.OK)
            {
                int newHSpace = Convert.ToInt32((cum.HSpace * Zoom) / 100);
                int newVSpace = Convert.ToInt32((cum.VSpace * Zoom) / 100);
                // The grid starts at the image's left edge, 65 px (scaled by zoom) below its top.
                // At 150% with Y = 10 this is 10 + 97.5 = 107.5, which Convert.ToInt32 rounds to
                // even, giving 108.
                Point ptStart = new Point(drawing.BoundingBox.X, Convert.ToInt32(drawing.BoundingBox.Y + (65 * (Zoom / 100))));
                this.GraphicsList.CreateUnitMatrix(ptStart, cum.Row, cum.Column, newVSpace, newHSpace, drawArea);
                drawArea.Refresh();
            }

        }
        #endregion

        #region 上下左右4个键的响应
        /// <summary>
        /// Moves each selected object one unit up and lets the list check it against the drawing
        /// area after each move. The page repaints once at the end. These nudges add no history
        /// entry.
        /// </summary>
        public void OnUpKeyDown()
        {
            foreach (var item in this.GraphicsList.Selection)
            {
                item.Y -= 1;
                this.GraphicsList.isOutSide(item, drawArea);

            }
            drawArea.Refresh();
        }

        /// <summary>
        /// One unit down per key press, checked per object and repainted once.
        /// </summary>
        public void OnDownKeyDown()
        {
            foreach (var item in this.GraphicsList.Selection)
            {
                item.Y += 1;
                this.GraphicsList.isOutSide(item, drawArea);

            }
            drawArea.Refresh();

        }

        /// <summary>
        /// One unit left per key press, checked per object and repainted once.
        /// </summary>
        public void OnLeftKeyDown()
        {
            foreach (var item in this.GraphicsList.Selection)
            {
                item.X -= 1;
                this.GraphicsList.isOutSide(item, drawArea);

            }
            drawArea.Refresh();
        }

        /// <summary>
        /// One unit right per key press, checked per object and repainted once.
        /// </summary>
        public void OnRightKeyDown()
        {
            foreach (var item in this.GraphicsList.Selection)
            {
                item.X += 1;
                this.GraphicsList.isOutSide(item, drawArea);

            }
            drawArea.Refresh();
        }
        #endregion

        #region 保存根句柄数据
        /// <summary>
        /// Saves every object first, then queues a parameterized insert of the spreadsheet column
        /// names. excelColumnNames must hold at least nine entries, because indices 0 to 8 are
        /// read.
        /// </summary>
        public void SaveToSqlite(DigSqlite msqlite)
        {
            this.GraphicsList.SaveAllToSqlite(msqlite);

            GSQLiteCommand xcmd = new GSQLiteCommand();
            xcmd.GCommandText = @"INSERT INTO EXCEL_SETUP(ID, NAME,POS,ABOUT, ONE, TWO, THREE, FOUR, FIVE) 
            VALUES(@id, @name, @pos, @about, @one, @two, @three, @four, @five )";

            xcmd.ParametersAddWithValue("@id", OfficeFileManage.excelColumnNames[0]);
            xcmd.ParametersAddWithValue("@name", OfficeFileManage.excelColumnNames[1]);
            xcmd.ParametersAddWithValue("@pos", OfficeFileManage.excelColumnNames[2]);
            xcmd.ParametersAddWithValue("@about", OfficeFileManage.excelColumnNames[3]);
            xcmd.ParametersAddWithValue("@one", OfficeFileManage.excelColumnNames[4]);
            xcmd.ParametersAddWithValue("@two", OfficeFileManage.excelColumnNames[5]);
            xcmd.ParametersAddWithValue("@three", OfficeFileManage.excelColumnNames[6]);
            xcmd.ParametersAddWithValue("@four", OfficeFileManage.excelColumnNames[7]);
            xcmd.ParametersAddWithValue("@five", OfficeFileManage.excelColumnNames[8]);

            msqlite.InsertIntoSQLiteCmdList(xcmd);
        }
        #endregion

        #region 从sqlite加载界面元素
        /// <summary>
        /// 从sqlite加载界面元素
        /// </summary>
        /// <param name="meet">从对应的sqlite数据库里面创建</param>
        public void LoadUIFromSqlite(MeetNode meet, int pageid, string pagetitle)
        {
            
            #region 工作证


            // Each section below reads one table filtered by page id, builds one object per row
            // and appends it to GraphicsList. The order of the sections is the list order that
            // painting and hit-testing follow.
            DataTable dtUD = null;
            

            dtUD = meet.Sqlite.GetTableTB_UNIT_DIG(pageid);
            Common.UnitInformation = meet;
            DrawRectangle unit = null;
            foreach (DataRow dr in dtUD.Rows)
            {
                // Stored numbers go through Convert.ToInt32 before becoming float, so a stored
                // 10.5 rounds to even and becomes 10.
                float x = Convert.ToInt32(dr["X"]);
                float y = Convert.ToInt32(dr["Y"]);
                float width = Convert.ToInt32(dr["WIDTH"]);
                float height = Convert.ToInt32(dr["HEIGHT"]);

                unit = new DrawRectangle(x, y, width, height, drawArea);
                unit.MicID = Convert.ToInt32(dr["ID"]);

                unit.Width = width;
                unit.Height = height;
                // ScaleVal is stored as text and parsed with the current culture.
                unit.ScaleVal = float.Parse(dr["ScaleVal"].ToString());
                unit.personName = dr["name"].ToString();
                Trace.WriteLine("名字为：" + unit.personName);
                // The name label goes at the unit's left edge, just below its bottom edge.
                rectme.X = (int)unit.X;
                rectme.Y = (int)(unit.Y + unit.Height);

                // An empty FONT_SIZE falls back to 12. Any other text must be a whole number, or
                // int.Parse throws.
                string text = dr["FONT_SIZE"].ToString();
                if (text != "")
                    unit.FontSize = int.Parse(text);
                else
                    unit.FontSize = 12;

                Trace.WriteLine(text);

                // The label shows the name and the job on two lines. It is added to the list of
                // the document that owns the unit's control, before the unit itself.
                DrawText pot1 = new DrawText(rectme.X, rectme.Y,
                                             dr["name"] + "\r\n" + dr["job"], "Arial", unit.FontSize,
                                             Color.Black, 0, false,
                                             unit.ParentControl.drawAreaDoc.drawArea);
                // Concatenates the digits and does not add them: MicID 5 gives 9980015 and MicID
                // 23 gives 99800123. A four-digit MicID such as 1234 gives 9980011234, which
                // exceeds Int32.MaxValue and throws OverflowException.
                pot1.ID = Convert.ToInt32(998001 + unit.MicID.ToString());
                unit.ParentControl.drawAreaDoc.GraphicsList.Add(pot1);

                unit.SeatID = dr["NATIONALITY"].ToString();
                unit.nation = dr["NATION"].ToString();
                unit.birthPlace = dr["BIRTH_PLACE"].ToString();
                unit.birthDay = dr["BIRTH_DAY"].ToString();
                unit.graduateCollege = dr["GRADUATE_COLLEGE"].ToString();
                unit.about = dr["introduction"].ToString();
                unit.meetname = dr["MeetName"].ToString();
                // The flag becomes true only when the column text is exactly "1". Otherwise the
                // unit keeps its default.
                if (dr["SHOWID"] != null && dr["SHOWID"].ToString() == "1")
                {
                    unit.showPosition = true;
                }

                if (dr["SHOWNAME"] != null && dr["SHOWNAME"].ToString() == "1")
                {
                    unit.showName = true;
                }

                unit.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                unit.pagename = pagetitle;

                // Records MicID, person name and font size joined by '+'. For MicID 5 at size 12
                // the entry is 5, the name and 12 with '+' between them.
                Common.FontSizeList.Add(unit.MicID + "+" + unit.personName + "+" + unit.FontSize);
                this.GraphicsList.Add(unit);
            }

            #endregion

            #region 工作站

            // Host rows are read with direct casts, so the boolean columns must hold booleans and
            // SIGN_NUMBER must hold a string. DBNull or an integer in any of them throws
            // InvalidCastException.
            DrawHost host = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_HOST(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                float x = Convert.ToInt32(dr["X"]);
                float y = Convert.ToInt32(dr["Y"]);
                float width = Convert.ToInt32(dr["WIDTH"]);
                float height = Convert.ToInt32(dr["HEIGHT"]);

                host = new DrawHost(x, y, width, height, drawArea);
                host.Width = width;
                host.Height = height;
                host.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                host.pagename = pagetitle;
                host.ip = dr["ADDR"].ToString();
                host.Port = Convert.ToInt32(dr["PORT"]);
                host.ipBak = dr["BAK_ADDR"].ToString();
                host.PortBak = Convert.ToInt32(dr["BAK_PORT"]);
                host.isenglish = (bool)dr["ENGLISH"];
                host.ischinese = (bool)dr["CHINESE"];
                host.isagc = (bool)dr["AGC"];
                host.isanc = (bool)dr["ANC"];
                host.isafc = (bool)dr["AFC"];
                host.inputvalue = Convert.ToInt32(dr["INPUT_VOICE"]);
                host.outputvalue = Convert.ToInt32(dr["OUTPUT_VOICE"]);
                host.hightvoice = Convert.ToInt32(dr["HIGHT_VOICE"]);
                host.lowvoice = Convert.ToInt32(dr["LOWER_VOICE"]);
                host.infra = Convert.ToInt32(dr["INFRIA"]);
                host.speaker = (bool)dr["SPEAKER"];
                host.isiccard = (bool)dr["NEED_ICCARD"];
                host.isvote = (bool)dr["FORBID_VOTE"];
                host.issign = (bool)dr["FORBID_SIGN"];
                host.icupdown = (bool)dr["OPEN_IC_SERVER"];
                host.openrepresent = (bool)dr["SHOW_VERSION"];
                host.iswater = (bool)dr["WATERSERVER"];
                host.enablespeech = (bool)dr["ENABLE_SPEECH"];
                host.forbidspeech = (bool)dr["FORBID_SPEECH"];
                host.mustsign = (bool)dr["MUST_SIGN"];
                host.firstenable = (bool)dr["FIRST_VALID"];
                host.vote = (bool)dr["VOTE"];
                host.election = (bool)dr["ELECTION"];
                host.rating = (bool)dr["RATING"];
                host.signnum = (string)dr["SIGN_NUMBER"];
                host.showname = (bool)dr["SHOW_NAME"];
                host.showoffice = (bool)dr["SHOW_OFFICE"];
                host.showboth = (bool)dr["SHOW_BOTH"];
                host.setbeginid = Convert.ToInt32(dr["SET_BEGIN_ID"]);
                host.agentsign = Convert.ToInt32(dr["AGENT_SIGN"]);
                host.maxtall = Convert.ToInt32(dr["MAX_TALL"]);
                host.mickmode = Convert.ToInt32(dr["MIKE_MODE"]);

                // Only the exact text "True" turns sign-voting on. An empty value or any other
                // text leaves it off.
                string textName = dr["VOTING_NAME"].ToString();
                if (textName != "")
                {
                    if (textName == "True")
                    {
                        host.IsSignVote = true;
                    }
                    else
                    {
                        host.IsSignVote = false;
                    }
                }
                else
                {
                    host.IsSignVote = false;
                }
                // The meeting's flag is overwritten by each host row, so the last row decides.
                // With no host rows the meeting keeps its previous value.
                meet.IsSignVote = host.IsSignVote;


                this.GraphicsList.Add(host);
            }

            #endregion

            #region 话筒手柄
            // Volume controls load only for users with the Volume role. A failure to read the
            // table is written to the console and the log instead of stopping the rest of the
            // load.
            if (SelfRole.HasRole(MenuRole.Volume))
            {
                DrawVolume volume = null;
                try
                {
                    dtUD = meet.Sqlite.GetTableTB_UNIT_VOLUME(pageid);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    LogHelper.WriteLog(e);

                }

                if (dtUD != null)
                {
                    foreach (DataRow dr in dtUD.Rows)
                    {
                        int x = Convert.ToInt32(dr["X"]);
                        int y = Convert.ToInt32(dr["Y"]);
                        string context = dr["CONTEXT"].ToString();
                        string fontname = dr["FONT_NAME"].ToString();
                        float fontsize = Convert.ToInt32(dr["FONT_SIZE"]);
                        // FONT_COLOR is stored as a packed ARGB integer.
                        Color fontcolor = Color.FromArgb(Convert.ToInt32(dr["FONT_COLOR"]));
                        int fontstyle = Convert.ToInt32(dr["FONT_STYLE"]);
                        string ver = dr["ISVER"].ToString();
                        // ISVER is stored as an integer: 0 means false and any other value means
                        // true.
                        bool isver = Convert.ToBoolean(Convert.ToInt32(dr["ISVER"]));
                        bool isMaster = Convert.ToBoolean(Convert.ToInt32(dr["ISMASTER"]));

                        string ip = dr["IP"].ToString();

                        volume = new DrawVolume(x, y, context, fontname, fontsize, fontcolor, fontstyle, isver, ip,
                                                drawArea, isMaster);

                        volume.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                        volume.pagename = pagetitle;
                        this.GraphicsList.Add(volume);
                    }
                }
            }

            #endregion

            #region 蜂鸣器
            // Buzzer buttons are also gated on the Volume role. The global OpenBeep switch is
            // written from every row, so the last row's OPEN value wins.
            if (SelfRole.HasRole(MenuRole.Volume))
            {
                DrawBeepBtn dbz = null;
                try
                {
                    dtUD = meet.Sqlite.GetTableTB_UNIT_BEEP(pageid);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    LogHelper.WriteLog(e);

                }

                if (dtUD != null)
                {
                    foreach (DataRow dr in dtUD.Rows)
                    {
                        Int32 x = Convert.ToInt32(dr["X"]);
                        Int32 y = Convert.ToInt32(dr["Y"]);

                        BackSendInfo.getInstance().OpenBeep = Convert.ToBoolean(Convert.ToInt32(dr["OPEN"]));

                        dbz = new DrawBeepBtn(x, y, drawArea);
                        dbz.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                        dbz.pagename = pagetitle;
                        this.GraphicsList.Add(dbz);
                    }
                }


            }
            #endregion

            #region 文字标签
            // Plain text labels load for every user, whatever the role.
            DrawText txt = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_TEXT(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                string context = dr["CONTEXT"].ToString();
                string fontname = dr["FONT_NAME"].ToString();
                float fontsize = Convert.ToInt32(dr["FONT_SIZE"]);
                Color fontcolor = Color.FromArgb(Convert.ToInt32(dr["FONT_COLOR"]));
                int fontstyle = Convert.ToInt32(dr["FONT_STYLE"]);
                string ver = dr["ISVER"].ToString();
                bool isver = Convert.ToBoolean(Convert.ToInt32(dr["ISVER"]));

                txt = new DrawText(x, y, context, fontname, fontsize, fontcolor, fontstyle, isver, drawArea);
                txt.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                txt.pagename = pagetitle;
                this.GraphicsList.Add(txt);
            }
            #endregion

            #region 发言控制单元
            // Speech-control units load only with the SpeechAll role. TS must match hh:mm:ss
            // exactly, for example "00:05:30" for five and a half minutes. Any other format throws
            // FormatException.
            if (SelfRole.HasRole(MenuRole.SpeechAll))
            {
                DrawSpeakCtrl dsc = null;
                try
                {
                    dtUD = meet.Sqlite.GetTableTB_UNIT_SPEAK_CTRL(pageid);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    LogHelper.WriteLog(e);

                }
                if (dtUD != null)
                {
                    foreach (DataRow dr in dtUD.Rows)
                    {
                        int x = Convert.ToInt32(dr["X"]);
                        int y = Convert.ToInt32(dr["Y"]);

                        bool isopen = Convert.ToBoolean(Convert.ToInt32(dr["OPEN"]));

                        TimeSpan ts = TimeSpan.ParseExact(dr["TS"].ToString(), @"hh\:mm\:ss", null);
                        // Only open rows write the global speech switch and close time. A closed
                        // row leaves the previous global values alone.
                        if (isopen)
                        {
                            BackSendInfo.getInstance().OpenSpeakCtrl = isopen;
                            BackSendInfo.getInstance().SpeakCloseTime = ts;
                        }
                        dsc = new DrawSpeakCtrl(x, y, drawArea);
                        dsc.countdownTS = ts;
                        dsc.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                        dsc.pagename = pagetitle;
                        this.GraphicsList.Add(dsc);
                    }
                }


            }
            #endregion

            #region 请求列表
            // Request lists are also gated on the SpeechAll role. Table read failures are logged
            // and the load carries on.
            if (SelfRole.HasRole(MenuRole.SpeechAll))
            {
                DrawApplyList dal = null;
                try
                {
                    dtUD = meet.Sqlite.GetTableTB_UNIT_APPLY(pageid);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    LogHelper.WriteLog(e);
                }
                if (dtUD != null)
                {
                    foreach (DataRow dr in dtUD.Rows)
                    {
                        int x = Convert.ToInt32(dr["X"]);
                        int y = Convert.ToInt32(dr["Y"]);

                        dal = new DrawApplyList(x, y, drawArea);
                        dal.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                        dal.pagename = pagetitle;
                        this.GraphicsList.Add(dal);
                    }
                }


            }
            #endregion

            //其余元素仅在具备发言控制权限时加载
            if (!SelfRole.HasRole(MenuRole.SpeechAll))
            {
                isLoad = true;
                return;
            }

            #region 动态文本
            // Dynamic texts carry their type pair, a people count and a MICID that int.Parse reads
            // from text.
            DrawTextDynamic dyText = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_DYTEXT(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                string context = dr["CONTEXT"].ToString();
                string fontname = dr["FONT_NAME"].ToString();
                float fontsize = Convert.ToInt32(dr["FONT_SIZE"]);
                Color fontcolor = Color.FromArgb(Convert.ToInt32(dr["FONT_COLOR"]));
                int fontstyle = Convert.ToInt32(dr["FONT_STYLE"]);
                string ver = dr["ISVER"].ToString();
                bool isver = Convert.ToBoolean(Convert.ToInt32(dr["ISVER"]));

                dyText = new DrawTextDynamic(x, y, context, fontname, fontsize, fontcolor, fontstyle, isver, drawArea);
                dyText.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                dyText.pagename = pagetitle;
                dyText.mainType = dr["MAIN_TYPE"].ToString();
                dyText.subType = dr["SUB_TYPE"].ToString();
                dyText.totalPeople = Convert.ToInt32(dr["TOTAL_PEOPLE"]);
                dyText.infoid = int.Parse(dr["MICID"].ToString());
                this.GraphicsList.Add(dyText);
            }
            #endregion

            #region 标题
            // A title has two sizes: the box (WIDTH, HEIGHT) and the text area (TEXT_WIDTH,
            // TEXT_HEIGHT). Its text runs come from TITLE_FONT_INFO keyed by TAB_INDEX, one Font
            // and DrawStringParam per row, in table order.
            DrawTitle title = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_TITLE(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                float width = Convert.ToInt32(dr["WIDTH"]);
                float height = Convert.ToInt32(dr["HEIGHT"]);
                SizeF sizef = new SizeF(width, height);
                width = Convert.ToInt32(dr["TEXT_WIDTH"]);
                height = Convert.ToInt32(dr["TEXT_HEIGHT"]);
                SizeF textSizeF = new SizeF(width, height);
                string context = dr["CONTEXT"].ToString();
                int id = Convert.ToInt32(dr["BOXNUM"]);
                int centerinit = Convert.ToInt32(dr["COMPOSITION"]);
                string ip = dr["IP"].ToString();
                Font font1 = null;
                int tag = int.Parse(dr["TAB_INDEX"].ToString());
                DrawStringParam dsp = null;
                DataTable fontInfo = meet.Sqlite.GetTableTITLE_FONT_INFO(tag);
                int fcount = fontInfo.Rows.Count;
                List<DrawStringParam> list = new List<DrawStringParam>();
                for (int i = 0; i < fcount; i++)
                {
                    // A direct cast, so FONT_STYLE must be stored as an Int32. The value is then
                    // reinterpreted as FontStyle flags.
                    int fontstyle = (int)fontInfo.Rows[i]["FONT_STYLE"];
                    font1 = new Font(fontInfo.Rows[i]["FONT_NAME"].ToString(),
                        Convert.ToInt32(fontInfo.Rows[i]["FONT_SIZE"]), (FontStyle)fontstyle);

                    dsp = new DrawStringParam(fontInfo.Rows[i]["TEXT"].ToString(), font1,
                        Convert.ToInt32(fontInfo.Rows[i]["FONT_WIDTH"]),
                        Convert.ToInt32(fontInfo.Rows[i]["FONT_HEIGHT"]));
                    list.Add(dsp);
                }
                title = new DrawTitle(x, y, context, id, textSizeF, sizef, ip, list, drawArea, centerinit);
                title.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                title.pagename = pagetitle;
                this.GraphicsList.Add(title);
            }
            #endregion

            #region 直方图
            // The pillar rows come from HISTOGARM_PILLAR_INFO keyed by TAB_INDEX. Each row gives
            // the colour from its R, G and B integers, a caption, and a SHOW flag that bool.Parse
            // reads, so it must be "True" or "False" text.
            DrawHistogram histogram = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_HISTOGRAM(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                int width = Convert.ToInt32(dr["WIDTH"]);
                int height = Convert.ToInt32(dr["HEIGHT"]);
                int id = int.Parse(dr["TAB_INDEX"].ToString());
                // Used as-is when the row has no subtype column: reading a missing column throws
                // ArgumentException, which the empty catch absorbs.
                string subType = "投票,100,50";
                try
                {
                    subType = dr["subtype"].ToString();
                }
                catch (Exception)
                {
                    
                }
                DataTable pillerInfo = meet.Sqlite.GetTableHISTOGARM_PILLAR_INFO(id);
                int pccount = pillerInfo.Rows.Count;
                List<HistogramParam> tPiller = new List<HistogramParam>();
                for (int i = 0; i < pccount; i++)
                {
                    tPiller.Add(new HistogramParam(Color.FromArgb((int)pillerInfo.Rows[i]["R"],
                          (int)pillerInfo.Rows[i]["G"], (int)pillerInfo.Rows[i]["B"]),
                      pillerInfo.Rows[i]["TEXT"].ToString(), bool.Parse(pillerInfo.Rows[i]["SHOW"].ToString())));
                }


                histogram = new DrawHistogram(x, y, width, height, drawArea, subType);
                // The five numeric columns ONE to FIVE are copied straight onto the chart object.
                histogram.one = Convert.ToInt32(dr["ONE"]);
                histogram.two = Convert.ToInt32(dr["TWO"]);
                histogram.three = Convert.ToInt32(dr["THREE"]);
                histogram.four = Convert.ToInt32(dr["FOUR"]);
                histogram.five = Convert.ToInt32(dr["FIVE"]);
                histogram.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                histogram.pagename = pagetitle;
                histogram.list = tPiller;
                this.GraphicsList.Add(histogram);
            }
            #endregion

            #region 饼图
            // Pie charts read their slices from the same pillar table keyed by TAB_INDEX, and fall
            // back to the same default subtype.
            DrawPie pie = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_PIE(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                int width = Convert.ToInt32(dr["WIDTH"]);
                int height = Convert.ToInt32(dr["HEIGHT"]);
                int id = int.Parse(dr["TAB_INDEX"].ToString());

                DataTable pillerInfo = meet.Sqlite.GetTableHISTOGARM_PILLAR_INFO(id);
                int pccount = pillerInfo.Rows.Count;
                List<HistogramParam> tPiller = new List<HistogramParam>();
                for (int i = 0; i < pccount; i++)
                {
                    tPiller.Add(new HistogramParam(Color.FromArgb((int)pillerInfo.Rows[i]["R"],
                          (int)pillerInfo.Rows[i]["G"], (int)pillerInfo.Rows[i]["B"]),
                      pillerInfo.Rows[i]["TEXT"].ToString(), bool.Parse(pillerInfo.Rows[i]["SHOW"].ToString())));
                }

                string subType = "投票,100,50";
                try
                {
                    subType = dr["subtype"].ToString();
                }
                catch (Exception)
                {
                    
                }
                pie = new DrawPie(x, y, width, height, drawArea,subType);
                pie.one = Convert.ToInt32(dr["ONE"]);
                pie.two = Convert.ToInt32(dr["TWO"]);
                pie.three = Convert.ToInt32(dr["THREE"]);
                pie.four = Convert.ToInt32(dr["FOUR"]);
                pie.five = Convert.ToInt32(dr["FIVE"]);
                pie.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                pie.pagename = pagetitle;
                pie.list = tPiller;
                this.GraphicsList.Add(pie);
            }
            #endregion

            #region 按钮
            // Buttons carry push and release codes, project links and a colour, and build their
            // fill brush from that colour.
            DrawButton button = null;
            dtUD = meet.Sqlite.GetTableTB_UNIT_BUTTON(pageid);
            foreach (DataRow dr in dtUD.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                int width = Convert.ToInt32(dr["WIDTH"]);
                int height = Convert.ToInt32(dr["HEIGHT"]);
                int tab = int.Parse(dr["TAB_INDEX"].ToString());
                button = new DrawButton(x, y, drawArea);
                button.pageid = Convert.ToInt32(dr["PAGE_ID"]);
                button.pagename = pagetitle;
                button.Width = width;
                button.Height = height;
                button.code1 = dr["PUSH_CODE"].ToString();
                button.code2 = dr["RELEASE_CODE"].ToString();
                // PicPath packs comma-separated text: "Start,Topic,00:10:00" gives the shown text
                // "Start", the discussion "Topic" and a ten-minute countdown. Text without a comma
                // is shown whole. Parts after the third are ignored.
                string bbText = dr["PicPath"].ToString();
                if (bbText.IndexOf(',') >= 0)
                {
                    var strs = bbText.Split(',');
                    button.showText = strs[0];
                    button.discussionName = strs[1];
                    if(strs.Length > 2)
                    {
                        button.countdownTS = TimeSpan.ParseExact(strs[2], @"hh\:mm\:ss", null);
                    }
                }
                else
                {
                    button.showText = bbText;
                }

                button.Bdefault = (bool)dr["B_DEFAULT"];
                button.Bdefine = (bool)dr["B_DEFINE"];
                button.SignNum = dr["SIGN_NUM"].ToString();
                button.interval = Convert.ToInt32(dr["INTERVAL"]);
                button.TextName = dr["BUTTON_NAME"].ToString();
                button.ProjectPage = dr["PROJECT_TITLE"].ToString();
                button.ProjectID = int.Parse(dr["PROJECT_PAGEID"].ToString());
                button.startProject = dr["START_PROJECT_NAME"].ToString();
                button.drawProjectName = dr["START_PROJECT_NAME"].ToString();
                button.endProject = dr["END_PROJECT_NAME"].ToString();
                // Called with null arguments after the button's fields are filled, so it works on
                // the loaded values.
                button.m_MyEvent_GetEvent(null, null);
                // The same colour is assigned to backColor and Color, and the brush below is built
                // from it.
                button.backColor = button.Color =
                                                Color.FromArgb((int)dr["COLOR_R"],
                                                               (int)dr["COLOR_G"],
                                                               (int)dr["COLOR_B"]);

                button.backBrush = new SolidBrush(button.backColor);
                this.GraphicsList.Add(button);
            }
            #endregion

            #region Excel数据
            {
            // Copies the first row of EXCEL_SETUP into the static excelColumnNames, one cell per
            // index. The table needs at least one row and at least as many columns as the array
            // has entries, or indexing throws.
            DataTable dtDataStruct = meet.Sqlite.GetTableEXCEL_SETUP();
            for (int i = 0; i < OfficeFileManage.excelColumnNames.Count(); i++)
            {
                OfficeFileManage.excelColumnNames[i] = dtDataStruct.Rows[0][i].ToString();
            }
            }

            #endregion

            #region 单位图
            // Unit pictures. If the image table comes back null, the method returns here, before
            // isLoad is set.
            DrawRectangleBase rb = null;
            DataTable dtUDImage = meet.Sqlite.GetTableTB_UNIT_DYIMAGE(pageid);
            if (dtUDImage == null)
                return;
            DataTable picturedt = new DataTable();
            if (dtUDImage.Rows.Count > 1)
            {
                // Builds an IN list from the row ids: ids 3 and 7 give "3,7,", and removing the
                // last character leaves "3,7".
                StringBuilder all = new StringBuilder();
                foreach (DataRow dr in dtUDImage.Rows)
                {
                    all.Append(int.Parse(dr["id"].ToString()) + ",");
                }
                all.Remove(all.Length - 1, 1);
                picturedt = meet.Sqlite.GetDataTable("select id,picture from TB_PERSON_IMG where id in (" + all + ") order by id");
            }
            else if (dtUDImage.Rows.Count == 1)
            {
                // With a single row, an id that does not parse leaves imageId at 0 for the query.
                int imageId;
                int.TryParse(dtUDImage.Rows[0]["id"].ToString(), out imageId);
                picturedt = meet.Sqlite.GetDataTable("select id,picture from TB_PERSON_IMG where id =" + imageId);
            }

            for (int i = 0; i < dtUDImage.Rows.Count; i++)
            {
                int x = Convert.ToInt32(dtUDImage.Rows[i]["X"]);
                int y = Convert.ToInt32(dtUDImage.Rows[i]["Y"]);
                int width = Convert.ToInt32(dtUDImage.Rows[i]["WIDTH"]);
                int height = Convert.ToInt32(dtUDImage.Rows[i]["HEIGHT"]);
                int tab = int.Parse(dtUDImage.Rows[i]["TAB_INDEX"].ToString());
                Bitmap unitPicture = null;
                try
                {
                    // The picture is taken by the same index i from the id-ordered result. A
                    // missing row, a DBNull cast or unreadable image data is caught and leaves the
                    // picture null, and an empty byte array also leaves it null.
                    byte[] bytePicture = (byte[])picturedt.Rows[i]["picture"];
                    if (bytePicture.Length != 0)
                    {
                        unitPicture = new Bitmap(new MemoryStream(bytePicture));
                    }
                }
                catch (Exception)
                {
                }
                rb = new DrawRectangleBase(x, y, width, height, drawArea, unitPicture);
                rb.pageid = Convert.ToInt32(dtUDImage.Rows[i]["PAGE_ID"]);
                rb.micid = int.Parse(dtUDImage.Rows[i]["MICID"].ToString());
                this.GraphicsList.Add(rb);
            }
            #endregion


            #region 静态Image

            // Static images are decoded without a catch, so an IMAGE value that is not a valid
            // byte array or image stops the load before isLoad is set.
            DrawImage di = null;
            DataTable dtImages = meet.Sqlite.GetTableTB_UNIT_IMAGE(pageid);

            foreach (DataRow dr in dtImages.Rows)
            {
                int x = Convert.ToInt32(dr["X"]);
                int y = Convert.ToInt32(dr["Y"]);
                int width = Convert.ToInt32(dr["WIDTH"]);
                int height = Convert.ToInt32(dr["HEIGHT"]);
                int tab = int.Parse(dr["TAB_INDEX"].ToString());
                Bitmap bm = new Bitmap(new MemoryStream((byte[])dr["IMAGE"]));
                di = new DrawImage(x, y, width, height, bm, drawArea);
                di.pageid = Convert.ToInt32(dr["PAGE_ID"]);

                di.pagename = pagetitle;
                this.GraphicsList.Add(di);
            }

            #endregion
            // Marks the load as done, so the next OnPaint draws the loaded objects at their stored
            // coordinates and then resumes normal rescaling.
            isLoad = true;
        }
        #endregion
    }
}
