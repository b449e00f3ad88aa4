/*
 * A document page that shows an imported PDF in an ImageCombineViewer, with page navigation, zoom
 * and annotation tools. Loading from the file dialog, from a path or from a saved TB_PAGE row all
 * go through SetData. SetData opens a PdfDrawData, disposes the previous one, keeps the raw bytes
 * and hands the data to the viewer. AddInsertCommand writes those same bytes into FDATA, so saving
 * and loading round-trip the file content. The page owns the PdfDrawData and releases it on
 * Dispose.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.Sqlite;

namespace PdfFile
{
    /// <summary>
    /// 文档页面（EPageType.WORDPDF_PAGE）：导入的 PDF 显示在合图控件里，可翻页、缩放、批注；
    /// 文档内容随会议保存在 TB_PAGE.FDATA 中。
    /// </summary>
    public class BrowseFile : BDigForm
    {
        /// <summary>
        /// 文档内容
        /// </summary>
        private byte[] pdfData;
        private PdfDrawData drawData;

        public BrowseFile()
        {
            InitializeComponent();
        }

        public BrowseFile(BMainFrm parentWin) : base(parentWin)
        {
            InitializeComponent();
            LoginType = RootNodeSingle.GetInstance().LoginType;
        }

        /// <summary>
        /// 合图控件
        /// </summary>
        public ImageCombineViewer Viewer
        {
            get { return imageCombineViewer1; }
        }

        /// <summary>
        /// 选择 PDF 文件并打开，取消或失败返回 false
        /// </summary>
        public bool OpenFile()
        {
            // Cancelling the dialog returns false without touching the current document.
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return false;
            return LoadFile(openFileDialog1.FileName);
        }

        /// <summary>
        /// 打开 PDF 文件，页面标题取文件名
        /// </summary>
        public bool LoadFile(string fileName)
        {
            try
            {
                // Any failure to read the file or open it as a PDF, where PdfDrawData throws on
                // non-PDF content, is logged and reported. The previously shown document stays in
                // place.
                SetData(File.ReadAllBytes(fileName));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex);
                MessageBox.Show(LanguageHelper.get("browse_file_open_fail"));
                return false;
            }
            // The title changes only after a successful load.
            this.TitleName = Path.GetFileNameWithoutExtension(fileName);
            return true;
        }

        /// <summary>
        /// 显示文档：页面高宽比取第一页的
        /// </summary>
        private void SetData(byte[] data)
        {
            // The new document is opened before the old one is disposed, so a failing open leaves
            // the current drawData intact.
            PdfDrawData newData = new PdfDrawData(data);
            if (drawData != null)
                drawData.Dispose();
            drawData = newData;
            pdfData = data;
            if (drawData.Pages > 0)
            {
                Size size = drawData.GetPageSize(0);
                // Keeps the current page width and derives the height from the first page's aspect
                // ratio. A width of 800 with a 1190x1684 page gives about 1132.
                imageCombineViewer1.PageHeight = imageCombineViewer1.PageWidth * size.Height / size.Width;
            }
            imageCombineViewer1.DrawData = drawData;
        }

        #region 保存与加载
        /// <summary>
        /// 保存页面：一行 TB_PAGE，FDATA 为文档内容
        /// </summary>
        public override void AddInsertCommand(DigSqlite msqlite)
        {
            GSQLiteCommand cmd = new GSQLiteCommand();
            // The background colour is stored from the viewer's BackColor and restored on load.
            // ISBACKIMAGE and ZOOM are written as fixed values and not read back by
            // LoadDataFromSqlite.
            cmd.GCommandText = @"INSERT INTO TB_PAGE(TITEL,TYPE,ID,BOX_X,BOX_Y,BOX_WIDTH,BOX_HEIGHT,FDATA,R,G,B,ISBACKIMAGE,ZOOM)
                    VALUES(@title,@type,@id,@x,@y,@width,@height,@fdata,@r,@g,@b,@isbackimage,@zoom)";
            cmd.ParametersAddWithValue("@title", this.TitleName);
            cmd.ParametersAddWithValue("@type", (int)this.PageType);
            cmd.ParametersAddWithValue("@id", this.PageId);
            cmd.ParametersAddWithValue("@x", this.PageRect.X);
            cmd.ParametersAddWithValue("@y", this.PageRect.Y);
            cmd.ParametersAddWithValue("@width", this.PageRect.Width);
            cmd.ParametersAddWithValue("@height", this.PageRect.Height);
            cmd.ParametersAddWithValue("@fdata", pdfData);
            cmd.ParametersAddWithValue("@r", imageCombineViewer1.BackColor.R);
            cmd.ParametersAddWithValue("@g", imageCombineViewer1.BackColor.G);
            cmd.ParametersAddWithValue("@b", imageCombineViewer1.BackColor.B);
            cmd.ParametersAddWithValue("@isbackimage", 0);
            cmd.ParametersAddWithValue("@zoom", 1);
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }

        /// <summary>
        /// 从 TB_PAGE 的一行加载页面
        /// </summary>
        public override void LoadDataFromSqlite(MeetNode meet, DataRow dRow)
        {
            this.TitleName = dRow["TITEL"].ToString();
            this.PageId = Convert.ToInt32(dRow["ID"]);
            this.PageRect = new Rectangle(Convert.ToInt32(dRow["BOX_X"]), Convert.ToInt32(dRow["BOX_Y"]),
                Convert.ToInt32(dRow["BOX_WIDTH"]), Convert.ToInt32(dRow["BOX_HEIGHT"]));
            imageCombineViewer1.BackColor = Color.FromArgb(Convert.ToInt32(dRow["R"]), Convert.ToInt32(dRow["G"]), Convert.ToInt32(dRow["B"]));
            // The cast expects FDATA to hold the bytes written by AddInsertCommand. SetData opens
            // them as a PDF again.
            SetData((byte[])dRow["FDATA"]);
        }
        #endregion

        #region 工具栏
        private void toolStripBtnPrevious_Click(object sender, EventArgs e)
        {
            imageCombineViewer1.MovePreviousPage();
        }

        private void toolStripBtnNext_Click(object sender, EventArgs e)
        {
            imageCombineViewer1.MoveNextPage();
        }

        // 与 Ctrl+滚轮相同：每次 20%，页面在 500x700 到 1850x2630 之间
        private void toolStripBtnZoomIn_Click(object sender, EventArgs e)
        {
            // The bound is checked before the step, so the final size can exceed it by up to one
            // 20% step; a width of 1800 still zooms in.
            if (imageCombineViewer1.PageWidth < 1850 && imageCombineViewer1.PageHeight < 2630)
                imageCombineViewer1.AdjustPagesize(0.2);
        }

        private void toolStripBtnZoomOut_Click(object sender, EventArgs e)
        {
            if (imageCombineViewer1.PageWidth > 500 && imageCombineViewer1.PageHeight > 700)
                imageCombineViewer1.AdjustPagesize(-0.2);
        }

        private void toolStripBtnFitWidth_Click(object sender, EventArgs e)
        {
            imageCombineViewer1.FitWidth();
        }

        private void toolStripBtnFitPage_Click(object sender, EventArgs e)
        {
            imageCombineViewer1.FitPage();
        }

        /// <summary>
        /// 画线工具按钮：Tag 为 DrawTypes
        /// </summary>
        private void toolStripBtnTool_Click(object sender, EventArgs e)
        {
            ToolStripButton button = (ToolStripButton)sender;
            imageCombineViewer1.ActiveType = (ImageCombineViewer.DrawTypes)button.Tag;
            // Only items tagged with a DrawTypes value are tool buttons. Checking each against the
            // clicked one makes them act as a radio group, so clicking Line unchecks Pointer.
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                if (item.Tag is ImageCombineViewer.DrawTypes)
                    ((ToolStripButton)item).Checked = item == button;
            }
        }

        private void imageCombineViewer1_PageNumberChanged(object sender, EventArgs e)
        {
            // CurrentPageNumber is zero-based, so the first of three pages shows as "1/3".
            toolStripLabelPage.Text = (imageCombineViewer1.CurrentPageNumber + 1) + "/" + imageCombineViewer1.Pages;
        }
        #endregion

        /// <summary>
        /// 第一次显示时页面适应宽度：停靠面板在 Show 的最后才给页面停靠后的大小，所以 Show 之后再适应
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BeginInvoke(new MethodInvoker(imageCombineViewer1.FitWidth));
        }

        protected override void Dispose(bool disposing)
        {
            // Only the managed-dispose path releases the PDF. Nulling drawData makes a second
            // Dispose skip it.
            if (disposing && drawData != null)
            {
                drawData.Dispose();
                drawData = null;
            }
            base.Dispose(disposing);
        }

        #region 界面
        private ImageCombineViewer imageCombineViewer1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripBtnPrevious;
        private ToolStripButton toolStripBtnNext;
        private ToolStripLabel toolStripLabelPage;
        private ToolStripButton toolStripBtnZoomIn;
        private ToolStripButton toolStripBtnZoomOut;
        private ToolStripButton toolStripBtnFitWidth;
        private ToolStripButton toolStripBtnFitPage;
        private ToolStripButton toolStripBtnPointer;
        private ToolStripButton toolStripBtnLine;
        private ToolStripButton toolStripBtnRectangle;
        private ToolStripButton toolStripBtnPolygon;
        private ToolStripButton toolStripBtnCurve;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// Builds the toolbar, whose tool buttons carry DrawTypes tags read by
        /// toolStripBtnTool_Click. The viewer is initialized with this page last, after all
        /// controls are created and added.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageCombineViewer1 = new ImageCombineViewer();
            this.toolStrip1 = new ToolStrip();
            this.toolStripBtnPrevious = new ToolStripButton();
            this.toolStripBtnNext = new ToolStripButton();
            this.toolStripLabelPage = new ToolStripLabel();
            this.toolStripBtnZoomIn = new ToolStripButton();
            this.toolStripBtnZoomOut = new ToolStripButton();
            this.toolStripBtnFitWidth = new ToolStripButton();
            this.toolStripBtnFitPage = new ToolStripButton();
            this.toolStripBtnPointer = new ToolStripButton();
            this.toolStripBtnLine = new ToolStripButton();
            this.toolStripBtnRectangle = new ToolStripButton();
            this.toolStripBtnPolygon = new ToolStripButton();
            this.toolStripBtnCurve = new ToolStripButton();
            this.openFileDialog1 = new OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripBtnPrevious,
            this.toolStripLabelPage,
            this.toolStripBtnNext,
            new ToolStripSeparator(),
            this.toolStripBtnZoomIn,
            this.toolStripBtnZoomOut,
            this.toolStripBtnFitWidth,
            this.toolStripBtnFitPage,
            new ToolStripSeparator(),
            this.toolStripBtnPointer,
            this.toolStripBtnLine,
            this.toolStripBtnRectangle,
            this.toolStripBtnPolygon,
            this.toolStripBtnCurve});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Dock = DockStyle.Top;
            this.toolStripBtnPrevious.Text = LanguageHelper.get("browse_file_previous_page");
            this.toolStripBtnPrevious.Click += new EventHandler(this.toolStripBtnPrevious_Click);
            this.toolStripLabelPage.Text = "0/0";
            this.toolStripBtnNext.Text = LanguageHelper.get("browse_file_next_page");
            this.toolStripBtnNext.Click += new EventHandler(this.toolStripBtnNext_Click);
            this.toolStripBtnZoomIn.Text = LanguageHelper.get("browse_file_zoom_in");
            this.toolStripBtnZoomIn.Click += new EventHandler(this.toolStripBtnZoomIn_Click);
            this.toolStripBtnZoomOut.Text = LanguageHelper.get("browse_file_zoom_out");
            this.toolStripBtnZoomOut.Click += new EventHandler(this.toolStripBtnZoomOut_Click);
            this.toolStripBtnFitWidth.Text = LanguageHelper.get("browse_file_fit_width");
            this.toolStripBtnFitWidth.Click += new EventHandler(this.toolStripBtnFitWidth_Click);
            this.toolStripBtnFitPage.Text = LanguageHelper.get("browse_file_fit_page");
            this.toolStripBtnFitPage.Click += new EventHandler(this.toolStripBtnFitPage_Click);
            this.toolStripBtnPointer.Text = LanguageHelper.get("browse_file_pointer");
            this.toolStripBtnPointer.Tag = ImageCombineViewer.DrawTypes.Pointer;
            this.toolStripBtnPointer.Checked = true;
            this.toolStripBtnPointer.Click += new EventHandler(this.toolStripBtnTool_Click);
            this.toolStripBtnLine.Text = LanguageHelper.get("browse_file_line");
            this.toolStripBtnLine.Tag = ImageCombineViewer.DrawTypes.Line;
            this.toolStripBtnLine.Click += new EventHandler(this.toolStripBtnTool_Click);
            this.toolStripBtnRectangle.Text = LanguageHelper.get("browse_file_rectangle");
            this.toolStripBtnRectangle.Tag = ImageCombineViewer.DrawTypes.Rectangle;
            this.toolStripBtnRectangle.Click += new EventHandler(this.toolStripBtnTool_Click);
            this.toolStripBtnPolygon.Text = LanguageHelper.get("browse_file_polygon");
            this.toolStripBtnPolygon.Tag = ImageCombineViewer.DrawTypes.Polygon;
            this.toolStripBtnPolygon.Click += new EventHandler(this.toolStripBtnTool_Click);
            this.toolStripBtnCurve.Text = LanguageHelper.get("browse_file_curve");
            this.toolStripBtnCurve.Tag = ImageCombineViewer.DrawTypes.Curve;
            this.toolStripBtnCurve.Click += new EventHandler(this.toolStripBtnTool_Click);
            // 
            // imageCombineViewer1
            // 
            this.imageCombineViewer1.Dock = DockStyle.Fill;
            this.imageCombineViewer1.Name = "imageCombineViewer1";
            this.imageCombineViewer1.PageNumberChanged += new EventHandler(this.imageCombineViewer1_PageNumberChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = LanguageHelper.get("browse_file_open_filter");
            // 
            // BrowseFile
            // 
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.imageCombineViewer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "BrowseFile";
            this.PageType = EPageType.WORDPDF_PAGE;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            this.imageCombineViewer1.Initialize(this);
        }
        #endregion
    }
}
