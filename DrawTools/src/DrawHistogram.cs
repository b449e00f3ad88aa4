/*
 * Draws a bar chart of up to five counts inside the object's rectangle and keeps its setup in step
 * with a setup dialog and the database. The constructor parses a "type,max,percent" string, keeps
 * its three parts in lst_data and picks the bars for that type. Draw measures the counts one to
 * five against MaxNum, records the first bar's percentage in agreenPercent and compares it with
 * passPercent. The setup dialog later replaces list, MaxNum, passPercent, controlType and lst_data
 * on every selected histogram. SaveToDataBase writes one chart row and one row per bar, joining
 * lst_data back into the same comma string.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;


using Code;
using Code.Sqlite;

namespace DrawTools
{
    /// <summary>
    /// A drawable chart object. Bar i of list is drawn from the i-th count field (one for bar 0,
    /// two for bar 1, and so on), so list order decides which count each bar shows.
    /// </summary>
    public class DrawHistogram : DrawRectangleBase
    {        
        /// <summary>
        /// Raw counts for bars 0 to 4, measured against MaxNum. They are floats here but are
        /// truncated to int when saved.
        /// </summary>
        public float one;
        public float two;
        public float three;
        public float four;
        public float five;
        /// <summary>
        /// Percentage of the first bar, written during Draw and read in the same call for the pass
        /// check, so it is only current after a draw.
        /// </summary>
        public float agreenPercent;

        /// <summary>
        /// Total used as the 100% mark for every bar; a count equal to MaxNum gives a full-height
        /// bar.
        /// </summary>
        public int MaxNum = 100;
        /// <summary>
        /// Pass threshold in percent, compared against agreenPercent only for the "投票" type.
        /// </summary>
        public float passPercent = 50;
        public string controlType = "投票";// "签到", "投票", "选举", "评级"
        public List<HistogramParam> list = new List<HistogramParam>();
        /// <summary>
        /// Holds the type, total and threshold as strings in that order; SaveToDataBase joins
        /// entries 0 to 2, so it must hold at least three entries before saving.
        /// </summary>
        public List<string> lst_data = new List<string>();

        string entryType = "Histogram";
        private ContextMenuStrip contextMenu = new ContextMenuStrip();

        public DrawHistogram() { }

        /// <summary>
        /// _controlType must have at least three comma-separated parts, such as "投票,100,50", with
        /// an integer second part and a float third part; otherwise indexing or parsing throws.
        /// "签到" gets two bars, "选举" and "评级" get five, and any other type gets the three-bar
        /// default.
        /// </summary>
        public DrawHistogram(int x, int y, int width, int height, DrawArea mcontrol,string _controlType)
        {
            this.ParentControl = mcontrol;
            this.Rectangle = new RectangleF(x, y, width, height);
            this.Initialize();

            string[] strs = _controlType.Split(',');
            controlType = strs[0];
            MaxNum = int.Parse(strs[1]);
            passPercent = float.Parse(strs[2]);
            this.lst_data.Clear();
            lst_data.Add(strs[0]);
            lst_data.Add(strs[1]);
            lst_data.Add(strs[2]);
            switch (controlType)
            {
                case "签到":
                    HistogramParam param1 = new HistogramParam(Color.LightGreen, "已签到", true);
                    list.Add(param1);
                    HistogramParam param2 = new HistogramParam(Color.LightBlue, "未签到", true);
                    list.Add(param2);
                    break;
                case "选举":
                    HistogramParam param3 = new HistogramParam(Color.LightGreen, "第一人选数", true);
                    list.Add(param3);
                    HistogramParam param4 = new HistogramParam(Color.LightBlue, "第二人选数", true);
                    list.Add(param4);
                    HistogramParam param5 = new HistogramParam(Color.OrangeRed, "第三人选数", true);
                    list.Add(param5);
                    HistogramParam param6 = new HistogramParam(Color.Purple, "第四人选数", true);
                    list.Add(param6);
                    HistogramParam param7 = new HistogramParam(Color.Pink, "第五人选数", true);
                    list.Add(param7);
                    break;
                case "评级":
                    HistogramParam param8 = new HistogramParam(Color.LightGreen, "第一级", true);
                    list.Add(param8);
                    HistogramParam param9 = new HistogramParam(Color.LightBlue, "第二级", true);
                    list.Add(param9);
                    HistogramParam param10 = new HistogramParam(Color.OrangeRed, "第三级", true);
                    list.Add(param10);
                    HistogramParam param11 = new HistogramParam(Color.Purple, "第四级", true);
                    list.Add(param11);
                    HistogramParam param12 = new HistogramParam(Color.Pink, "第五级", true);
                    list.Add(param12);
                    break;
                default:
                    HistogramParam param13 = new HistogramParam(Color.LightGreen, "赞成", true);
                    list.Add(param13);
                    HistogramParam param14 = new HistogramParam(Color.LightBlue, "弃权", true);
                    list.Add(param14);
                    HistogramParam param15 = new HistogramParam(Color.OrangeRed, "反对", true);
                    list.Add(param15);
                    break;
            }
        }

        #region Overridden methods

        public override string Type
        {
            get
            {
                return entryType;
            }
        }

        /// <summary>
        /// The new object starts from the default constructor, so each field that defines the chart
        /// is copied by hand before the base fields are filled in.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawHistogram newObj = new DrawHistogram();
            newObj.Initialize();
            newObj.Rectangle = this.Rectangle;
            newObj.controlType = this.controlType;
            newObj.MaxNum = this.MaxNum;
            newObj.passPercent = this.passPercent;
            for (int i = 0; i < list.Count; i++)
            {
                newObj.list.Add(list[i]);
            }
            // The clone gets its own copy of lst_data. The bar entries of list are added by
            // reference.
            newObj.lst_data = new List<string>(this.lst_data);
            newObj.one = this.one;
            newObj.two = this.two;
            newObj.three = this.three;
            newObj.four = this.four;
            newObj.five = this.five;
            newObj.prejectivepot = this.prejectivepot;

            FillDrawObjectFields(newObj);
            return newObj;
        }

        /// <summary>
        /// Splits the rectangle width into 2n-1 equal slots for n bars and puts bar i in slot 2i,
        /// leaving a gap between bars. Example: width 150 with three bars gives slots of 30, so
        /// bars start at X, X+60 and X+120. Each bar is bottom-aligned and scaled as Height /
        /// MaxNum * count, so height 200, MaxNum 100 and one = 40 give an 80-high bar labelled 40%.
        /// </summary>
        public override void Draw(Graphics g)
        {
            Pen myPen = new Pen(Color, 2 * ScaleVal);
            RectangleF rc = this.Rectangle;
            SizeF sz;
            // The font scales with both ScaleVal and the rectangle width; at width 150 it is 10 *
            // ScaleVal.
            float fontsize = 10 * ScaleVal * rc.Width / 150;
            Font font = new Font("Arial", fontsize, FontStyle.Regular);
            rc.Width = rc.Width/( list.Count * 2 - 1);
            string strText = string.Empty;
            if (list.Count >= 1)
            {               
                for (int i = 0; i < list.Count; i++)
                {
                    float temp = 0;
                    SolidBrush brush = new SolidBrush(list[i].color);
                    // Shifts right to the label position inside the slot. The bar itself is moved
                    // back by the same amount further down, so bars start exactly at the slot
                    // edge.
                    rc.X += rc.Width * i *2 + rc.Width /2 - fontsize/2 - 4;
                    if (i == 0)
                    {
                        rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * one;
                        temp = (one / MaxNum) * 100;//百分比
                        agreenPercent = temp;
                    }
                    else if (i == 1)
                    {
                        if (controlType == "签到")
                        {
                            // For the sign-in type, the second bar shows everyone not counted in
                            // the first bar (MaxNum - one), so the two bars always add up to 100%.
                            // Example: MaxNum 100 and one = 70 give 30%.
                            rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * (MaxNum - one);
                            temp = ((MaxNum - one) / MaxNum) * 100;//百分比
                        }
                        else
                        {
                            rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * two;
                            temp = (two / MaxNum) * 100;//百分比
                        }
                    }
                    else if (i == 2)
                    {
                        rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * three;
                        temp = (three / MaxNum) * 100;//百分比
                    }
                    else if (i == 3)
                    {
                        rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * four;
                        temp = (four / MaxNum) * 100;//百分比
                    }
                    else if (i == 4)
                    {
                        rc.Height = ((float)this.Rectangle.Height / (float)MaxNum) * five;
                        temp = (five / MaxNum) * 100;//百分比
                    }

                    //占位符
                    SolidBrush graybrush = new SolidBrush(Color.Gray);
                    // A full-height gray background marks the largest possible bar height behind
                    // the colored bar.
                    RectangleF rc1 = rc;
                    rc1.Height = this.Rectangle.Height;
                    rc1.X -= rc.Width / 2 - fontsize/2 - 4;
                    g.DrawRectangle(myPen, System.Drawing.Rectangle.Round(GetNormalizedRectangle(rc1)));
                    g.FillRectangle(graybrush, System.Drawing.Rectangle.Round(GetNormalizedRectangle(rc1)));
                    // Moves the top down so the bar's bottom lines up with the rectangle's bottom
                    // edge.
                    rc.Y += this.Rectangle.Height - rc.Height;
                    
                    double roundDegree = Math.Round(temp, 1);
                    sz = g.MeasureString(roundDegree + "%", font);
                    if (list[i].isShow)
                    {
                        g.DrawString(roundDegree + "%", font, brush, new PointF(rc.X - 5, rc.Y - sz.Height));
                    }
                    // Inserts a line break after every character so the label reads top to bottom.
                    // Example: a two-character label becomes char, "\n", char, "\n", four
                    // characters in all, which the pass-label spacing below relies on.
                    string strTemp = getTextBySetup(list[i].text);
                    int tempLength = strTemp.Length;
                    int startIndex = 1;
                    for (int j = 0; j < tempLength; j++)
                    {
                        strTemp = strTemp.Insert(startIndex,"\n");
                        startIndex = startIndex + 2;
                    }
                    // Keeps the first bar's stacked label for the vote type; its length sets the
                    // spacing of the pass text.
                    if (i==0 && controlType == "投票")
                    {
                        strText = strTemp;
                    }
                    if (list[i].isShow)
                    {
                        g.DrawString(strTemp, font, brush, new PointF(rc.X, rc.Y + rc.Height));
                    }
                    rc.X -= rc.Width / 2 - fontsize / 2 - 4;
                    g.FillRectangle(brush, System.Drawing.Rectangle.Round(GetNormalizedRectangle(rc)));
                    
                    // Resets the position so the next bar's offset is measured from the chart's
                    // left edge, not added to this bar's.
                    rc.Location = this.Rectangle.Location;//位置恢复
                    brush.Dispose();
                }
                // The pass text appears below the labels only for the vote type, when the first
                // bar's share reaches the threshold. Example: one = 55 and MaxNum = 100 give 55 ≥
                // 50.
                if (controlType == "投票" && agreenPercent >= passPercent)
                {
                    SizeF sz2 = g.MeasureString(strText, font);
                    float fontHeight = 0;
                    // A stacked label of length 4 comes from two characters and one of length 6
                    // from three. For these lengths fontHeight is set from the measured height;
                    // for other lengths it stays 0.
                    if (strText.Length == 4)
                    {
                        fontHeight = sz2.Height * 2 / 4;
                    }
                    else if (strText.Length == 6)
                    {
                        fontHeight = sz2.Height * 2 / 6;
                    }
                    // Short labels (under 33 * ScaleVal high) use a fixed gap of 13 * ScaleVal;
                    // taller ones use the label height minus fontHeight.
                    float blankSize = sz2.Height < 33 * ScaleVal ? 13 * ScaleVal : sz2.Height - fontHeight;
                    SolidBrush brush1 = new SolidBrush(Color.Red);
                    sz = g.MeasureString(getTextBySetup("通过！"), font);
                    g.DrawString(getTextBySetup("通过！"), font, brush1, new PointF(this.Rectangle.X, this.Rectangle.Y + this.Rectangle.Height + blankSize + sz.Height));
                }
            }            
            myPen.Dispose();
        }

        /// <summary>
        /// Maps a stored label to its text in the current language; any label without a case is
        /// returned unchanged.
        /// </summary>
        public string getTextBySetup(string text)
        {
            switch (text)
            { 
                case "赞成":
                    return LanguageHelper.get("draw_histogram_agree");
                case "反对":
                    return LanguageHelper.get("draw_histogram_disagree");
                case "弃权":
                    return LanguageHelper.get("draw_histogram_giveup");
                case "已签到":
                    return LanguageHelper.get("draw_histogram_already_sign");
                case "未签到":
                    return LanguageHelper.get("draw_histogram_never_sign");
                case "第一候选人":
                    return LanguageHelper.get("draw_histogram_one_man");
                case "第二候选人":
                    return LanguageHelper.get("draw_histogram_two_man");
                case "第三候选人":
                    return LanguageHelper.get("draw_histogram_three_man");
                case "第四候选人":
                    return LanguageHelper.get("draw_histogram_four_man");
                case "第五候选人":
                    return LanguageHelper.get("draw_histogram_five_man");
                case "第一级":
                    return LanguageHelper.get("draw_histogram_one_level");
                case "第二级":
                    return LanguageHelper.get("draw_histogram_two_level");
                case "第三级":
                    return LanguageHelper.get("draw_histogram_three_level");
                case "第四级":
                    return LanguageHelper.get("draw_histogram_four_level");
                case "第五级":
                    return LanguageHelper.get("draw_histogram_five_level");
                case "通过！":
                    return LanguageHelper.get("draw_histogram_pass");
                default:
                    return text;
            }
        }


        public override ContextMenuStrip ContextMenu
        {
            get
            {
               return contextMenu;
            }
            set
            {
                contextMenu = value;
            }
        }

        
        /// <summary>
        /// Opens the modal VoteInfo window at the object's top-left corner, turned into screen
        /// coordinates when a parent control exists.
        /// </summary>
        public override void OnDoubleClick()
        {
            VoteInfo frm = new VoteInfo(ParentControl);   
            Point pt = new Point((int)Math.Round(X), (int)Math.Round(Y));
            if (ParentControl != null)
            {
                 pt = ParentControl.PointToScreen(pt);
            }
            frm.DesktopLocation = pt;
            frm.StartPosition = FormStartPosition.Manual;
            frm.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the menu from scratch, so calling it again, as RefreshLanguage does, picks up
        /// the current language text.
        /// </summary>
        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            ToolStripMenuItem itemParamsSetup = new ToolStripMenuItem(LanguageHelper.get("draw_histogram_right_menu_params_setting"));
            contextMenu.Items.Add(itemParamsSetup);
            itemParamsSetup.Click -= new System.EventHandler(itemParamSetup_Click);
            itemParamsSetup.Click += new System.EventHandler(itemParamSetup_Click);
        }
        public override void RefreshLanguage()
        {
            InitContextMenu();
        }
        /// <summary>
        /// A histogram is changed only when the dialog returns OK. The parent is redrawn whatever
        /// the result.
        /// </summary>
        private void itemParamSetup_Click(object sender, EventArgs e)
        {            
            HistogramSetup histogramSetupForm = new HistogramSetup(this);
            Point pt;
            if (Y < 0)
            {
                pt = new Point((int)Math.Round(X), (int)Math.Round(0.0));
            }else
            {
                pt = new Point((int)Math.Round(X), (int)Math.Round(Y));
            }
            if (ParentControl != null)
            {
                pt = ParentControl.PointToScreen(pt);
            }
            if (histogramSetupForm.ShowDialog() == DialogResult.OK)
            {                
                // The dialog's values go to every selected histogram. Other kinds of object in the
                // selection are skipped. Only this object's counts are reset to zero.
                foreach (object selected in this.ParentControl.drawAreaDoc.GraphicsList.Selection)
                {
                    DrawHistogram item = selected as DrawHistogram;
                    if (item == null)
                        continue;
                    // After this loop, lst_data holds the dialog's values as strings, in the same
                    // type, total, threshold order that the constructor uses.
                    item.MaxNum = histogramSetupForm.totalPeople;
                    item.passPercent = histogramSetupForm.passPercent;
                    item.list.Clear();
                    // Each selected item gets its own copy of the dialog's list.
                    item.list = new List<HistogramParam>(histogramSetupForm.list);
                    item.controlType = histogramSetupForm.strType;

                    item.lst_data.Clear();
                    item.lst_data.Add(item.controlType.ToString());
                    item.lst_data.Add(item.MaxNum.ToString());
                    item.lst_data.Add(item.passPercent.ToString());
                }
                one = 0;
                two = 0;
                three = 0;
                four = 0;
                five = 0;
            }
            ParentControl.Refresh();
        }
        /// <summary>
        /// The menu is built on first use, before the permission check. Users with the
        /// COMMAND_USER_LOGIN permission get no menu.
        /// </summary>
        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
            if (contextMenu.Items.Count == 0)
            {
                this.InitContextMenu();
            }
            if (permission == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                return;
            }
            contextMenu.Show(pos);
        }
        /// <summary>
        /// The chart row and the bar rows share the object's ID as TAB_INDEX. Commands are handed
        /// to msqlite rather than run here.
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand cmd = new GSQLiteCommand();
            cmd.GCommandText = @"INSERT INTO TB_UNIT_HISTOGRAM(PAGE_ID,X,Y,WIDTH,HEIGHT, TAB_INDEX,subtype,ONE,TWO,THREE,FOUR,FIVE) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex,@subtype,@one,@two,@three,@four,@five);";

            cmd.ParametersAddWithValue("@PAGE_ID", pageid);
            cmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            cmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            cmd.ParametersAddWithValue("@width", (int)Rectangle.Width);
            cmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            cmd.ParametersAddWithValue("@tabindex", ID);
            // Stores the setup in the same "type,max,percent" form the constructor parses, so a
            // saved chart can be rebuilt from it.
            cmd.ParametersAddWithValue("@subtype", this.lst_data[0] + "," + this.lst_data[1] + "," + this.lst_data[2]);
            cmd.ParametersAddWithValue("@one", (int)one);
            cmd.ParametersAddWithValue("@two", (int)two);
            cmd.ParametersAddWithValue("@three", (int)three);
            cmd.ParametersAddWithValue("@four", (int)four);
            cmd.ParametersAddWithValue("@five", (int)five);
            msqlite.InsertIntoSQLiteCmdList(cmd);

            // One row per bar, keyed by its position in list, so bar order is kept. Only the red,
            // green and blue parts of each color are stored.
            for (int i = 0; i < list.Count; i++)
            {
                GSQLiteCommand cmd_pillar = new GSQLiteCommand();

                cmd_pillar.GCommandText = @"INSERT INTO HISTOGARM_PILLAR_INFO(ID, TAB_INDEX, TEXT,SHOW, R, G, B) 
                     VALUES (@id, @tabindex, @text, @show, @r, @g, @b);";

                cmd_pillar.ParametersAddWithValue("@id", i);
                cmd_pillar.ParametersAddWithValue("@tabindex", ID);
                cmd_pillar.ParametersAddWithValue("@text", list[i].text);
                cmd_pillar.ParametersAddWithValue("@show", list[i].isShow.ToString());
                cmd_pillar.ParametersAddWithValue("@r", Convert.ToInt32(list[i].color.R));
                cmd_pillar.ParametersAddWithValue("@g", Convert.ToInt32(list[i].color.G));
                cmd_pillar.ParametersAddWithValue("@b", Convert.ToInt32(list[i].color.B));
                msqlite.InsertIntoSQLiteCmdList(cmd_pillar);
            }
            
        }

        #endregion        
    }
}
