/*
 * Pie chart of poll results that extends DrawHistogram and reuses its slice list, counters and
 * settings. The constructor parses a comma-separated settings string, keeps its three parts in
 * lst_data and creates two, three or five coloured slices depending on the poll type. Draw gives
 * each slice its counter's share of MaxNum as a part of a full circle over a gray disc and lists
 * rounded percentages to the right. SaveToDataBase writes one TB_UNIT_PIE row plus one
 * HISTOGARM_PILLAR_INFO row per slice, all linked by ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Code.Sqlite;

namespace DrawTools
{
    public class DrawPie : DrawHistogram
    {
        /// <summary>
        /// Type name reported for every pie, whatever its poll kind.
        /// </summary>
        private string entryType = "Pie";//签到、选举、评级、投票

        #region 构造函数
        /// <summary>
        /// Leaves settings and slices unset; Clone fills them in.
        /// </summary>
        public DrawPie()
        {
        }

        /// <summary>
        /// _controlType must hold at least three comma-separated parts: the type, a whole-number
        /// maximum and a pass percentage, such as "投票,50,60". Fewer parts throw
        /// IndexOutOfRangeException and non-numeric parts throw FormatException; float.Parse
        /// follows the current culture's decimal separator.
        /// </summary>
        public DrawPie(int x, int y, int width, int height, DrawArea mcontrol, string _controlType)
        {
            ParentControl = mcontrol;
            Rectangle = new RectangleF(x, y, width, height);
            Initialize();
            InitContextMenu();
            var strArray = _controlType.Split(',');
             controlType = strArray[0];
             MaxNum = Int32.Parse(strArray[1]);
            passPercent = float.Parse(strArray[2]);
            // Parsed values are stored back as strings so SaveToDataBase can rejoin them into the
            // same comma format this constructor reads.
            lst_data.Clear();
            lst_data.Add(controlType.ToString());
            lst_data.Add(MaxNum.ToString());
            lst_data.Add(passPercent.ToString());
            // Slice order matters, because Draw pairs list indexes 0 to 4 with one to five. "签到"
            // gets two slices, "选举" and "评级" five, and "投票" or any other type three.
            switch (controlType)
            {
                case ("签到"):
                    {
                        HistogramParam sms = new HistogramParam(Color.LightGreen, "已签到", true);
                        list.Add(sms);

                        HistogramParam sms2 = new HistogramParam(Color.LightBlue, "未签到", true);
                        list.Add(sms2);
                    }
                    break;
                case ("选举"):
                    {
                        HistogramParam sms = new HistogramParam(Color.LightGreen, "第一人选数", true);
                        list.Add(sms);

                        HistogramParam sms2 = new HistogramParam(Color.LightBlue, "第二人选数", true);
                        list.Add(sms2);

                        HistogramParam sms3 = new HistogramParam(Color.OrangeRed, "第三人选数", true);
                        list.Add(sms3);

                        HistogramParam sms4 = new HistogramParam(Color.Purple, "第四人选数", true);
                        list.Add(sms4);

                        HistogramParam sms5 = new HistogramParam(Color.Pink, "第五人选数", true);
                        list.Add(sms5);

                    }
                    break;
                case ("评级"):
                    {
                        HistogramParam sms = new HistogramParam(Color.LightGreen, "第一级", true);
                        list.Add(sms);

                        HistogramParam sms2 = new HistogramParam(Color.LightBlue, "第二级", true);
                        list.Add(sms2);

                        HistogramParam sms3 = new HistogramParam(Color.OrangeRed, "第三级", true);
                        list.Add(sms3);

                        HistogramParam sms4 = new HistogramParam(Color.Purple, "第四级", true);
                        list.Add(sms4);

                        HistogramParam sms5 = new HistogramParam(Color.Pink, "第五级", true);
                        list.Add(sms5);
                    }
                    break;
                case ("投票"):
                default:
                    {
                        HistogramParam sms = new HistogramParam(Color.LightGreen, "赞成", true);
                        list.Add(sms);

                        HistogramParam sms2 = new HistogramParam(Color.LightBlue, "弃权", true);
                        list.Add(sms2);

                        HistogramParam sms3 = new HistogramParam(Color.OrangeRed, "反对", true);
                        list.Add(sms3);

                    }
                    break;
            }
        }
        #endregion
        /// <summary>
        /// DrawPie类型返回
        /// </summary>
        public override string Type
        {
            get
            {
                return entryType;
            }
        }

        /// <summary>
        /// lst_data is copied, so each pie keeps its own.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawPie drawObject = new DrawPie();
            // Initialize gives the clone the last-used colour and pen width, not this pie's own.
            drawObject.Initialize();
            drawObject.Rectangle = Rectangle;
            drawObject.controlType = controlType;
            drawObject.MaxNum = MaxNum;
            drawObject.passPercent = passPercent;
            // Entries are appended in order to the clone's own slice list, so Draw's pairing of
            // index with counter is preserved.
            for (int i = 0; i < list.Count; i++)
            {
                drawObject.list.Add(list[i]);
            }
            drawObject.lst_data = new List<string>(lst_data);
            drawObject.one = one;
            drawObject.two = two;
            drawObject.three = three;
            drawObject.four = four;
            drawObject.five = five;
            drawObject.prejectivepot = prejectivepot;
            FillDrawObjectFields(drawObject);

            return drawObject;
        }

        /// <summary>
        /// 重载绘图方法，绘制子类对象的图形
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // The label font scales with width: a 200-pixel pie at ScaleVal 1 gets 10 * 200 / 100
            // = 20. Width must be positive, since Font rejects a size of zero or less.
            float fsize = 10 * ScaleVal * Rectangle.Width / 100f;

            Font font = new Font("Arial", fsize);
            Pen pen = new Pen(Color, 1 * ScaleVal);
            g.DrawEllipse(pen, DrawRectangleBase.GetNormalizedRectangle(Rectangle));
            SolidBrush grayBrush = new SolidBrush(Color.Gray);
            // A full gray disc goes underneath, so any part of the circle not covered by counts
            // stays gray.
            g.FillPie(grayBrush, System.Drawing.Rectangle.Round(DrawRectangleBase.GetNormalizedRectangle(Rectangle)), 0, 360);
            if (list.Count >= 1)
            {
                SizeF retSize;
                float zh = 0;

                float percent = 0;
                float StartAngle = 0;
                float SweepAngle = 360;
                // Slices are laid end to end from angle 0, the positive x-axis, turning clockwise.
                // Each sweep is 360 / MaxNum times its counter, so MaxNum 50 with one at 20 gives
                // 144 degrees.
                float perStartAngle = SweepAngle / list.Count;
                for (int i = 0; i < list.Count; i++)
                {
                    SolidBrush sb = new SolidBrush(list[i].color);
                    if (i == 0)
                    {
                        perStartAngle = SweepAngle / MaxNum * one;
                        percent = ((one / MaxNum) * 100);
                        // The first slice's share is kept for the pass check after the loop.
                        agreenPercent = percent;
                    }
                    else if (1 == i)
                    {
                        // For "签到" the second slice is the remainder MaxNum - one, so the two
                        // slices together cover the circle; other types use their own counter two.
                        if (controlType == "签到")
                        {
                            percent = ((MaxNum - one) / MaxNum * 100);
                            perStartAngle = (SweepAngle / MaxNum) * (MaxNum - one);
                        }
                        else
                        {
                            perStartAngle = SweepAngle / MaxNum * two;
                            percent = ((two / MaxNum) * 100);
                        }
                    }
                    else if (2 == i)
                    {
                        perStartAngle = (SweepAngle / MaxNum) * three;
                        percent = ((three / MaxNum) * 100);
                    }
                    else if (3 == i)
                    {
                        perStartAngle = (SweepAngle / MaxNum) * four;
                        percent = ((four / MaxNum) * 100);
                    }
                    else if (4 == i)
                    {
                        perStartAngle = (SweepAngle / MaxNum) * five;
                        percent = ((five / MaxNum) * 100);
                    }


                    // Rounded to one decimal for the label, so 37.46 shows as 37.5.
                    double temppercent = System.Math.Round(percent, 1);
                    var strPercent = getTextBySetup(list[i].text) + "：" + temppercent.ToString() + "%";


                    retSize = g.MeasureString(strPercent, font);
                    // Labels sit 10 pixels right of the pie. zh grows by each label's height even
                    // when isShow is false, so a hidden entry leaves a blank line.
                    if (list[i].isShow == true) g.DrawString(strPercent, font, sb, Rectangle.X + Rectangle.Width + 10, Rectangle.Y + ((Rectangle.Height - retSize.Height) / 2) + zh);
                    g.DrawPie(pen, System.Drawing.Rectangle.Round(DrawRectangleBase.GetNormalizedRectangle(Rectangle)), StartAngle, perStartAngle);
                    g.FillPie(sb, System.Drawing.Rectangle.Round(DrawRectangleBase.GetNormalizedRectangle(Rectangle)), StartAngle, perStartAngle);
                    StartAngle += perStartAngle;
                    zh += retSize.Height;
                    sb.Dispose();
                }
                // Only for "投票": when the first slice's share reaches passPercent, for example 60
                // against 50, "通过！" is written in red on the next label line.
                if (controlType == "投票" && agreenPercent >= passPercent)
                {
                    SolidBrush sb = new SolidBrush(Color.Red);
                    retSize = g.MeasureString(getTextBySetup("通过！"), font);
                    g.DrawString(getTextBySetup("通过！"), font, sb, Rectangle.X + Rectangle.Width + 10, Rectangle.Y + ((Rectangle.Height - retSize.Height) / 2) + zh);
                }
            }
            pen.Dispose();
        }

        /// <summary>
        /// 保存饼图到数据库TB_UNIT_PIE中
        /// </summary>
        /// <param name="msqlite">数据库操作对象</param>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            // TAB_INDEX receives ID rather than TabIndex; the same ID goes into every slice row
            // below, which links those rows to this pie.
            GSQLiteCommand command = new GSQLiteCommand();
            command.GCommandText = "INSERT INTO TB_UNIT_PIE(PAGE_ID,X,Y,WIDTH,HEIGHT, TAB_INDEX,subtype,ONE,TWO,THREE,FOUR,FIVE) \n" +
                   " VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @subtype,@one,@two,@three,@four,@five);";
            command.ParametersAddWithValue("@PAGE_ID", pageid);
            command.ParametersAddWithValue("@x", (int)Rectangle.X);
            command.ParametersAddWithValue("@y", (int)Rectangle.Y);
            command.ParametersAddWithValue("@width", (int)Rectangle.Width);
            command.ParametersAddWithValue("@height", (int)Rectangle.Height);
            command.ParametersAddWithValue("@tabindex", ID);
            // Rejoins the three constructor parts in the same comma format, so lst_data must hold
            // at least three entries; the counters after it are truncated to int.
            command.ParametersAddWithValue("@subtype", lst_data[0] + "," + lst_data[1] + "," + lst_data[2]);
            command.ParametersAddWithValue("@one", (int)one);
            command.ParametersAddWithValue("@two", (int)two);
            command.ParametersAddWithValue("@three", (int)three);
            command.ParametersAddWithValue("@four", (int)four);
            command.ParametersAddWithValue("@five", (int)five);
            msqlite.InsertIntoSQLiteCmdList(command);

            // One row per slice in list order. The ID column holds the slice index and SHOW the
            // bool as "True" or "False". Only R, G and B are stored, so alpha is dropped.
            for (int i = 0; i < list.Count; i++)
            {
                GSQLiteCommand histcommand = new GSQLiteCommand();
                histcommand.GCommandText = "INSERT INTO HISTOGARM_PILLAR_INFO(ID, TAB_INDEX, TEXT,SHOW, R, G, B) \n" +
                     " VALUES (@id, @tabindex, @text, @show, @r, @g, @b);";
                histcommand.ParametersAddWithValue("@id", i);
                histcommand.ParametersAddWithValue("@tabindex", ID);
                histcommand.ParametersAddWithValue("@text", list[i].text);
                histcommand.ParametersAddWithValue("@show", list[i].isShow.ToString());
                histcommand.ParametersAddWithValue("@r", Convert.ToInt32(list[i].color.R));
                histcommand.ParametersAddWithValue("@g", Convert.ToInt32(list[i].color.G));
                histcommand.ParametersAddWithValue("@b", Convert.ToInt32(list[i].color.B));
                msqlite.InsertIntoSQLiteCmdList(histcommand);
            }
        }
    }
}
