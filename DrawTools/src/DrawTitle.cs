/*
 * Draws a unit title as a red box with white strings, each placed at an offset stored with that
 * string, and adds context-menu commands that send fixed hex commands over UDP. The constructor
 * takes the box size, the total text size and a list of DrawStringParam entries. Draw scales each
 * entry's font and offset by ScaleVal relative to Rectangle. Open and Close each pass a fixed hex
 * string to SendData, which sends it to ip on port 8889, and the setup item opens TitleDialog.
 * SaveToDataBase writes one TB_UNIT_TITLE row plus one TITLE_FONT_INFO row per string, and links
 * them through ID.
 */
using Code;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Code.Sqlite;

namespace DrawTools
{
    // 单元栏标题类
    internal class DrawTitle : DrawRectangleBase
    {
        private const string entryTitle = "Title";

        public Font fon;
        /// <summary>
        /// Saved and cloned, but Draw renders drawStringList, not this field.
        /// </summary>
        public string text = "CREATOR";
        public int boxNum;
        /// <summary>
        /// Target address for SendData's datagrams.
        /// </summary>
        public string ip;
        /// <summary>
        /// Stored in the COMPOSITION column.
        /// </summary>
        public int composition = 1;

        /// <summary>
        /// Each entry's Width and Height are used by Draw as offsets from Rectangle's top-left
        /// corner, not as sizes.
        /// </summary>
        public List<DrawStringParam> drawStringList = new List<DrawStringParam>();
        /// <summary>
        /// Saved into TEXT_WIDTH and TEXT_HEIGHT.
        /// </summary>
        public SizeF drawStringSize;                              // 绘制内容实际所占尺寸

        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        public DrawTitle()
        {
        }

        public DrawTitle(int x,
                         int y,
                         string textToDraw,
                         int mboxNum,
                         SizeF textSize,
                         SizeF boxsize,
                         string ip,
                         List<DrawStringParam> drawStringList,
                         DrawArea mcontrol,
                         int _composition)
        {
            ParentControl = mcontrol;
            // The box starts at boxsize, and Width and Height are then multiplied by ScaleVal.
            this.Rectangle = new RectangleF(x, y, boxsize.Width, boxsize.Height);
            Width = Width * ScaleVal ;
            Height = Height * ScaleVal;
            text = textToDraw;
        
            this.boxNum = mboxNum;
            this.ip = ip;
            drawStringSize = textSize;
            // Stores the caller's list itself, so later changes to that list show up in Draw.
            this.drawStringList = drawStringList;
            composition = _composition;
        }

        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            // Items are added in the order Open, Close, Setup; OpenContextMenu relies on Setup
            // being at index 2.
            ToolStripMenuItem itemOpen = new ToolStripMenuItem(LanguageHelper.get("draw_title_right_menu_open"));
            contextMenu.Items.Add(itemOpen);       //添加菜单项
            itemOpen.Click -= itemOpen_Click;
            itemOpen.Click += itemOpen_Click;

            ToolStripMenuItem itemClose = new ToolStripMenuItem(LanguageHelper.get("draw_title_right_menu_close"));
            contextMenu.Items.Add(itemClose);
            itemClose.Click -= itemClose_Click;
            itemClose.Click += itemClose_Click;

            ToolStripMenuItem itemSetUp = new ToolStripMenuItem(LanguageHelper.get("draw_title_right_menu_set"));
            contextMenu.Items.Add(itemSetUp);
            itemSetUp.Click -= itemSetup_Click;
            itemSetUp.Click += itemSetup_Click;
        }

        public override void RefreshLanguage()
        {
            this.InitContextMenu();
        }

        public override void OnDoubleClick()
        {
        }

        private void itemOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from building or sending the command is shown in a message box
                // instead of leaving the click handler.
                Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void itemClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void itemSetup_Click(object sender, EventArgs e)
        {
            // TitleDialog works on this object, and the parent repaints only on OK.
            TitleDialog td = new TitleDialog(this);//实例化对话框
            if (td.ShowDialog() == DialogResult.OK)
            {
                this.ParentControl.Refresh();
            }
        }

        /// <summary>
        /// 右键菜单打开 显示设置框
        /// </summary>
        /// <param name="isMultiSelect">是否多选</param>
        /// <param name="permission">权限</param>
        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
            if (contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }
            // The non-short-circuit | evaluates both conditions. Setup is hidden for command users
            // or during multi-select, while Open and Close stay visible.
            if (permission == (int)ELoginType.COMMAND_USER_LOGIN | isMultiSelect)
            {
                this.contextMenu.Items[2].Visible = false;  //这行是对应菜单2   //设置
            }
            else
            {
                this.contextMenu.Items[2].Visible = true;
            }
            contextMenu.Show(pos);
        }

        public override DrawObject Clone()
        {
            // The clone shares the same drawStringList object, so changes to its entries affect
            // both copies. fon is not copied because Draw rebuilds it.
            DrawTitle clone = new DrawTitle();
            clone.Rectangle = this.Rectangle;
            clone.text = text;
            clone.ip = ip;
            clone.boxNum = boxNum;
            clone.composition = composition;
            clone.drawStringSize = drawStringSize;
            clone.drawStringList = this.drawStringList;
            clone.prejectivepot = prejectivepot;
            FillDrawObjectFields(clone);
            return clone;
        }

        public override void Draw(Graphics g)
        {
            SolidBrush br = new SolidBrush(System.Drawing.Color.Red);
            // The background uses Rectangle as it is, while the string fonts and offsets below are
            // multiplied by ScaleVal.
            g.FillRectangle(br, this.Rectangle);
            SolidBrush brwrite = new SolidBrush(System.Drawing.Color.White);
            DrawStringParam nextParam = null;
            for (int i = 0; i < drawStringList.Count; i++)
            {
                nextParam = drawStringList[i];
                // A new font is built for each string at its stored size times ScaleVal.
                fon = new Font(nextParam.font.Name, nextParam.font.Size * ScaleVal , nextParam.font.Style);
                // For example, an offset Width of 10 with ScaleVal 2 and Rectangle.X 100 draws at
                // x 120.
                g.DrawString(nextParam.text, fon, brwrite, nextParam.Width * ScaleVal + Rectangle.X, nextParam.Height * ScaleVal + Rectangle.Y);
            }
            brwrite.Dispose();
            br.Dispose();
        }

        private float GetPositionX(RectangleF RF, float Width, int _composition)
        {
            float posX = 0f;
            switch (_composition)
            {
                // 左对齐
                case 0: posX = RF.X - 2; break;
                // 居中对齐
                case 1: posX = RF.X + (RF.Width - Width) / 2; break;
                // 右对齐
                case 2: posX = RF.X + RF.Width - Width - 5; break;
            }
            return posX;
        }
        #region 属性

        public override ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
            set { this.contextMenu = value; }
        }

        public override string Type
        {
            get { return entryTitle; }
        }
        #endregion
        #region 方法
        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.No;
        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // Passes the current bounds back unchanged and ignores point and handleNumber, so
            // handles do not resize the title.
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;
            SetRectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// 单元标题开启
        /// </summary>
        private void Open()
        {
          
            string HeXData = "FEAC00000000FC";
            SendData(HeXData);              
        }

        /// <summary>
        /// 单元标题关闭
        /// </summary>
        private void Close()
        {
            
            string HeXData = "FEAD00000000FC";
            SendData(HeXData);                
        }

        /// <summary>
        ///  通过UDP 单元标题打开关闭
        /// </summary>
        /// <param name="strHex"></param>
        public void SendData(string strHex)
        {
            var memorystream = new MemoryStream();
            // Writes strHex.Length / 2 bytes, because each byte takes two hex characters; a
            // 14-character string yields 7 bytes.
            memorystream.Write(NetCommunicate.ConverHex.StrToHexByte(strHex), 0, strHex.Length / 2);
            var data = memorystream.ToArray();

            // This UdpClient constructor sets a default remote host, which is why Socket.Send
            // needs no address.
            UdpClient client = new UdpClient(ip, 8889);
            client.Client.Send(data);
           
        }

        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand sqlitecmd = new GSQLiteCommand();
            sqlitecmd.GCommandText = @"INSERT INTO TB_UNIT_TITLE(PAGE_ID,X,Y,WIDTH,HEIGHT,TEXT_WIDTH, TEXT_HEIGHT, TAB_INDEX,BOXNUM,CONTEXT,IP,COMPOSITION) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @txtwidth, @txtheight, @tabindex, @boxnum,@context, @ip,@COMPOSITION);";
            sqlitecmd.ParametersAddWithValue("@PAGE_ID", pageid);
            sqlitecmd.ParametersAddWithValue("@x", (int)this.Rectangle.X);
            sqlitecmd.ParametersAddWithValue("@y", (int)this.Rectangle.Y);
            sqlitecmd.ParametersAddWithValue("@width", (int)this.Rectangle.Width);
            sqlitecmd.ParametersAddWithValue("@height", (int)this.Rectangle.Height);
            sqlitecmd.ParametersAddWithValue("@txtwidth", (int)drawStringSize.Width);
            sqlitecmd.ParametersAddWithValue("@txtheight", (int)drawStringSize.Height);
            // Stores ID, not TabIndex, in TAB_INDEX; each font row stores the same ID so its rows
            // can be matched to this title.
            sqlitecmd.ParametersAddWithValue("@tabindex", this.ID);
            sqlitecmd.ParametersAddWithValue("@boxnum", this.boxNum);
            sqlitecmd.ParametersAddWithValue("@context", this.text);
            sqlitecmd.ParametersAddWithValue("@ip", this.ip);
            sqlitecmd.ParametersAddWithValue("@COMPOSITION", this.composition);
            msqlite.InsertIntoSQLiteCmdList(sqlitecmd);//Sqlite管理模块    将绘图界面中的所有内容写入数据库对应的表中
            //绘制内容入库   对应每一个字符串
            DrawStringParam drawString = null;
            for (int i = 0; i < drawStringList.Count; i++)
            {
                GSQLiteCommand sqlitecmd2 = new GSQLiteCommand();
                sqlitecmd2.GCommandText = @"INSERT INTO TITLE_FONT_INFO(TEXT,FONT_STYLE, FONT_NAME, FONT_SIZE,FONT_WIDTH, FONT_HEIGHT, TAB_INDEX, ID) 
                     VALUES (@fontText, @fontStype, @fontName, @fontSize, @fontWidth, @fontHeight, @tabindex, @id);";
                drawString = drawStringList[i];
                sqlitecmd2.ParametersAddWithValue("@fontText", drawString.text);
                sqlitecmd2.ParametersAddWithValue("@fontStype", (int)drawString.font.Style);
                sqlitecmd2.ParametersAddWithValue("@fontName", drawString.font.Name);
                sqlitecmd2.ParametersAddWithValue("@fontSize", drawString.font.Size);
                sqlitecmd2.ParametersAddWithValue("@fontWidth", drawString.Width);
                sqlitecmd2.ParametersAddWithValue("@fontHeight", drawString.Height);
                sqlitecmd2.ParametersAddWithValue("@tabindex", this.ID);
                // i records each string's position in the list. Font sizes are stored unscaled, as
                // held in the entries.
                sqlitecmd2.ParametersAddWithValue("@id", i);
                msqlite.InsertIntoSQLiteCmdList(sqlitecmd2);
            }
        }
        #endregion
    }
}
