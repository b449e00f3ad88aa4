/*
 * A clickable on-screen button that turns the shared beep alarm on or off and shows its state by
 * color. The on/off flag lives in the BackSendInfo singleton, so every instance reads and writes
 * the same value. OnMouseDown flips that flag and starts or stops BeepInfo. The HasBreakdown
 * setter also starts or stops BeepInfo, but only when its value changes. Draw picks the fill color
 * from the flag and the breakdown state, and SaveToDataBase queues an insert of the geometry
 * together with the current flag.
 */
using Code.DataInfo;
using Code.Sqlite;
using System;
using System.Drawing;
using System.Net.Sockets;
using Excel;
using System.Windows.Forms;

using Code;

namespace DrawTools
{
    public class DrawBeepBtn : DrawRectangleBase
    {  //声光报警按钮
        private const string entryText = "BeepSwitchBtn";
        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        bool hasBreakdown;
        /// <summary>
        /// The setter acts only when the value changes. The beep starts only if the new value is
        /// true and OpenBeep is set; any other change stops it. For example, setting true while
        /// OpenBeep is false calls stop.
        /// </summary>
        public bool HasBreakdown
        {
            get { return hasBreakdown; }
            set
            {
                if (hasBreakdown != value)
                {
                    hasBreakdown = value;
                    if (hasBreakdown && BackSendInfo.getInstance().OpenBeep)
                        BeepInfo.getInstance().start();
                    else
                        BeepInfo.getInstance().stop();
                }
            }
        }

        public DrawBeepBtn()
        {
        }

        public DrawBeepBtn(int x, int y, DrawArea drawArea)
        {
            this.ParentControl = drawArea;
            // The position is scaled by ScaleVal; the 1x1 size is overwritten with the fixed size
            // the next time Draw runs.
            this.Rectangle = new RectangleF(x * ScaleVal, y * ScaleVal, 1, 1);
        }
        /// <summary>
        /// 初始化右键菜单
        /// </summary>
        public override void InitContextMenu()
        {

            this.contextMenu.Items.Clear();
        }

        /// <summary>
        /// 更新右键菜单语言文字
        /// </summary>
        public override void RefreshLanguage()
        {
            InitContextMenu();
        }

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        public override void OnDoubleClick()
        {
        }

        /// <summary>
        /// 右键菜单中的绘制图形条目点击后的事件
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
        }
        public void Refresh()
        {
            ParentControl.Refresh();
        }
        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
        }
        public override DrawObject Clone()
        {
            var draw = new DrawBeepBtn();
            draw.Rectangle = Rectangle;
            // Rectangle and prejectivepot are copied here, and FillDrawObjectFields copies the
            // base fields. hasBreakdown is not copied, so the clone starts at false.
            draw.prejectivepot = prejectivepot;
            this.FillDrawObjectFields(draw);
            return draw;
        }

        public override void Draw(Graphics g)
        {
            // The size is reset on every paint, so the button keeps a fixed 220x45 size times
            // ScaleVal. For example, a ScaleVal of 0.5 gives 110x22.5.
            Rectangle.Size = new SizeF(220 * ScaleVal, 45 * ScaleVal);

            Boolean isChecked = BackSendInfo.getInstance().OpenBeep;
            Brush back = Brushes.Gray;
            // Gray when beep is off; when beep is on, red if a breakdown is flagged and green
            // otherwise.
            if (isChecked) // True, enable beep
            {
                if (HasBreakdown)      // True, red; false, green
                    back = Brushes.Red;
                else
                    back = Brushes.Green;
            }
            else
                back = Brushes.Gray;

            this.CreateButton(g, 18, Brushes.White, new Pen(Color.Black, 2 * ScaleVal), back, getText(isChecked));
        }
        /// <summary>
        /// Returns the text for the "draw_beep_btn_no" key when beep is enabled and for the
        /// "draw_beep_btn_yes" key when it is disabled.
        /// </summary>
        string getText(Boolean b)
        {
            if (b)
            {
                return LanguageHelper.get("draw_beep_btn_no");
            }

            return LanguageHelper.get("draw_beep_btn_yes");

        }


        public void OnMouseDown()
        {
            // The flag is flipped first so that the checks below see the new value. Turning beep
            // on without a breakdown leaves the sound off, and Refresh repaints the parent so the
            // color updates.
            BackSendInfo.getInstance().OpenBeep = !BackSendInfo.getInstance().OpenBeep;
            if (!BackSendInfo.getInstance().OpenBeep)
            {
                BeepInfo.getInstance().stop();
            }
            else if (HasBreakdown)
            {
                BeepInfo.getInstance().start();
            }
            Refresh();
        }

        public override string Type => entryText;

        /// <summary>
        /// 右键菜单
        /// </summary>
        public override ContextMenuStrip ContextMenu
        {
            get { return this.contextMenu; }
            set { this.contextMenu = value; }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.No;

        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;
            // The rectangle is rebuilt from its own edges and the point is ignored, so dragging a
            // handle never changes the geometry.
            SetRectangle(left, top, right - left, bottom - top);

        }

        /// <summary>
        /// 保存至数据库
        /// </summary>
        /// <param name="msqlite"></param>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand cmd = new GSQLiteCommand();
            cmd.GCommandText = "INSERT INTO TB_UNIT_BEEP(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,OPEN) \n" +
                   "                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex,@open);";

            cmd.ParametersAddWithValue("@PAGE_ID", this.pageid);
            // Coordinates and size are cast to int, so fractional scaled values are truncated.
            cmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            cmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            cmd.ParametersAddWithValue("@width", (int)Rectangle.Width);
            cmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            cmd.ParametersAddWithValue("@tabindex", this.TabIndex);
            // The stored open value is the shared global flag at save time, so every saved button
            // gets the same value.
            cmd.ParametersAddWithValue("@open", (BackSendInfo.getInstance().OpenBeep) ? 1 : 0);


            // The command is added to msqlite's command list rather than run here.
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }
        /// <summary>
        /// 载入数据库
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        public override void LoadFromDataBase(int id, string index)
        {

        }
    }

}
