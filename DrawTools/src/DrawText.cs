/*
 * Draws a text item whose bounds follow its rendered text rather than user resizing. The
 * constructor records the font name, unscaled size, style and color, and starts with a 1x1
 * placeholder rectangle. Each Draw rebuilds the font at the current ScaleVal, measures the string
 * and overwrites Rectangle and tSize with the measured size, so SaveToDataBase and anything else
 * reading Rectangle see the size from the last paint. The context menu is built on first open and
 * offers a font dialog that edits this object and repaints the parent.
 */
using Code;
using Code.Sqlite;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    public class DrawText : DrawRectangleBase
    {
        private const string entryText = "Text";

        /// <summary>
        /// Rebuilt on every Draw call; Clone copies the reference.
        /// </summary>
        public Font fon;
        public string text = string.Empty;
        /// <summary>
        /// Draw casts this straight to FontStyle, so its values follow that enum's flags: Bold 1,
        /// Italic 2, both 3.
        /// </summary>
        public int nStyle;    // 0-正常 1-粗体 2-斜体 3-粗斜体
        public bool isVertical;
        /// <summary>
        /// Kept unscaled; Draw multiplies it by ScaleVal each time, so zooming never changes the
        /// stored size.
        /// </summary>
        public float fonSize;  // 保存初始字体大小
        public string fonName; // 保存初始字体名称
        /// <summary>
        /// Last measured size, including the 5-unit right padding added in Draw.
        /// </summary>
        public SizeF tSize; // 字符绘画尺寸

        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        public DrawText()
        {
        }

        public DrawText(int x, int y, string textToDraw, string name, float size, Color textColor, int n, bool isVertical, DrawArea drawArea)
        {
            ParentControl = drawArea;            
            // The 1x1 size only lasts until the first Draw replaces it with the measured text
            // size.
            Rectangle = new RectangleF(x, y, 1, 1);
            // A null textToDraw leaves text null rather than empty.
            text = textToDraw?.Trim();    // 删除 开头结尾空格
            fonName = name;
            fonSize = size;
            Color = textColor;
            nStyle = n;
            this.isVertical = isVertical;
        }

        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            var menuItem = contextMenu.Items.Add(LanguageHelper.get("draw_text_right_menu_update_font"));
            menuItem.Click -= item_Click;
            menuItem.Click += item_Click;
        }

        public override void RefreshLanguage()
        {
            // Rebuilding the menu reads the item label through LanguageHelper again, so it matches
            // the current language.
            this.InitContextMenu();
        }

        public override void OnDoubleClick()
        {
        }
        private void item_Click(object sender, EventArgs e)
        {
            // The dialog works on this object directly, and the parent repaints only on OK, which
            // makes Draw re-measure the new font.
            TextDialog td = new TextDialog(this); //实例化对话框
            if (td.ShowDialog() == DialogResult.OK)
            {
                ParentControl.Refresh();
            }
        }

        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
            // The menu is built on first open if it is still empty.
            if (contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }
            // Users with the COMMAND_USER_LOGIN permission get no menu at all.
            if (permission == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                return;
            }
            contextMenu.Show(pos);
        }
        public override DrawObject Clone()
        {
            // Copies this class's fields one by one and leaves the shared base fields to
            // FillDrawObjectFields.
            DrawText clone = new DrawText();
            clone.Rectangle = this.Rectangle;
            clone.fon = fon;
            clone.fonName = this.fonName;
            clone.text = text;
            clone.fonSize = fonSize;
            clone.Color = this.Color;
            clone.nStyle = nStyle;
            clone.isVertical = isVertical;
            clone.prejectivepot = prejectivepot;
            FillDrawObjectFields(clone);
            return clone;
        }
        public override void Draw(Graphics g)
        {
            float size = fonSize * ScaleVal;
            string strDisplay = text.Trim();

            if (isVertical)
            {

                // Inserts a newline after every character so that each glyph sits on its own line.
                // For example, "AB" becomes "A\nB" after the first pass and "A\nB\n" after the
                // second, with inspoint moving from 1 to 3.
                int textlength = strDisplay.Length;
                int inspoint = 1;
                for (int i = 0; i < textlength; i++)
                {
                    strDisplay = strDisplay.Insert(inspoint, "\n");
                    inspoint += 2;
                }
            }

            SolidBrush br = new SolidBrush(Color);
            fon = new Font(fonName, size, (FontStyle)nStyle);
            
            // ToSize truncates to whole units before the padding is added. For example, a measured
            // size of 52.6x18.3 becomes 52x18, then 57x18.
            SizeF textSize = g.MeasureString(strDisplay, fon).ToSize();

            //右侧保留少量空白宽度
            textSize.Width += 5f;
            RectangleF drawnRect = new RectangleF(Rectangle.Location, textSize);

            // Writing the measured size back keeps Rectangle tied to the text while keeping its
            // current location.
            Rectangle = drawnRect;
            tSize = textSize;


            g.DrawString(strDisplay, fon, br, GetNormalizedRectangle(drawnRect));
        }

        #region PROPERTIES
        public override string Type
        {
            get { return entryText; }
        }

        public override ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
            set { this.contextMenu = value; }
        }
        #endregion

        #region METHODS
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Every handle shows the No cursor because the size comes only from the text
            // measurement.
            return Cursors.No;
        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // Passes the current bounds back unchanged and ignores point and handleNumber, so
            // dragging a handle leaves the size that Draw measured.
            var left = Rectangle.Left;
            var top = Rectangle.Top;
            var right = Rectangle.Right;
            var bottom = Rectangle.Bottom;
            SetRectangle(left, top, right - left, bottom - top);
        }
        #endregion

        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand sqlitecmd = new GSQLiteCommand();
            // Writes one TB_UNIT_TEXT row per object. The int casts truncate the float bounds (an
            // X of 10.7 is stored as 10), the color is stored as an ARGB int and the vertical flag
            // as 1 or 0.
            sqlitecmd.GCommandText = @"INSERT INTO TB_UNIT_TEXT(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @context,@fontName, @fontSize, @fontStype, @fontColor,@isver);";
            sqlitecmd.ParametersAddWithValue("@PAGE_ID", pageid);
            sqlitecmd.ParametersAddWithValue("@x", (int)this.Rectangle.X);
            sqlitecmd.ParametersAddWithValue("@y", (int)this.Rectangle.Y);
            sqlitecmd.ParametersAddWithValue("@width", (int)this.Rectangle.Width);
            sqlitecmd.ParametersAddWithValue("@height", (int)this.Rectangle.Height);
            sqlitecmd.ParametersAddWithValue("@tabindex", this.TabIndex);
            sqlitecmd.ParametersAddWithValue("@context", this.text);
            sqlitecmd.ParametersAddWithValue("@fontName", this.fonName);
            sqlitecmd.ParametersAddWithValue("@fontSize", this.fonSize);
            sqlitecmd.ParametersAddWithValue("@fontStype", this.nStyle);
            sqlitecmd.ParametersAddWithValue("@fontColor", this.Color.ToArgb());
            sqlitecmd.ParametersAddWithValue("@isver", this.isVertical ? 1 : 0);
            // The command is handed to msqlite's command list and is not run in this method.
            msqlite.InsertIntoSQLiteCmdList(sqlitecmd);
        }

        public override void LoadFromDataBase(int id, string index)
        {
        }
    }


}
