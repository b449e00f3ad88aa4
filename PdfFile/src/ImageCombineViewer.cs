/*
 * Shows a document as a vertical strip of page bitmaps inside panel1, drawing into pictureBox1
 * only the pages that cross the visible window, and lays annotation shapes from a DrawList on top.
 * The scroll state is CurrentPositionX and CurrentPositionY, pixel offsets into the strip, where
 * page n starts at n * (_PageHeight + pageGapSize). Scrollbars, wheel, keys and zoom change these
 * offsets and then call DrawViewer, which clamps them, syncs the scrollbars and repaints. The
 * Paint handler finds the first and last visible page, renders them, picks the current page and
 * queues nearby page numbers for a loader loop that fills the shared ImageCache. Initialize must
 * run before mouse drawing, because it creates the DrawList and the tool array that the mouse
 * handlers index by DrawTypes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using PdfFile.Tools;
using PdfFile.Draws;
using System.Collections;
using Code;

namespace PdfFile
{
    /// <summary>
    /// 带图片库合图控件
    /// </summary>
    public partial class ImageCombineViewer : UserControl
    {
        #region 定义变量
        /// <summary>
        /// Scratch list that holds one curve's points while RenderPages shifts and scales them; it
        /// is reassigned for each curve.
        /// </summary>
        private List<Point> OlistPoint = new List<Point>();
        /// <summary>
        /// Last scroll offset of the curve being adjusted, scaled by ZoomNum before the shift is
        /// worked out.
        /// </summary>
        private long OldX = 0;
        private long OldY = 0;
        private long CurrentPositionY = 0;// 当前的Y坐标
        private long CurrentPositionX = 0;// 当前的X坐标
        private long y;
        private long x;
        /// <summary>
        /// Number of pages on each side of the visible range that Paint queues for loading; the
        /// constructor sets the shared cache capacity to twice this.
        /// </summary>
        private int CacheSize = 4;// 页面缓存大小
        /// <summary>
        /// Gap in pixels between pages in the strip; RenderPages also uses it as the width of the
        /// separator line.
        /// </summary>
        int pageGapSize = 12;// 页面间隔大小
        /// <summary>
        /// Set in OnKeyDown while Control is held and cleared by OnKeyUp; it switches the mouse
        /// wheel from scrolling to zooming.
        /// </summary>
        private bool IsControl;//是否按下了ctrl键
        /// <summary>
        /// Scaled by the same ratio as the page on every AdjustPagesize call.
        /// </summary>
        int rectangelwith=400;
        /// <summary>
        /// Shared instance; RenderPages raises OnReFresh on its CurMeet after each screen capture.
        /// </summary>
        RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();//全局变量
        /// <summary>
        /// Page numbers queued by Paint and taken by GetBitmapThread; both sides lock on this queue
        /// object itself.
        /// </summary>
        Queue WaitingGetBitmapPages = new Queue();// 等待缓存的页码，控件启动一个线程缓存图片
        /// <summary>
        /// Starts unsignalled; Paint sets it after queueing, and GetBitmapThread resets it and
        /// waits when the queue is empty.
        /// </summary>
        ManualResetEvent autoEvent = new ManualResetEvent(false);// 等待保存的线程锁

        /// <summary>
        /// Ratio from the last AdjustPagesize call; RenderPages uses it to rescale shapes and then
        /// sets it back to 0 so the scaling is applied once.
        /// </summary>
        private double ZoomNum;

        // 每一页的大小，重设Pages，PageWidth，PageHeight都会刷新控件大小
        private int _PageWidth = 2100;
        private int _PageHeight = 2970;
        /// <summary>
        /// Page size in effect at the last render, used as the denominator when rectangle positions
        /// are rescaled to the new page size; RenderPages updates both at its end.
        /// </summary>
        private int oldPageWith = 1050;
        private int oldPageHeight = 1485;
      
        /// <summary>
        /// RenderPages replaces this with a new screen capture of panel1 each time it renders a
        /// page.
        /// </summary>
        Bitmap bitMemory;//全局变量 保存笔记上传用得图片

        /// <summary>
        /// Page number last rendered, paired with OldBmp, so a repeat render of the same page
        /// reuses that bitmap instead of fetching it again; -1 means none yet.
        /// </summary>
        private int PN = -1;
        private Bitmap OldBmp;
        private int _Pages;
        private IDrawData _DrawData;
        private int _CurrentPumber;
        private bool whetherSelected;
        private Point clickPosition;
        private Point scrollPosition;
        #endregion
        #region 画笔目录
        /// <summary>
        /// Gives out the latest screen capture of panel1 made by RenderPages.
        /// </summary>
        public  Bitmap BitMemory
        {
            get { return bitMemory; }
            set { bitMemory = value; }
        }
        /// <summary>
        /// Emptied by the clear menu item, which then repaints.
        /// </summary>
        List<Stroke> StrokeList = new List<Stroke>();//选择的画笔 
        Point _StartDraw;//起始位置
        Cursor cursor;//鼠标指针
        bool IsDown = false;//是否按下了鼠标
        /// <summary>
        /// Set true by the pen menu item and false by the arrow item.
        /// </summary>
        bool ButtonRight=false;//是否点击了右键  

        #endregion

        /// <summary>
        /// Raised with null arguments at the end of every paint, whether or not the current page
        /// changed.
        /// </summary>
        public event EventHandler PageNumberChanged;

        #region 属性
        /// <summary>
        /// 总页面数
        /// </summary>
        public int Pages
        {
            get { return _Pages; }
            // Clears the whole shared cache, because cached bitmaps are keyed by page number and
            // would belong to the previous page set, then redoes the layout.
            set { _Pages = value; ImageCache.Instance.Clear(); RefreshPicSize(); }

        }

        /// <summary>
        /// 每页的宽度
        /// </summary>
        public int PageWidth
        {
            get { return _PageWidth; }
            // Only stores the width and redoes the layout; unlike AdjustPagesize it does not
            // rescale the scroll offsets or ZoomNum.
            set
            {
                _PageWidth = value;
                RefreshPicSize();
            }
        }
        /// <summary>
        /// 每页的高度
        /// </summary>
        public int PageHeight
        {
            get { return _PageHeight; }
            set
            {
                _PageHeight = value;
                RefreshPicSize();
            }
        }

        /// <summary>
        /// 图像来源
        /// </summary>
        public IDrawData DrawData
        {
            get { return _DrawData; }
            // Assigning Pages clears the cache and relayouts; setting CurrentPageNumber to 0 then
            // scrolls to the top and repaints. A null source gives zero pages.
            set
            {
                _DrawData = value;
                if (_DrawData != null)
                {
                    this.Pages = _DrawData.Pages;
                }
                else
                {
                    this.Pages = 0;
                }
                RefreshPicSize();
                CurrentPageNumber = 0;
            }

        }

        /// <summary>
        /// 当前显示的页面
        /// </summary>
        public int CurrentPageNumber
        {
            get { return _CurrentPumber; }
            // Clamps the number to 0 through Pages - 1; with Pages 0 the second clamp leaves -1,
            // and the negative offset it yields is then raised to 0 by DrawViewer.
            set
            {
                _CurrentPumber = value;
                if (_CurrentPumber < 0)
                    _CurrentPumber = 0;
                if (_CurrentPumber > Pages - 1)
                    _CurrentPumber = Pages - 1;
                // Scrolls so the page top is at the view top; page 2 with height 2970 and gap 12
                // gives 2 * 2982 = 5964.
                CurrentPositionY = _CurrentPumber * (_PageHeight + pageGapSize);
                DrawViewer();
            }
        }

        /// <summary>
        /// Keeps the colour on panel1; RenderPages paints the page separators with this colour so
        /// the gaps match the background.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return this.panel1.BackColor;
            }
            set
            {
                this.panel1.BackColor= value;
                this.pictureBox1.Refresh();
            }
        }
        #endregion

        #region 核心代码
        /// <summary>
        /// 初始化
        /// </summary>
        public ImageCombineViewer()
        {
            InitializeComponent();
            this.panel1.BackColor = this.BackColor;
            // The wheel is handled on the control itself, while the drawing mouse events are wired
            // to pictureBox1 here.
            this.MouseWheel += new MouseEventHandler(pnlRight_MouseWheel);//鼠标
            this.pictureBox1.MouseUp += new MouseEventHandler(pictureBox1_MouseUp);
            this.pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
            this.pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);

            // With CacheSize 4 the shared cache capacity becomes 8.
            ImageCache.Instance.CacheSize = 2 * CacheSize;
        }

        /// <summary>
        /// 刷新所有
        /// </summary>
        private void RefreshPicSize()
        {
            // Turns the vertical scrollbar position back into a pixel offset over Pages *
            // PageHeight; with Maximum 40, value 10, 4 pages of 1000 the offset is 1000.
            CurrentPositionY = (long)((_Pages * _PageHeight) * (double)vScrollBar1.Value / vScrollBar1.Maximum);

            // The horizontal bar is needed only when the page is wider than the panel minus the
            // vertical bar; the picture box leaves room for it when shown.
            if (this._PageWidth <= (panel1.Width - vScrollBar1.Width))
            {
                this.hScrollBar1.Visible = false;
                this.pictureBox1.Height = panel1.Height;
            }
            else
            {
                this.hScrollBar1.Visible = true;
                this.pictureBox1.Height = panel1.Height - this.hScrollBar1.Height;
            }
            // The vertical bar hides when all pages fit; otherwise its Maximum is Pages *
            // LargeChange, so each page spans one LargeChange of scroll range.
            if (this.Pages * this.PageHeight < panel1.Height - this.hScrollBar1.Height)
            {
                this.vScrollBar1.Visible = false;
            }
            else
            {
                this.vScrollBar1.Visible = true;
                this.vScrollBar1.Maximum = Pages * vScrollBar1.LargeChange;
            }
            // 刷新水平、垂直滚动条
            if (_PageWidth > (panel1.Width - vScrollBar1.Width))
            {
                // The picture box is clipped to the room left of the vertical bar, and the
                // horizontal Maximum is the overflow in pixels, so bar value and CurrentPositionX
                // match one to one.
                this.pictureBox1.Width = panel1.Width - vScrollBar1.Width;
                hScrollBar1.Maximum = _PageWidth - pictureBox1.Width;
            }
            else
            {
                // A page narrower than the room is shown whole, so the horizontal offset returns
                // to 0.
                this.pictureBox1.Width = this._PageWidth;
                CurrentPositionX = 0;
            }
            if (vScrollBar1.Visible)
            {
                // Centres the picture box in the width left of the vertical bar when that bar is
                // shown.
                this.pictureBox1.Left = (this.panel1.Width - pictureBox1.Width - vScrollBar1.Width) / 2;
            }
            else
            {
                this.pictureBox1.Left = (this.panel1.Width - pictureBox1.Width) / 2;
            }
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// 绘制图像，为了减少图像，首先检查Graphic是否在显示范围，若不在则不绘制
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // First and last visible page from the offset; with stride 2982, offset 5000 and panel
            // height 442, SP = 1 and EP = 5442 / 2982 = 1.
            int SP = (int)(CurrentPositionY / (_PageHeight + pageGapSize)); // 起始页码
            int EP = (int)((panel1.Height + CurrentPositionY) / (_PageHeight + pageGapSize));//结束页码
            // Only the end page is clamped to the last page.
            if (EP >= _Pages)
                EP = _Pages - 1;
            // 绘制从起始页面到终止页面
            for (int i = SP; i <= EP; i++)
                RenderPages(i, e.Graphics);

            // The field is written directly because the CurrentPageNumber setter would scroll and
            // repaint again. With two adjacent pages the one showing more wins; with three or more
            // the page next to the end showing more is taken, e.g. SP 3, EP 5 gives 4.
            if (SP == EP)
                _CurrentPumber = SP;
            else if (GetPageVisibleHeight(SP) > GetPageVisibleHeight(EP))
            {
                if (EP - 1 == SP)
                    _CurrentPumber = SP;
                else
                    _CurrentPumber = SP + 1;
            }
            else
            {
                if (EP - 1 == SP)
                    _CurrentPumber = EP;
                else
                    _CurrentPumber = EP - 1;
            }

            // 启动图片缓存线程：缓存前后两个界面图片
            #region 第一种方法：通过添加相邻页码到WaitingGetBitmapPages缓存
            for (int i = 1; i <= CacheSize; i++)
            {
                // Same lock that GetBitmapThread takes to dequeue.
                lock (WaitingGetBitmapPages)
                {
                    bool AfterNewPageNumberAdded = false;
                    bool BeforeNewPageNumberAdded = false;

                    foreach (int j in WaitingGetBitmapPages)
                    {
                        if (SP + i == j)
                            AfterNewPageNumberAdded = true;
                        if (SP - i == j)
                            BeforeNewPageNumberAdded = true;
                    }
                    if ((AfterNewPageNumberAdded == false) && (EP + i) < Convert.ToInt32(this.Pages) && !ImageCache.Instance.Contains(EP + i))
                        WaitingGetBitmapPages.Enqueue(EP + i);
                    if ((BeforeNewPageNumberAdded == false) && (!ImageCache.Instance.Contains(EP - i)) && (SP - i > 0))
                        WaitingGetBitmapPages.Enqueue(SP - i);
                    // Set on every pass, so a waiting loader wakes even when nothing was queued;
                    // it then finds the queue empty and waits again.
                    autoEvent.Set();
                }
            }
            #endregion

            if (PageNumberChanged != null)
                PageNumberChanged(this, null);
        }

        /// <summary>
        /// 获得页面可见的高度之，用于设置当前页码
        /// </summary>
        private int GetPageVisibleHeight(int PageNumber)
        {
            // Page top and bottom in view coordinates, the bottom including the gap. Wholly above
            // the view gives 0, a cut top gives the bottom, a page ending inside the box gives the
            // full height, else the part down to the box bottom. With stride 2982 and offset 2000,
            // page 0 gives 982.
            long PageTopPositionY = PageNumber * (_PageHeight + pageGapSize) - CurrentPositionY;
            long PageBottomPositionY = (PageNumber + 1) * (_PageHeight + pageGapSize) - CurrentPositionY;
            if (PageBottomPositionY < 0)
                return 0;
            else if (PageTopPositionY < 0)
                return (int)PageBottomPositionY;
            else if (PageBottomPositionY < this.pictureBox1.Height)
                return _PageHeight;
            else
                return (int)(this.pictureBox1.Height - PageTopPositionY);
        }

        /// <summary>
        /// 启动了缓存的线程，首先查看Queue WaitingGetBitmapPages是否为空，若存在则取出并将对应的图片加入图片缓存中
        /// </summary>
        private void GetBitmapThread()
        {
            // Endless loader loop: takes one number under the queue lock; -1 stays when the queue
            // is empty and leads to the wait branch, as does page 0, since only numbers above 0
            // are loaded.
            while (true)
            {
                int PageNumber = -1;
                lock (WaitingGetBitmapPages)
                    if (WaitingGetBitmapPages.Count > 0)
                        PageNumber = (int)WaitingGetBitmapPages.Dequeue();

                if (PageNumber > 0)
                {
                    // Numbers beyond the current page count are dropped and the next one is taken.
                    if (PageNumber >= _Pages) continue;
                    try
                    {
                        // A page not yet cached is fetched from DrawData, cloned, the clone stored
                        // and the fetched bitmap disposed; any exception is swallowed so the loop
                        // keeps running.
                        Bitmap bmp = ImageCache.Instance.GetBitmap(PageNumber);
                        if (bmp == null)
                        {
                            bmp = DrawData.GetPageBitmap(PageNumber);
                            if (bmp != null)
                            {
                                Bitmap ImgOld = (Bitmap)bmp.Clone();
                                ImageCache.Instance.Add(PageNumber, ImgOld);
                                bmp.Dispose();
                                
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    //当循环等待保存的线程为空的话，继续进入阻塞状态；当有新的元素插入该线程时，会执行下一个循环，进入到这里的话
                    //会执行阻塞，然后等待笔者又插入元素解除阻塞状态
                    autoEvent.Reset();
                    // Blocks until Paint calls Set after queueing more pages.
                    autoEvent.WaitOne();
                }
            }
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="PageNumber"></param>
        /// <param name="graphics"></param>
        private void RenderPages(int PageNumber, Graphics graphics)
        {
            // bmp starts null, so the fetch branch always runs; pages come from DrawData here, not
            // from ImageCache.
            Bitmap bmp = null; ;
            if (bmp == null)
            {
                if (PN == PageNumber)
                {
                    bmp = OldBmp;
                }
                else
                {
                    bmp = DrawData.GetPageBitmap(PageNumber);
                    // The fetched bitmap is disposed after cloning and the previous OldBmp is
                    // disposed, so the renderer holds only one page bitmap at a time.
                    if (bmp != null) using (Bitmap fetched = bmp) bmp = (Bitmap)fetched.Clone();
                    OldBmp?.Dispose();
                    OldBmp = bmp; 

                }
            }
            // Page n is drawn at n * stride minus the vertical offset; page 1 with stride 2982 and
            // offset 2000 lands at 982, shifted left by the horizontal offset.
            int X = (int)((long)CurrentPositionX * -1);
            int Y = (int)(PageNumber * (_PageHeight + pageGapSize) - (int)CurrentPositionY);
            if (bmp != null)
                graphics.DrawImage(bmp, X, Y, _PageWidth, _PageHeight);
            PN = PageNumber;
            // A line as thick as the gap, in the background colour, centred in the gap below the
            // page at (n + 1) * stride - offset - gap / 2; page 0 at offset 0 gives 2976, covering
            // 2970 to 2982. A 1-pixel black border follows.
            Pen pen = new Pen(this.BackColor, pageGapSize);
            graphics.DrawLine(pen, new Point((int)CurrentPositionX * -1, (int)(PageNumber + 1) * (_PageHeight + pageGapSize) - (int)CurrentPositionY - pageGapSize / 2),
                new Point(_PageWidth, (int)(PageNumber + 1) * (_PageHeight + pageGapSize) - (int)CurrentPositionY - pageGapSize / 2));
            pen.Dispose();
            graphics.DrawRectangle(new Pen(Color.Black, 1), new Rectangle((int)((long)CurrentPositionX * -1),
                (int)(PageNumber * (pageGapSize + _PageHeight) - (int)CurrentPositionY),
                _PageWidth - 1,
                _PageHeight - 1));
            
            // Captures the screen area of panel1 into a new bitmap kept in bitMemory; the
            // destination offset leaves parts outside the virtual screen blank.
            Point CutPoint = this.panel1.PointToScreen(new Point(this.panel1.Location.X, this.panel1.Location.Y));
            Size MySize = new Size(this.panel1.Width, this.panel1.Height);
            Bitmap bitmap = new Bitmap(this.panel1.Width, this.panel1.Height);         

            Graphics graphics2 = Graphics.FromImage(bitmap);
            //截屏：只复制屏幕上的部分（Mono 复制屏幕外的区域时抛出异常）
            Rectangle OnScreen = Rectangle.Intersect(new Rectangle(CutPoint, MySize), SystemInformation.VirtualScreen);
            if (!OnScreen.IsEmpty)
                graphics2.CopyFromScreen(OnScreen.X, OnScreen.Y, OnScreen.X - CutPoint.X, OnScreen.Y - CutPoint.Y, OnScreen.Size);
            bitMemory = bitmap;

            m_RootNodeSingle.CurMeet.m_MyEvent.OnReFresh(true);

            Point po = new Point();
            Size si = new Size();
            
                // Each curve's stored offset and points are scaled by 1 + ZoomNum, then shifted by
                // the scroll change since its last paint; with ZoomNum 0.2, X 100 and no scroll
                // change X becomes 120. The current offset is then stored so the next paint shifts
                // only by new movement.
                foreach (Draw d in drawList.drawlist)
                {
                    if (d is Curve)
                    {
                        long Sx = 0;
                        long Sy = 0;
                        OlistPoint = d.GetPointList;
                        OldX = d.OldX + (int)((int)d.OldX * ZoomNum);
                        OldY = d.OldY + (int)((int)d.OldY * ZoomNum);
                        if (OlistPoint.Count > 0)
                        {
                            for (int i = 0; i < OlistPoint.Count; i++)
                            {
                                Sx = CurrentPositionX - OldX;
                                Sy = CurrentPositionY - OldY;
                                OlistPoint[i] = new Point(OlistPoint[i].X + (int)((int)OlistPoint[i].X * ZoomNum) + (int)(Sx * -1), OlistPoint[i].Y + (int)((int)OlistPoint[i].Y * ZoomNum) + (int)(Sy * -1));
                            }
                            OldX = CurrentPositionX;
                            OldY = CurrentPositionY;
                        }
                        d.OldX = (int)OldX;
                       d.OldY = (int)OldY;
                        d.GetPointList = OlistPoint;
                    }
                }
                // The scroll change is worked out for every shape but only rectangles use it.
                foreach (Draw d in drawList.drawlist)
                {
                    // The scroll change since this rectangle's last paint (its own OldX/OldY, scaled
                    // with the page, as curves do).
                    long Sx = CurrentPositionX - (long)d.OldX * this.PageWidth / oldPageWith;
                    long Sy = CurrentPositionY - (long)d.OldY * this.PageHeight / oldPageHeight;
                    if (d is MyRectangle)
                    {
                        // Rectangle positions follow the ratio of new to old page size and the
                        // scroll change on both axes. With oldPageWith 2100, PageWidth 2520, X 100
                        // and no scroll change, the new X is 100 * 2520 / 2100 = 120. Sizes follow
                        // ZoomNum instead.
                        po.X = d.RectanglePoint.X * this.PageWidth / oldPageWith + (int)(Sx * -1);
                        po.Y = d.RectanglePoint.Y * this.PageHeight / oldPageHeight + (int)(Sy * -1);
                        si.Width = d.RectangleSize.Width + (int)(d.RectangleSize.Width * ZoomNum);
                        si.Height = d.RectangleSize.Height + (int)(d.RectangleSize.Height * ZoomNum);

                        d.RectanglePoint = po;
                        d.RectangleSize = si;
                        // Records the offset this rectangle is now placed for, so the next paint
                        // moves it only by later scrolling.
                        d.OldX = (int)CurrentPositionX;
                        d.OldY = (int)CurrentPositionY;
                    }
                }            
            
            // Recording the sizes and clearing ZoomNum means later pages in the same paint and
            // later paints do not rescale shapes again.
            oldPageHeight = this.PageHeight;
            oldPageWith = this.PageWidth;
            ZoomNum = 0;
            // Shapes are drawn over the page only when the list has any.
            if (drawList.Count>0)
            {
                drawList.Draw(graphics);
                
            }
            
            Thread.Sleep(10);
            GC.Collect();
        }

        /// <summary>
        /// 获取当前屏幕
        /// </summary>
        public Bitmap GetScreen()
        {
            //截屏当前位置为(0,0)
            int x = (int)((long)CurrentPositionX * -1);
            // Page 0's top-left in picture box coordinates; scrolled down, y is negative, so the
            // capture starts above the box.
            int y = (int)(0 * (_PageHeight + pageGapSize) - (int)CurrentPositionY);
            Size MySize=new Size(_PageWidth, _PageHeight);
            // Captures a full page-sized screen area from that point; the caller owns the returned
            // bitmap.
            Bitmap bitmap = new Bitmap(_PageWidth, _PageHeight);
           
            using (Graphics g = Graphics.FromImage(bitmap))
            {                
                
                g.CopyFromScreen(pictureBox1.PointToScreen(new Point(x, y)), Point.Empty, MySize);                
            }
            return bitmap;      
           
           
        }
        #endregion
        #region 绘制
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Takes focus so arrow, page and delete keys reach OnKeyDown.
            this.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // The tool slot is chosen by the DrawTypes value and is filled by GetToolList in
                // Initialize; it is given the scroll offset before it handles the press.
                drawTools[(int)this.activeType].CurrentPoint = new Point((int)CurrentPositionX, (int)CurrentPositionY);
                drawTools[(int)this.activeType].OnMouseDown(this, e);
            }

            else if (e.Button == MouseButtons.Right)
            {                                
                // Right press runs the hit test and shape menu instead of a tool.
                this.OnContextMenu(e);               
            }
            
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                drawTools[(int)this.activeType].OnMouseUp(this, e);
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {

            // Moves with no button are passed on too, so a tool gets hover movement as well as
            // drags.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.None)
            {
                drawTools[(int)this.activeType].OnMouseMove(this, e);
            }

        }


        #endregion
        #region  设置滚动条
        void DrawViewer()
        {
            // Clamps the vertical offset to 0 through strip height minus panel height; if the
            // strip is shorter than the panel that bound is negative and wins, since it is applied
            // second.
            if (CurrentPositionY < 0)
                CurrentPositionY = 0;
            if (CurrentPositionY > (_PageHeight + pageGapSize) * _Pages - panel1.Height)
            {
                CurrentPositionY = (pageGapSize + _PageHeight) * _Pages - panel1.Height;
            }
            if (CurrentPositionX < 0)
                CurrentPositionX = 0;
            // The horizontal offset is limited to the overflow only when the page is wider than
            // the box.
            if ((CurrentPositionX > PageWidth - pictureBox1.Width) && PageWidth > pictureBox1.Width)
                CurrentPositionX = PageWidth - pictureBox1.Width;

            // Maps the offset over the strip height with gaps onto the scrollbar range; offset
            // 5964 in 4 pages of stride 2982 with Maximum 40 gives 20. Values are then held inside
            // 0 to Maximum.
            int VPosition = (int)(((double)CurrentPositionY / ((double)this._Pages * (double)(this._PageHeight + this.pageGapSize)))* vScrollBar1.Maximum);
            if (VPosition > vScrollBar1.Maximum)
                vScrollBar1.Value = vScrollBar1.Maximum;
            else if (VPosition < 0)
                vScrollBar1.Value = 0;
            else
                vScrollBar1.Value = VPosition;

            // With Maximum set to the overflow by RefreshPicSize this equals the horizontal offset
            // itself.
            int HPosition = (int)((double)CurrentPositionX / (double)(this._PageWidth - this.pictureBox1.Width) * hScrollBar1.Maximum);
            if (HPosition > hScrollBar1.Maximum)
                hScrollBar1.Value = hScrollBar1.Maximum;
            else if (HPosition < 0)
                hScrollBar1.Value = 0;
            else
                hScrollBar1.Value = HPosition;
            // Refresh repaints at once, so Paint sees the clamped offsets.
            this.pictureBox1.Refresh();
        }
        #endregion
        #region 事件
        #region 鼠标
        // 实现窗口Zoom，只能在Panel1Resize
        private void pnlRight_MouseWheel(object sender, MouseEventArgs e)
        {
            // Negative delta shrinks the page by 20 percent with Control while it is above 500 by
            // 700, else scrolls down 120 pixels; positive delta grows it while below 1850 by 2630,
            // else scrolls up. At the default 2100 by 2970 only shrinking works, e.g. 2100 to 1680
            // to 1344.
            if (e.Delta < 0)
            {
                if (IsControl)
                {
                    if (PageWidth > 500 && PageHeight > 700)
                    {
                        AdjustPagesize(-0.2);
                    }

                }
                else
                {
                    CurrentPositionY = CurrentPositionY + 120;
                }

            }
            else
            {
                if (IsControl)
                {
                    if (PageWidth < 1850 && PageHeight < 2630)
                    {
                        AdjustPagesize(0.20);
                    }
                }
                else
                {
                    CurrentPositionY = CurrentPositionY - 120;
                }

            }
            // Clamps the new offset and repaints.
            DrawViewer();

        }
        #endregion
        // 当Panel大小改变时窗体重绘
        private void panel1_Resize(object sender, EventArgs e)
        {
            RefreshPicSize();
        }

        #region 键盘
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Arrow keys return false so they are not used for focus navigation and reach
            // OnKeyDown.
            if (keyData != Keys.Up && keyData != Keys.Down && keyData != Keys.Left && keyData != Keys.Right)
                return base.ProcessDialogKey(keyData);
            return false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Up and Down move 20 pixels, Left and Right 2 pixels only while the horizontal bar
            // shows, Space and PageDown move one panel height, Home goes to the top-left, End to
            // the last screen, Delete removes selected shapes.
            int PixOne = 20;
            switch (e.KeyData)
            {
                case Keys.Up:
                    CurrentPositionY = CurrentPositionY - PixOne;
                    break;
                case Keys.Down:
                    CurrentPositionY = CurrentPositionY + PixOne;
                    break;
                case Keys.Left:
                    if (hScrollBar1.Visible)
                        CurrentPositionX = CurrentPositionX - 2;
                    break;
                case Keys.Right:
                    if (hScrollBar1.Visible)
                        CurrentPositionX = CurrentPositionX + 2;
                    break;
                case Keys.Space:
                case Keys.Next:
                    CurrentPositionY = CurrentPositionY + panel1.Height;
                    break;
                case Keys.Prior:
                    CurrentPositionY = CurrentPositionY - panel1.Height;
                    break;
                case Keys.Home:
                    CurrentPositionY = 0;
                    CurrentPositionX = 0;
                    break;
                case Keys.End:
                    CurrentPositionY = (_PageHeight + pageGapSize) * _Pages - panel1.Height;
                    CurrentPositionX = 0;
                    break;
                case Keys.Delete:
                    drawList.DeleteSelect();
                    break;
            }
            // Exactly Control must be held; Control with Shift does not set the flag.
            if (Control.ModifierKeys == Keys.Control)
                IsControl = true;
            base.OnKeyDown(e);
            // Every key ends with clamping and a repaint.
            DrawViewer();

        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Any key release clears the flag, not only Control.
            if (IsControl)
                IsControl = false;
            base.OnKeyUp(e);
        }
        #endregion

        #endregion

        /// <summary>
        /// 线类集合
        /// </summary>
        public DrawList DrawList
        {
            get { return drawList; }
            set { drawList = value; }
        }

        /// <summary>
        /// 绘制线用的工具
        /// </summary>
        public PdfFile.Tools.Tool[] DrawTools
        {
            get
            {
                return drawTools;
            }
            set
            {
                drawTools = value;
            }
        }

        /// <summary>
        /// 父窗口(通过它使用InputBox类)
        /// </summary>
        public BrowseFile Owner
        {
            // OnContextMenu reads LoginType from this owner.
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// 线的颜色
        /// </summary>
        public System.Drawing.Color currentColor { get; set; }
        /// <summary>
        /// 线的宽度
        /// </summary>
        public int currentpenWidth { get; set; }
        /// <summary>
        /// 画线时使用的当前工具
        /// </summary>
        public DrawTypes ActiveType
        {
            get
            {
                return activeType;
            }
            set
            {
                activeType = value;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(BrowseFile owner)
        {
            // Turns on double-buffered user painting for the control itself.
            this.SetStyle((System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                      System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer), true);
            this.owner = owner;
            // 工具类型
            this.activeType = DrawTypes.Pointer;
            // 画线颜色
            this.currentColor = Color.Black;
            // 画线宽度
            this.currentpenWidth = 1;
            // A list already set through DrawList is kept.
            if (drawList == null)
                drawList = new DrawList();
            // Tools are created by reflection from the assembly loaded by this name.
            assembly = System.Reflection.Assembly.Load("PdfFile");
            tool = new PdfFile.Tools.Tool();
            GetToolList();
        }

        private DrawTypes activeType;
        System.Reflection.Assembly assembly;
        PdfFile.Tools.Tool tool;
        PdfFile.Tools.Tool[] drawTools;
        DrawList drawList;
        BrowseFile owner;
        /// <summary>
        /// 枚举
        /// </summary>
        public enum DrawTypes
        {
            /// <summary>
            /// Values double as indexes into drawTools; GetToolList sizes the array by the five
            /// names.
            /// </summary>
            Pointer = 0,
            Line = 1,
            Rectangle = 2,
            Polygon = 3,
            Curve =4,
        }
        /// <summary>
        /// 获取工具类
        /// </summary>
        public void GetToolList()
        {

            // For each type builds a name such as RectangleTool and, when IsExistTool accepts it,
            // creates PdfFile.Tools.RectangleTool from the loaded assembly; otherwise that slot is
            // null.
            PdfFile.Tools.Tool[] tooltemp = new PdfFile.Tools.Tool[Enum.GetNames(typeof(DrawTypes)).Length];
            foreach (DrawTypes type in Enum.GetValues(typeof(DrawTypes)))
            {
                if (tool.IsExistTool(type.ToString() + "Tool"))
                {
                    tooltemp[(int)type] = (PdfFile.Tools.Tool)assembly.CreateInstance("PdfFile.Tools." + type.ToString() + "Tool");
                   

                }
                else
                {
                    tooltemp[(int)type] = null;
                }

            }
            this.DrawTools = tooltemp;
        }

        /// <summary>
        /// 激活合图控件
        /// </summary>
        public void RefrePic()
        {
            // Invalidate only schedules the repaint, so ClearLine runs before it.
            this.pictureBox1.Invalidate();
            this.drawList.ClearLine();
        }

        /// <summary>
        /// 合图控件右键尽量选项
        /// </summary>
        private void OnContextMenu(MouseEventArgs e)
        {
            // The first shape in list order whose hasHit returns 0 for the click point in picture
            // box coordinates is taken.
            Point point = e.Location;//获取鼠标右键位置坐标
            Draw selectedDraw = null;
            int drawNumber = drawList.Count;
            for (int i = 0; i < drawNumber; i++)
            {
                if (drawList[i].hasHit(point) == 0)
                {
                    selectedDraw = drawList[i];

                    break;

                }
            }
            if (selectedDraw != null)
            {
                // Clicking an unselected shape clears other selections first; clicking one already
                // selected keeps the group.
                if (!selectedDraw.Selected)
                {
                    drawList.UnselectAll();
                }
                selectedDraw.Selected = true;
            }

            // Only rectangles open a menu, at the click's screen position, with the owner's login
            // type as an int.
            if (selectedDraw != null && selectedDraw is MyRectangle)
            {
                selectedDraw.OpenContextMenu(this.pictureBox1.PointToScreen(point), Convert.ToInt32(this.Owner.LoginType));
            }
           
        }
        /// <summary>
        /// 适应页面宽度
        /// </summary>
        public void FitWidth()
        {
            // Ratio that makes the new width equal the panel width minus the vertical bar; panel
            // 714, bar 22 and page 2100 give (692 - 2100) / 2100, about -0.67, for a width near
            // 692 after truncation.
            double DeltaSure = (double)(this.panel1.Width - this.vScrollBar1.Width - this._PageWidth) / this._PageWidth;
            AdjustPagesize(DeltaSure);
        }

        /// <summary>
        /// 适应完整页面
        /// </summary>
        public void FitPage()
        {
            // Same idea for height: panel 442 minus a 22-pixel horizontal bar leaves 420 pixels
            // for the page.
            double DeltaSure = (double)(this.panel1.Height - this.hScrollBar1.Height - this._PageHeight) / this._PageHeight;
            AdjustPagesize(DeltaSure);
        }

        /// <summary>
        /// 调页面大小
        /// </summary>
        /// <param name="SizeRatio"></param>
        public void AdjustPagesize(double SizeRatio)
        {
            // Keeps the ratio for RenderPages and scales page size, truncating to int.
            ZoomNum = SizeRatio;
            _PageHeight = (int)((1 + SizeRatio) * _PageHeight);
            _PageWidth = (int)((1 + SizeRatio) * _PageWidth);
            // The cast applies to the factor before multiplying, so 1.2 gives 1 and keeps the
            // offset, while 0.8 gives 0 and resets it.
            CurrentPositionX = (long)(1 + SizeRatio) * CurrentPositionX;
            CurrentPositionY = (long)(1 + SizeRatio) * CurrentPositionY;
           
            rectangelwith = rectangelwith + (int)(rectangelwith*SizeRatio);
           
            // RefreshPicSize then recomputes the vertical offset from the scrollbar and repaints.
            RefreshPicSize();
          
        }

        /// <summary>
        /// 换页
        /// </summary>
        public void MoveNextPage()
        {
            // Goes through the setter so the page is clamped, scrolled to and repainted.
            if (this._CurrentPumber < this.Pages - 1)
                this.CurrentPageNumber = this.CurrentPageNumber + 1;
        }

        /// <summary>
        /// 换页
        /// </summary>
        public void MovePreviousPage()
        {
            if (this._CurrentPumber > 0)
                this.CurrentPageNumber = this.CurrentPageNumber - 1;
        }

        #region 滚动
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Inverse of the RefreshPicSize mapping over Pages * PageHeight; value 20 of 40 with 4
            // pages of 2970 gives 5940.
            CurrentPositionY = (int)(e.NewValue / (double)vScrollBar1.Maximum * (this._Pages*this._PageHeight));
            
            DrawViewer();
            Thread.Sleep(10);
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Since Maximum equals the overflow, the offset equals the bar value.
            CurrentPositionX = (int)((double)e.NewValue / (double)hScrollBar1.Maximum * (this._PageWidth - this.pictureBox1.Width));
            DrawViewer();
        }
        #endregion
        #region 合图控件右键菜单
        private void Pen_ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The pen cursor is read from Pencil.cur in the application startup folder.
            cursor = new Cursor(Application.StartupPath + @"\Pencil.cur");
            this.ButtonRight = true;
            this.pictureBox1.Cursor = cursor;
        }

        private void Arrow_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pictureBox1.Cursor = Cursors.Default;
            this.ButtonRight = false;
        }

        private void Clear_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StrokeList.Clear();
            this.pictureBox1.Invalidate();
        }
        #endregion

        #region 画笔代码
        //线的轨迹
        internal class Stroke
        {
            /// <summary>
            /// One segment with a colour; the colour cannot change after construction.
            /// </summary>
            public Stroke(Point ptStart, Point ptEnd, Color color)
            {
                _start = ptStart;
                _end = ptEnd;
                _color = color;
            }

            private Point _start;
            private Point _end;
            private Color _color;

            public Point Start
            {
                get { return _start; }
                set { _start = value; }
            }
            public Point End
            {
                get { return _end; }
                set { _end = value; }
            }
            public Color PColor
            {
                get { return _color; }
            }
        }
        #endregion
        //图像缓存类
        internal class ImageCache
        {
            /// <summary>
            /// 返回单例对象
            /// </summary>
            public static ImageCache Instance
            {
                // One cache instance is shared by every viewer in the process.
                get
                {
                    return _Instance;
                }
            }

            /// <summary>
            /// 向缓存添加指定页码的图片，如果其已经存在则不添加
            /// </summary>
            /// <param name="PageNumber">页数</param>
            /// <param name="bmp">页数对应图形</param>
            public void Add(int PageNumber, Bitmap bmp)
            {
                // Under the lock, a page already present is ignored. When the count is above
                // capacity the key farthest from the new page is removed first, so at most
                // capacity + 1 entries stay; adding 10 to keys 2, 9, 15 removes 2.
                lock (objLock)
                {
                    if (!hashCache.Contains(PageNumber))
                    {
                        if (hashCache.Count > _CacheSize)
                        {
                            int MaxDistanceFromCurrentPosition = 0;
                            int RemoveKey = -1;
                            foreach (int Key in hashCache.Keys)
                            {
                                if (Math.Abs(PageNumber - Key) > MaxDistanceFromCurrentPosition)
                                {
                                    RemoveKey = Key;
                                    MaxDistanceFromCurrentPosition = Math.Abs(PageNumber - Key);
                                }
                            }
                            hashCache.Remove(RemoveKey);
                        }
                        hashCache.Add(PageNumber, bmp);
                    }
                }
            }

            /// <summary>
            /// 返回指定页的图片
            /// </summary>
            public Bitmap GetBitmap(int PageNumber)
            {
                // Returns the stored bitmap itself, shared with the cache, or null when absent.
                lock (objLock)
                {
                    if (hashCache.Contains(PageNumber))
                        return (Bitmap)hashCache[PageNumber];
                    else
                        return null;
                }

            }

            /// <summary>
            /// 判断缓存中是否存在指定页的图片
            /// </summary>
            /// <param name="PageNumber">页数</param>
            public bool Contains(int PageNumber)
            {
                lock (objLock)
                {
                    return hashCache.Contains(PageNumber);
                }
            }

            /// <summary>
            /// 图形缓存大小
            /// </summary>
            public int CacheSize
            {
                get
                {
                    return _CacheSize;
                }
                set
                {
                    _CacheSize = value;
                }
            }

            /// <summary>
            /// 清除hschtable中的所有缓存
            /// </summary>
            internal void Clear()
            {
                // Drops all entries and forces a collection.
                lock (objLock)
                {
                    hashCache.Clear();
                    GC.Collect();

                }

            }

            static ImageCache _Instance = new ImageCache();
            Hashtable hashCache = new Hashtable();
            object objLock = new object();
            /// <summary>
            /// Capacity until the viewer constructor sets it.
            /// </summary>
            int _CacheSize = 10;
            /// <summary>
            /// Private so Instance is the only way in.
            /// </summary>
            private ImageCache() { }


        }
    }
}
