/*
 * Scene page of a meeting: a zoom box in a toolbar above a drawing canvas. The constructor builds
 * the controls and starts the page with a screen-sized white image. AddInsertCommand hands the
 * page row and its shapes to the database object. LoadDataFromSqlite reads them back, restoring
 * zoom and the background box before the shapes are loaded. The remaining overrides answer
 * page-level questions by walking the canvas's shape list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.Sqlite;

namespace DrawTools
{
    /// <summary>
    /// 场景页面：会议中的一页，上面是画布 DrawArea。页面保存在 TB_PAGE（标题、编号、背景图、
    /// 背景色、是否画背景图、缩放和背景图在画布上的位置），页面上的图形由 DrawAreaDoc 保存到各自的表，
    /// 坐标是保存时的画布像素。
    /// </summary>
    public partial class PageDrawFrom : BDigForm
    {
        /// <summary>
        /// 复制整页时记下的背景图和缩放框，粘贴成新页面时使用。
        /// </summary>
        public static Image bmp_copy;
        public static ToolStripComboBox toolStripCbZoom_copy;

        public ToolStripComboBox toolStripCbZoom;
        public MeetNode Model_mynode;
        public DrawArea drawArea;
        private ToolStrip toolStrip;

        public PageDrawFrom(BMainFrm parentWin, MeetNode meet) : base(parentWin)
        {
            Model_mynode = meet;
            PageType = EPageType.SCENE_PAGE;
            ClientSize = new Size(800, 600);

            toolStripCbZoom = new ToolStripComboBox();
            // Mono 的 ToolStripControlHost 在终结器线程里释放其控件，会使进程崩溃；它随页面的工具栏释放。
            GC.SuppressFinalize(toolStripCbZoom);
            toolStripCbZoom.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "300%", "400%" });
            // These handlers read drawArea only when they run, so the box can be wired before
            // drawArea is created below.
            toolStripCbZoom.SelectedIndexChanged += (s, e) => drawArea.drawAreaDoc.OncbZoomSelectedIndexChanged(toolStripCbZoom, s, e);
            toolStripCbZoom.KeyPress += (s, e) => drawArea.drawAreaDoc.OncbZoomKeyPress(toolStripCbZoom, s, e);
            toolStrip = new ToolStrip(toolStripCbZoom);
            toolStrip.Dock = DockStyle.Top;

            drawArea = new DrawArea();
            drawArea.Dock = DockStyle.Fill;
            // The fill canvas is added before the toolbar docked at the top, so the toolbar is
            // laid out first and the canvas takes the space left below it.
            Controls.Add(drawArea);
            Controls.Add(toolStrip);
            drawArea.Initialize(this);
            LoginType = RootNodeSingle.GetInstance().LoginType;

            // 新页面是一张屏幕大小的空白纸，默认用背景色填充。
            Bitmap paper = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            using (Graphics g = Graphics.FromImage(paper))
            {
                g.Clear(Color.White);
            }
            drawArea.drawAreaDoc.Image = paper;
            // Renders the buffer now, so the blank page is visible before any further change.
            drawArea.PaintBuffer();
        }

        public override ToolStrip GetMergeToolStrip()
        {
            return toolStrip;
        }

        /// <summary>
        /// 缩放框显示当前缩放比例。
        /// </summary>
        public void OnExecutedMainFrmSacaleCombox(SacaleComboxEventArgrs e)
        {
            toolStripCbZoom.Text = e.SacaleText;
        }

        #region 保存与加载
        public override void AddInsertCommand(DigSqlite msqlite)
        {
            DrawAreaDoc doc = drawArea.drawAreaDoc;
            // The background box is stored in canvas pixels, so LoadDataFromSqlite can put the
            // background back where the shapes expect it.
            Rectangle box = doc.drawing.BoundingBox;
            byte[] picture;
            using (MemoryStream ms = new MemoryStream())
            {
                // The background image is stored in FDATA as PNG bytes.
                doc.Image.Save(ms, ImageFormat.Png);
                picture = ms.ToArray();
            }

            GSQLiteCommand cmd = new GSQLiteCommand();
            cmd.GCommandText = @"INSERT INTO TB_PAGE(TITEL,TYPE,ID,BOX_X,BOX_Y,BOX_WIDTH,BOX_HEIGHT,FDATA,R,G,B,ISBACKIMAGE,ZOOM)
                VALUES(@title,@type,@id,@x,@y,@width,@height,@fdata,@r,@g,@b,@isback,@zoom);";
            cmd.ParametersAddWithValue("@title", TitleName);
            cmd.ParametersAddWithValue("@type", (int)PageType);
            cmd.ParametersAddWithValue("@id", PageId);
            cmd.ParametersAddWithValue("@x", box.X);
            cmd.ParametersAddWithValue("@y", box.Y);
            cmd.ParametersAddWithValue("@width", box.Width);
            cmd.ParametersAddWithValue("@height", box.Height);
            cmd.ParametersAddWithValue("@fdata", picture);
            cmd.ParametersAddWithValue("@r", (int)drawArea.backGroudColor.R);
            cmd.ParametersAddWithValue("@g", (int)drawArea.backGroudColor.G);
            cmd.ParametersAddWithValue("@b", (int)drawArea.backGroudColor.B);
            cmd.ParametersAddWithValue("@isback", drawArea.isLoadBackgroudImage ? 1 : 0);
            cmd.ParametersAddWithValue("@zoom", doc.drawing.Zoom);
            // The page row is handed over before the shapes, which doc.SaveToSqlite passes to the
            // same msqlite object.
            msqlite.InsertIntoSQLiteCmdList(cmd);

            // 粘贴来的图形还带着原页面的编号，保存时都归到本页面。
            for (int i = 0; i < doc.GraphicsList.Count; i++)
            {
                doc.GraphicsList[i].pageid = PageId;
            }
            doc.SaveToSqlite(msqlite);
        }

        /// <summary>
        /// dRow 为 TB_PAGE 的一行。图形的坐标是保存时的画布像素，所以先恢复保存时的缩放和背景图位置，
        /// 再加载图形并立即画一次，此后背景图移动或缩放时图形跟着换算。
        /// </summary>
        public override void LoadDataFromSqlite(MeetNode meet, DataRow dRow)
        {
            Model_mynode = meet;
            TitleName = dRow["TITEL"].ToString();
            PageId = Convert.ToInt32(dRow["ID"]);

            DrawAreaDoc doc = drawArea.drawAreaDoc;
            // A missing or empty FDATA keeps the white paper made in the constructor.
            byte[] picture = dRow["FDATA"] as byte[];
            if (picture != null && picture.Length > 0)
            {
                doc.Image = new Bitmap(new MemoryStream(picture));
            }
            drawArea.backGroudColor = Color.FromArgb(Convert.ToInt32(dRow["R"]), Convert.ToInt32(dRow["G"]), Convert.ToInt32(dRow["B"]));
            // ISBACKIMAGE is written as 1 or 0 by AddInsertCommand. Convert.ToBoolean reads a
            // nonzero value as true.
            drawArea.isLoadBackgroudImage = Convert.ToBoolean(dRow["ISBACKIMAGE"]);
            doc.drawing.SetZoom(Convert.ToDouble(dRow["ZOOM"]));
            doc.drawing.BoundingBox = new Rectangle(Convert.ToInt32(dRow["BOX_X"]), Convert.ToInt32(dRow["BOX_Y"]),
                Convert.ToInt32(dRow["BOX_WIDTH"]), Convert.ToInt32(dRow["BOX_HEIGHT"]));

            doc.LoadUIFromSqlite(meet, PageId, TitleName);
            // Paints once with the loaded shapes in place.
            drawArea.PaintBuffer();
            doc.UpdatePanels(true);
        }

        #endregion

        #region 页面钩子
        /// <summary>
        /// 页面属性：选择背景图片。图形随背景图按比例调整。
        /// </summary>
        public override void OnPageOption(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp";
            // On cancel the current background and flag stay as they are.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                drawArea.isLoadBackgroudImage = true;
                drawArea.drawAreaDoc.ImagePath = dlg.FileName;
            }
        }

        /// <summary>
        /// 本页面的座位（话筒单元）数。
        /// </summary>
        public override int GetUnitTotal()
        {
            int total = 0;
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            for (int i = 0; i < list.Count; i++)
            {
                // Only DrawRectangle shapes count, so buttons, texts and charts are excluded.
                // Seats that share a unit number are each counted, and an empty page gives 0.
                if (list[i] is DrawRectangle)
                    total++;
            }
            return total;
        }

        /// <summary>
        /// 页面改名后，投影到该页面的按钮跟着改名。
        /// </summary>
        public override void SetButtonPageName(string oldName, string newName)
        {
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            for (int i = 0; i < list.Count; i++)
            {
                DrawButton button = list[i] as DrawButton;
                // Buttons are matched by page name, not by page id, so only exact matches of the
                // old name are renamed.
                if (button != null && button.ProjectPage == oldName)
                    button.ProjectPage = newName;
            }
        }

        public override void OnPaint()
        {
            drawArea.Refresh();
        }

        public override void OnRefreshSize()
        {
            // Passes the page as the sender of the document's resize handler.
            drawArea.drawAreaDoc.OnReSize(this, EventArgs.Empty);
        }
        #endregion
    }
}
