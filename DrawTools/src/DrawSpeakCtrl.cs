/*
 * Fixed-size button shape showing a speaking time limit. It is colored green or gray from the
 * switch read from BackSendInfo.getInstance() at draw and save time, rather than from a value
 * stored in the shape. Resizing is disabled, and the duration is saved as text together with the
 * switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Code;
using Code.Sqlite;

namespace DrawTools
{
    /// <summary>
    /// 话筒开关（发言限时）单元：显示发言限时时长，开关状态保存在 BackSendInfo.OpenSpeakCtrl
    /// </summary>
    public class DrawSpeakCtrl : DrawRectangleBase
    {
        /// <summary>
        /// 发言限时时长
        /// </summary>
        public TimeSpan countdownTS;

        public DrawSpeakCtrl()
        {
        }

        public DrawSpeakCtrl(int x, int y, DrawArea drawArea)
        {
            ParentControl = drawArea;
            Rectangle = new RectangleF(x, y, 220, 45);
        }

        /// <summary>
        /// 与蜂鸣器按钮一样，大小固定为 220×45（随缩放）
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Size is reset on every draw, so any resize is undone at the next paint; at ScaleVal
            // 1.5 the button is 330 by 67.5.
            Rectangle.Size = new SizeF(220 * ScaleVal, 45 * ScaleVal);
            Brush back = BackSendInfo.getInstance().OpenSpeakCtrl ? Brushes.Green : Brushes.Gray;
            // hh is the hours component, not total hours, so days are dropped: a 25-hour span
            // shows 01:00:00.
            string text = LanguageHelper.get("draw_speak_ctrl") + " " + countdownTS.ToString(@"hh\:mm\:ss");
            using (Pen pen = new Pen(Color.Black, 2 * ScaleVal))
            {
                CreateButton(g, 14, Brushes.White, pen, back, text);
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.No;
        }

        /// <summary>
        /// Left empty so handle drags leave the rectangle unchanged.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
        }

        public override DrawObject Clone()
        {
            DrawSpeakCtrl clone = new DrawSpeakCtrl();
            clone.countdownTS = countdownTS;
            return FillClone(clone);
        }

        /// <summary>
        /// 写回 DrawAreaDoc 加载时读取的 TB_UNIT_SPEAK_CTRL
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand cmd = NewInsertCommand(@"INSERT INTO TB_UNIT_SPEAK_CTRL(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,OPEN,TS) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @open, @ts);");
            cmd.ParametersAddWithValue("@open", BackSendInfo.getInstance().OpenSpeakCtrl ? 1 : 0);
            cmd.ParametersAddWithValue("@ts", countdownTS.ToString(@"hh\:mm\:ss"));
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }
    }
}
