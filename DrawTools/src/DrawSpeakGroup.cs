/*
 * Draws one speaking group as a canvas object: a coloured rounded header with the group name, then
 * one text row per speaker record in that group. Every Draw rereads
 * Code.Common.GroupDataStructList for the name and colour and Code.Common.SpeakingIDRecordList for
 * the speakers and times. In PROJECT mode a context-menu dialog edits the group ID, font sizes and
 * total-time flag. SaveToDataBase persists the rectangle and those settings to TB_UNIT_SPEAKGROUP,
 * creating that table first when it is missing. MoveHandleTo resizes the box through eight handles
 * with a scaled minimum size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;
using System.Xml.Serialization;
using Code;

namespace DrawTools
{
	class DrawSpeakGroup : DrawRectangleBase
	{
        /// <summary>
        /// Matched against group_id in the group list and GroupID in the speaker records.
        /// </summary>
        private int mGroupID = 0;
        /// <summary>
        /// GS
        /// 记录对应的发言组。
        /// 在绘制时会进行设置。
        /// </summary>
        public int gs_GroupID
        {
            get
            {
                return mGroupID;
            }
            set
            {
                mGroupID = value;
            }
        }

        private int Title_Fontsize=16;				// 标题字体大小
        /// <summary>
        /// A non-positive value falls back to 16; for example, setting 0 stores 16.
        /// </summary>
        public int gs_Title_Fontsize
        {
            get
            {
                return Title_Fontsize;
            }
            set
            {
                if (value > 0)
                {
                    Title_Fontsize = value;
                }else
                {
                    Title_Fontsize = 16;
                }
            }
        }

        private int mDrawAutoFontsize = 13;				// 单元内容字体大小
        /// <summary>
        /// A non-positive value falls back to 13.
        /// </summary>
        public int gs_mDrawAutoFontsize
        {
            get
            {
                return mDrawAutoFontsize;
            }
            set
            {
                if (value > 0)
                {
                    mDrawAutoFontsize = value;
                }
                else
                {
                    mDrawAutoFontsize = 13;
                }
            }
        }

        private int mDisplayTotalDuration = 0;				// 显示总发言时间
        /// <summary>
        /// Draw appends the group's total speaking time to the header only when this equals 1.
        /// </summary>
        public int gs_mDisplayTotalDuration
        {
            get
            {
                return mDisplayTotalDuration;
            }
            set
            {
                mDisplayTotalDuration = value;
            }
        }

		public DrawSpeakGroup()
		{
		}

        /// <summary>
        /// applyListWid is set only while it is still 0, to t_width times ScaleVal, with ScaleVal
        /// cut to an int first. For example, width 200 with ScaleVal 1.5 gives 200. SqlPageid2 of 0
        /// means take the current secondary page ID; any other value is used as given.
        /// </summary>
        public DrawSpeakGroup(int x, int y, DrawArea drawArea, int t_width, int t_height, int SqlPageid2=0)
		{
			ParentControl = drawArea;
            if (applyListWid.Equals(0))
            {
                applyListWid = t_width * (int)ScaleVal;
            }
			Rectangle = new System.Drawing.RectangleF(x, y, t_width, t_height);
            if (SqlPageid2 == 0)
            {
                pageid_2 = Code.Common.GetCuurrentSecondaryLevelID();
            }else
            {
                pageid_2 = SqlPageid2;
            }
		}

        public override void OnDoubleClick()
        {//重写双击事件
        }

		public override void Draw(Graphics g)
		{
            float mulPage = 1f;

            //绘制圆角类型白色框
            Rectangle t_rect1 = new Rectangle((int)Rectangle.X, (int)Rectangle.Y, (int)(Rectangle.Width * mulPage), (int)Rectangle.Height);
            g.FillPath(new SolidBrush(Color.FromArgb(245, 245, 245)), ColorPaint.GetRoundRectangle(t_rect1, 3f * mulPage));

            //静态list更新数据
            string groupName = LanguageSwitching.ObtainTranslation("未设置组");
            // Default header colour (alpha 255, RGB 205,92,92) when no group matches. group_color
            // is read as "a,r,g,b". The loop does not stop at a match, so the last matching group
            // wins. Only the name "未分配" is passed through translation.
            string[] tempColor1 = new string[] { "255", "205", "92", "92" };
            foreach (var item in Code.Common.GroupDataStructList)
            {
                if (mGroupID == item.group_id)//以组的id匹配
                {
                    if (item.group_name == "未分配")
                    {
                        groupName = LanguageSwitching.ObtainTranslation(item.group_name);
                    }
                    else
                    {
                        groupName = item.group_name;
                    }//返回组名字
                    tempColor1 = item.group_color.Split(',');//并且获取颜色
                }
            }

            // 计算发言时间
            // 取SpeakingIDRecordList
            int showGroupTime = 0;
            var flag = false;
            for (int i = 0; i < Code.Common.SpeakingIDRecordList.Count; ++i)
            {
                var item = Code.Common.SpeakingIDRecordList[i];
                if (item.GroupID == mGroupID)
                {
                    showGroupTime = showGroupTime + item.SpeakingTime;
                    if (item.MicIDStatus == 1)
                    {
                        flag = true;
                    }
                }
            }
                if (mDisplayTotalDuration == 1)
                {
                    groupName = groupName + " " + AnalysisTimeInSeconds(showGroupTime);
                    if (flag)
                    {
                        // When some member has status 1, the last three characters (":ss") are
                        // cut; for example, "A 00:05:07" becomes "A 00:05".
                        groupName = groupName.Substring(0, groupName.Length - 3);
                    }
                }
                //绘制组的名字，最上方
                Font mFont1 = new Font("Microsoft Yahei,Arial", Title_Fontsize * ScaleVal, FontStyle.Bold);
                SizeF titleSizeTemp = g.MeasureString(groupName, mFont1);
                // The header band is the measured title height plus 2 pixels, spanning the full
                // width.
                Rectangle t_rect = new Rectangle((int)Rectangle.X, (int)Rectangle.Y, (int)(Rectangle.Width * mulPage), (int)titleSizeTemp.Height + 2);
                int alpha = 255;
                int red = 205;
                int green = 92;
                int blue = 92;
                // The stored colour is used only when it splits into exactly four parts; int.Parse
                // throws if any part is not an integer.
                if (tempColor1.Length == 4)
                {
                    alpha = int.Parse(tempColor1[0]);
                    red = int.Parse(tempColor1[1]);
                    green = int.Parse(tempColor1[2]);
                    blue = int.Parse(tempColor1[3]);
                }
                g.FillPath(new SolidBrush(Color.FromArgb(alpha, red, green, blue)), ColorPaint.GetRoundRectangle(t_rect, 3f * mulPage));//颜色单元格
                // The title is centred horizontally within the box.
                g.DrawString(groupName, mFont1, Brushes.Black, (int)Rectangle.X + ((Rectangle.Width * mulPage - titleSizeTemp.Width) / 2), Rectangle.Y + 2);//写入文字

            //绘制每项,从TOP下面开始绘制一直到bottom
            int statrDrawY = (int)Rectangle.Y + (int)titleSizeTemp.Height + 2;
            Font drawingFont = new Font("Microsoft Yahei,Arial", mDrawAutoFontsize * ScaleVal, FontStyle.Bold);
            // Row height is measured once on a fixed sample string, so every row advances by that
            // height plus 2 pixels.
            SizeF drawSize = g.MeasureString("测量高度", drawingFont);

                for (int i = 0; i < Code.Common.SpeakingIDRecordList.Count; ++i)
                {
                    var item = Code.Common.SpeakingIDRecordList[i];
                    if (item.GroupID == mGroupID)//计算属于此发言组的发言者
                    {
                        showGroupTime = showGroupTime + item.SpeakingTime;
                        // Only records with status 1 or 2 get a row; other records in the group
                        // are skipped.
                        if (item.MicIDStatus == 1 || item.MicIDStatus == 2)//录入发言者
                        {
                            // The row reads "ID<MicID>/ <name> hh:mm:ss", and the name part is
                            // left out when MicName is empty.
                            string info = "ID" + item.MicID.ToString();
                            if (item.MicName != "")
                            {
                                info = info + "/ " + item.MicName;
                            }

                            info = info + " " + AnalysisTimeInSeconds(item.SpeakingTime);

                            g.DrawString(info, drawingFont, Brushes.Black, (int)Rectangle.X, statrDrawY);
                            statrDrawY = statrDrawY + (int)drawSize.Height + 2;
                        }
                    }
                }
        }
        /// <summary>
        /// Splits a count of seconds into hours, minutes and seconds, padding each part to two
        /// digits. For example, 3725 gives "01:02:05". Hours past 99 keep every digit, so 360000
        /// gives "100:00:00".
        /// </summary>
        public string AnalysisTimeInSeconds(int Data)
        {
            string x = (Data / 3600).ToString();
            string y = ((Data / 60) % 60).ToString();
            string z = ((Data) % 60).ToString();
            if (x.Length == 1)
            {
                x = "0" + x;
            }
            if (y.Length == 1)
            {
                y = "0" + y;
            }
            if (z.Length == 1)
            {
                z = "0" + z;
            }
            string str = x + ":" + y + ":" + z;
            return str;
        }
        /// <summary>
        /// Handles run clockwise from top-left: 1 top-left, 2 top, 3 top-right, 4 right, 5
        /// bottom-right, 6 bottom, 7 bottom-left, 8 left. Each axis changes only if the new size
        /// stays at or above 200 by 100 times ScaleVal; otherwise that axis is left as it was. For
        /// example, with ScaleVal 1, X 100 and width 300, dragging handle 8 to x 150 gives width
        /// 250, but dragging it to x 250 changes nothing. Other handle numbers change nothing.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {//缩放
            double t_minwidth = 200f * ScaleVal;
            double t_minheight = 100f * ScaleVal;

            RectangleF rect = this.Rectangle;
            switch (handleNumber)
            {
                case 1:
                    if ((this.Rectangle.Width - (point.X - this.Rectangle.X)) >= t_minwidth)
                    {
                        rect.Width = this.Rectangle.Width - (point.X - this.Rectangle.X);
                        rect.X = point.X;
                    }
                    if ((this.Rectangle.Height - (point.Y - this.Rectangle.Y)) >= t_minheight)
                    {
                        rect.Height = this.Rectangle.Height - (point.Y - this.Rectangle.Y);
                        rect.Y = point.Y;
                    }

                    break;
                case 2:
                    if ((this.Rectangle.Height - (point.Y - this.Rectangle.Y)) >= t_minheight)//判断拉伸后是否小于规定最小值
                    {
                        rect.Height = this.Rectangle.Height - (point.Y - this.Rectangle.Y);
                        rect.Y = point.Y;
                    }
                    break;
                case 3:
                    // This sum reduces to point.X minus Rectangle.X, the same width rule as
                    // handles 4 and 5.
                    if ((this.Rectangle.Width + (point.X - this.Rectangle.X - this.Rectangle.Width)) >= t_minwidth)
                    {
                        rect.Width = this.Rectangle.Width + (point.X - this.Rectangle.X - this.Rectangle.Width);
                    }
                    if ((this.Rectangle.Height - (point.Y - this.Rectangle.Y)) >= t_minheight)
                    {
                        rect.Height = this.Rectangle.Height - (point.Y - this.Rectangle.Y);
                        rect.Y = point.Y;
                    }
                    break;
                case 4:
                    if ((point.X - this.Rectangle.X) >= t_minwidth)
                    {
                        rect.Width = point.X - this.Rectangle.X;
                    }
                    break;
                case 5:
                    if ((point.X - this.Rectangle.X) >= t_minwidth)
                    {
                        rect.Width = point.X - this.Rectangle.X;
                    }
                    if ((point.Y - this.Rectangle.Y) >= t_minheight)
                    {
                        rect.Height = point.Y - this.Rectangle.Y;
                    }
                    break;
                case 6:
                    if ((point.Y - this.Rectangle.Y) >= t_minheight)
                    {
                        rect.Height = point.Y - this.Rectangle.Y;
                    }
                    break;
                case 7:
                    if ((this.Rectangle.Width - (point.X - this.Rectangle.X)) >= t_minwidth)
                    {
                        rect.Width = this.Rectangle.Width - (point.X - this.Rectangle.X);
                        rect.X = point.X;
                    }
                    if ((point.Y - this.Rectangle.Y) >= t_minheight)
                    {
                        rect.Height = point.Y - this.Rectangle.Y;
                    }
                    break;
                case 8:
                    if ((this.Rectangle.Width - (point.X - this.Rectangle.X)) >= t_minwidth)
                    {
                        rect.Width = this.Rectangle.Width - (point.X - this.Rectangle.X);
                        rect.X = point.X;
                    }
                    break;
            }
            this.Rectangle = rect;
        }

        /// <summary>
        /// The rectangle, the base fields, the group ID, font sizes and duration flag are copied
        /// to the clone.
        /// </summary>
        public override DrawObject Clone()
        {//添加鼠标右键画框需要添加
            DrawSpeakGroup clone = new DrawSpeakGroup();
            clone.Rectangle = this.Rectangle;
            clone.mGroupID = this.mGroupID;
            clone.Title_Fontsize = this.Title_Fontsize;
            clone.mDrawAutoFontsize = this.mDrawAutoFontsize;
            clone.mDisplayTotalDuration = this.mDisplayTotalDuration;
            FillDrawObjectFields(clone);
            return clone;
        }

        /// <summary>
        /// 右键快捷菜单
        /// </summary>
        public override void InitContextMenu()
        {
            // The menu is cleared on every call so repeated calls do not stack items. Outside
            // PROJECT mode it stays empty.
            contextMenu.Items.Clear();
            if (Code.Common.CurrentOperationMode == "PROJECT")
            {
                    ToolStripMenuItem itemSet = new ToolStripMenuItem(LanguageSwitching.ObtainTranslation("显示设置"));//发言组
                    contextMenu.Items.Add(itemSet);
	                itemSet.Click -= new EventHandler(itemShowSet_Click);
	                itemSet.Click += new EventHandler(itemShowSet_Click);
            }
        }

        /// <summary>
        /// The dialog's values are applied only when it returns OK. They are written to the fields
        /// directly, so the gs_ setters' fallbacks for non-positive font sizes do not apply here.
        /// </summary>
        private void itemShowSet_Click(object sender, EventArgs e)
        {//显示设置界面
            DrawTools.SpeakGroupSetting setting = new SpeakGroupSetting();
            setting.InitFromData(this.mGroupID, this.mDisplayTotalDuration, this.Title_Fontsize, this.mDrawAutoFontsize);
            if (setting.ShowDialog() == DialogResult.OK)
            {
                this.mGroupID = setting.mGroupID;
                this.mDisplayTotalDuration = setting.mDisplayTotalDuration;
                this.Title_Fontsize = setting.Title_Fontsize;
                this.mDrawAutoFontsize = setting.mDrawAutoFontsize;
            }
        }

        /// <summary>
        /// The table check comes first. Coordinates are truncated to int, and the parameters follow
        /// the column order of the INSERT. The command is handed to msqlite rather than run here.
        /// </summary>
        public override void SaveToDataBase(Code.Sqlite.DigSqlite msqlite)
        {
            CreateDBTable();
            Code.Sqlite.GSQLiteCommand mCommand = new Code.Sqlite.GSQLiteCommand();
            mCommand.GCommandText = "INSERT INTO TB_UNIT_SPEAKGROUP(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,GROUP_ID,SHOW_GROUPTIME,TITLE_FONTSIZE,AUTO_FONTSIZE,PAGEID_2)" +
                 " VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex,@group_id,@show_grouptime,@title_fontsize,@auto_fontsize,@pageid_2);";
            mCommand.ParametersAddWithValue("@PAGE_ID", pageid);
            mCommand.ParametersAddWithValue("@x", (int)Rectangle.X);
            mCommand.ParametersAddWithValue("@y", (int)Rectangle.Y);
            mCommand.ParametersAddWithValue("@width", (int)Rectangle.Width);
            mCommand.ParametersAddWithValue("@height", (int)Rectangle.Height);
            mCommand.ParametersAddWithValue("@tabindex", TabIndex);


            mCommand.ParametersAddWithValue("@group_id", mGroupID);
            mCommand.ParametersAddWithValue("@show_grouptime", mDisplayTotalDuration);
            mCommand.ParametersAddWithValue("@title_fontsize", Title_Fontsize);
            mCommand.ParametersAddWithValue("@auto_fontsize", mDrawAutoFontsize);
            mCommand.ParametersAddWithValue("@pageid_2", pageid_2);
            msqlite.InsertIntoSQLiteCmdList(mCommand);
        }
        public void CreateDBTable()
        {
            var turn = Code.RootNodeSingle.GetInstance();
            // The table is created only when the singleton, its CurMeet and its Sqlite all exist
            // and SchemaExist returns false. If any of them is null, the comparison is null ==
            // false, which is false, so nothing is created.
            if (turn != null && turn.CurMeet?.Sqlite?.SchemaExist("TB_UNIT_SPEAKGROUP") == false)
            {
                var strTableSql = "CREATE TABLE TB_UNIT_SPEAKGROUP ( " +
                    "PAGE_ID INT NOT NULL," +
                    "X INT NOT NULL," +
                    "Y INT NOT NULL," +
                    "WIDTH INT NOT NULL," +
                    "HEIGHT INT NOT NULL, " +
                    "TAB_INDEX CHAR(1) NOT NULL," +
                    "GROUP_ID INT," +				// 对应的组 ID
                    "SHOW_GROUPTIME INT," +			// 是否显示总的发言时间（Group）
                    "TITLE_FONTSIZE INT," +			// 标题字体大小
                    "AUTO_FONTSIZE INT," +			// 单元内容字体大小
                    "PAGEID_2 INT" +                 // 二级页面ID
                    ");";
                Code.RootNodeSingle.GetInstance().CurMeet.Sqlite.CreateSchema(strTableSql);
            }
        }
    }
}
