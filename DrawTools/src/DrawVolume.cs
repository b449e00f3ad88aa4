/*
 * Draws a 16-channel volume meter on a DrawArea, with each column showing a stack of up to 15
 * filled cells and a dB label underneath. Channel levels are kept as one slash-separated string in
 * Text and split into textArr. AddDB changes one level and rebuilds the string. Draw sizes the
 * cells from a sample label, resizes the object's Rectangle to hold all columns, and calls
 * DrawVolumeStatus for each column. DrawVolumeStatus reads the column's level through conver. The
 * single context-menu entry opens a host dialog, and SaveToDataBase queues an insert of the
 * object's fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;
using Code.Sqlite;

namespace DrawTools
{
    public class DrawVolume : DrawRectangleBase
    {
        public string Text { get { return text; }
            set
            {
                text = value;
                // Any string that does not split into exactly 16 parts resets every level to "0";
                // for example "3/5" gives 2 parts, so all 16 channels become "0".
                textArr = text.Split('/');
                if (textArr.Length != 16)
                {
                    textArr = new string[16];
                    for(int i = 0; i < 16; ++i)
                    {
                        textArr[i] = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Writes straight to the text field instead of going through the Text setter, so textArr
        /// is not split again. For example, AddDB(2, "7") on all zeros gives "0/0/7/0/…/0". idx
        /// must lie within 0–15, or the array access throws; the method otherwise always returns
        /// true.
        /// </summary>
        public bool AddDB(int idx, string dbVal)
        {
            textArr[idx] = dbVal;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach(string s in textArr)
            {
                sb.Append(s + "/");
            }
            if(sb.Length > 0)
            {
                // Drops the trailing "/" left by the loop, which appends one after every entry.
                sb.Remove(sb.Length-1, 1);
            }
            text = sb.ToString();
            return true;
        }

        // 本单元的显示标记
        private const string entryText = "Volume";

        private string text = string.Empty;

        public Font fon=null;

        public int nStyle;                       //字体风格
        public bool isVertical;                    //是否垂直显示

        public float fonSize;                  // 字体大小

        /// <summary>
        /// Always holds 16 entries once Text has been set; Draw and conver index it by column
        /// number.
        /// </summary>
        private string[] textArr;              // 存放音量开闭状态数据

        public string fonName;               // 字体名称

        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        public string ip;
        public bool isMaster = true;
        public DrawVolume()
        {

        }

        // 构造函数
        public DrawVolume(int x, int y, 
            string textToDraw, 
            string name, 
            float size, 
            Color textColor, 
            int n,
            bool isVertical,
            string ip,
            DrawArea drawArea, bool isMaster)
        {
            ParentControl = drawArea;

            // Starts as a 1×1 placeholder; Draw replaces it with the full meter bounds.
            Rectangle = new RectangleF(x, y, 1, 1);
            Text = textToDraw;
            fonName = name;
            fonSize = size;
            Color = textColor;
            nStyle = n;
            this.ip = "255.255.255.255";
            this.isVertical = isVertical;
            this.isMaster = isMaster;
        }

        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            // Rebuilt from scratch on each call, so RefreshLanguage can swap in the current
            // language's label.
            ToolStripItem item3 = contextMenu.Items.Add(Code.LanguageHelper.get("draw_volume_right_point"));
            item3.Click -= new EventHandler(item_Click);
            item3.Click += new EventHandler(item_Click);
        }

        public override void RefreshLanguage()
        {
            InitContextMenu();
        }

        /// <summary>
        /// 绘图区域双击事件
        /// </summary>
        public override void OnDoubleClick()
        {

        }

        private void item_Click(object sender, EventArgs e)
        {
            PointHostDialog phd = new PointHostDialog(ParentControl.GetHostList(), ip, isMaster);
            if (phd.ShowDialog() == DialogResult.OK)
            {
                // Only isMaster is taken from the dialog result; ip is set to the fixed broadcast
                // value.
                ip = "255.255.255.255";
                isMaster = phd.IsMaster;
                Refresh();
            }
        }

        public void Refresh()
        {
            ParentControl.Refresh();
        }

        /// <summary>
        /// 打开右键菜单
        /// </summary>
        /// <param name="isMultiSelect"></param>
        /// <param name="permission"></param>
        public override void OpenContextMenu(bool isMultiSelect, 
            int permission, 
            Point pos)
        {
            // The menu is built lazily on first open.
            if(contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }

            // Users logged in as COMMAND_USER_LOGIN get no menu.
            if(permission == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                return;
            }

            contextMenu.Show(pos);
        }

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public override DrawObject Clone()
        {
            DrawVolume newDV = new DrawVolume();
            newDV.Rectangle = Rectangle;
            newDV.fon = fon;
            newDV.fonName = fonName;
            // Assigned through the property so the copy gets its own textArr split from the
            // string.
            newDV.Text = Text;
            newDV.fonSize = fonSize;
            newDV.Color = Color;
            newDV.nStyle = nStyle;
            newDV.isVertical = isVertical;
            newDV.ip = ip;
            newDV.isMaster = isMaster;
            newDV.prejectivepot = prejectivepot;
            FillDrawObjectFields(newDV);
            return newDV;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            float newFonSize = fonSize * ScaleVal;
            // Used only to measure cell size, never drawn as is.
            string showTxt = "-42db";

            if (isVertical)
            {
                int len = showTxt.Length;
                int it = 1;
                for (int i = 0; i < len; ++i)
                {
                    // Puts a newline after every character, so "-42db" becomes five stacked lines
                    // and the measured cell is tall and narrow.
                    showTxt = showTxt.Insert(it, "\n");
                    it += 2;
                }
            }

            SolidBrush sb = new SolidBrush(Color);
            // A new Font is created on every paint at the scaled size and kept in fon.
            fon = new Font(fonName, newFonSize, (FontStyle)nStyle);

            // ToSize rounds the measurement to whole pixels before the 5×ScaleVal padding is
            // added.
            SizeF size = g.MeasureString(showTxt, fon).ToSize();
            size.Width += 5 * ScaleVal;
            // Sized as 16 columns, each getting its width plus a 5×ScaleVal gap, and 16 rows tall.
            // For example, with ScaleVal 1 and a padded width of 35, the width is 16×35 + 80 =
            // 640.
            RectangleF txtRect = new RectangleF(Rectangle.Location, new SizeF(size.Width * 16 + 5 * ScaleVal * 16, size.Height*16));
            Rectangle = txtRect;
            for (int i = 0; i < 16; ++i)
            {
                // Column i starts after i columns and i+1 gaps. With the numbers above, column 0
                // is at +5, column 1 at +45 and column 15 at +605, so the last column ends exactly
                // at 640.
                PointF pointF = new PointF(Rectangle.Location.X + i*size.Width+(i + 1) * (5* ScaleVal), Rectangle.Location.Y);
                RectangleF rectF = new RectangleF(
                    pointF,
                    new SizeF(
                        size.Width, 
                        size.Height * 16));
                DrawVolumeStatus(rectF, i, size, sb, fon, g);
            }
        }

        private void DrawVolumeStatus(RectangleF luBackRect,
            int idx,
            SizeF size,
            SolidBrush sb, 
            Font fon, 
            Graphics g)
        {
            g.DrawRectangles(
                new Pen(new SolidBrush(Color.Black), 0.5f*ScaleVal),
                new RectangleF[] { DrawRectangleBase.GetNormalizedRectangle(luBackRect)});

            float x = luBackRect.X;
            float y = luBackRect.Y;
            // Row 15, the bottom cell, holds the grey label background; rows 0–14 above it hold
            // the bar.
            RectangleF newRtect = new RectangleF(new PointF(x, y+15*size.Height), 
                new SizeF(luBackRect.Width, size.Height));
            y += size.Height * 16;

            int step = conver(idx);

            // 底色
            g.FillRectangles(
                new SolidBrush(Color.Gray), 
                new RectangleF[] { newRtect });

            // This changes the brush shared by all columns, so the label text is white from here
            // on.
            sb.Color = Color.White;
            // Integer arithmetic turns steps 0–15 into −64…0 dB. For step 7, 7×−64/15 truncates to
            // −29, adding 64 gives 35, and the label reads "-35db". Step 15 reads "0db" and step 0
            // reads "-64db".
            string showTxt = (0-((step * -64 / 15) + 64)).ToString() + "db";
            // 画上文字
            g.DrawString(showTxt, fon, sb, DrawRectangleBase.GetNormalizedRectangle(newRtect));

            // Moves to the top of row 14 so bars grow upward from just above the label. Rows 14
            // down to 0 leave room for exactly 15 bars.
            y -= (int)size.Height*2;
            Brush fillBrush = new SolidBrush(Color.FromArgb(22, 78, 32));
            Brush bgBrush = new SolidBrush(Color.Black);
            // Inset so each filled bar sits inside its cell outline.
            float sub = 2*ScaleVal;
            
            // 画
            for (int i = 0; i < step; ++i)
            {
                // 内部颜色
                g.FillRectangles(
                    fillBrush,
                    new RectangleF[] {
                        new RectangleF(
                            new PointF(
                                x + sub, 
                                y + sub), 
                            new SizeF(
                                luBackRect.Width - sub*2, 
                                size.Height -sub*2))
                        });
                y -= (int)size.Height;
            }

            // 整体边框
            for (int i = 0; i < 16; ++i)
            {
                // Outlines all 16 cells whatever the level, so empty steps stay visible.
                g.DrawRectangles(new Pen(bgBrush, 0.3f*ScaleVal), new RectangleF[]
                    {new RectangleF(
                        new PointF(x, luBackRect.Y),
                        new SizeF(luBackRect.Width, size.Height))});
                // luBackRect is a RectangleF struct parameter, so moving it down here does not
                // affect the caller's rectangle.
                luBackRect.Y += (int)size.Height;
            }
        }

        private int conver(int idx)
        {
            // A missing array gives level 0. The check does not cover idx equal to the array
            // length.
            if(textArr == null || textArr.Length < idx)
            {
                return 0;
            }
            string strVal = textArr[idx];
            // Empty entries count as level 0; any other non-numeric text makes int.Parse throw.
            if( string.IsNullOrEmpty(strVal))
            {
                return 0; 
            }

            return int.Parse(strVal);
        }

        public override string Type
        {
            get
            {
                return entryText;
            }
        }

        public override ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
            set { contextMenu = value; }
        }

        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Reports the "No" cursor on every handle, since the meter's size comes from Draw
            // rather than from dragging.
            return Cursors.No;
        } // end GetHandleCursor

        /// <param name="point"></param>
        /// <param name="handleNumber"></param>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {    
            // Passes the current edges straight back, so moving a handle leaves the bounds
            // unchanged.
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;

            SetRectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// 保存对象到数据库中
        /// </summary>
        /// <param name="msqlite"></param>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            // The insert is queued on msqlite's command list rather than run here.
            GSQLiteCommand cmd = new GSQLiteCommand();

            cmd.GCommandText = @"INSERT INTO TB_UNIT_VOLUME(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER,IP,ISMASTER) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @context,@fontName, @fontSize, @fontStype, @fontColor,@isver,@ip,@isMaster);";
            cmd.ParametersAddWithValue("@PAGE_ID", pageid);
            // Position and size are stored truncated to whole numbers.
            cmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            cmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            cmd.ParametersAddWithValue("@width", (int)Rectangle.Width);
            cmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            cmd.ParametersAddWithValue("@tabindex", TabIndex);
            // CONTEXT stores the slash-separated levels string.
            cmd.ParametersAddWithValue("@context", Text);
            cmd.ParametersAddWithValue("@fontName", fonName);
            cmd.ParametersAddWithValue("@fontSize", fonSize);
            cmd.ParametersAddWithValue("@fontStype", nStyle);
            // Colour is stored as a single ARGB integer; the vertical and master flags are stored
            // as 1 or 0.
            cmd.ParametersAddWithValue("@fontColor", Color.ToArgb());
            cmd.ParametersAddWithValue("@isver", isVertical?1:0);
            cmd.ParametersAddWithValue("@ip", ip);
            cmd.ParametersAddWithValue("@isMaster", isMaster? 1:0);
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }

        /// <summary>
        /// 从数据库中装载数据
        /// </summary>
        /// <param name="id">表中记录的id</param>
        public override void LoadFromDataBase(int id, string index)
        {

        }

    } // end DrawVolume class
}
