/*
 * Draws a panel that lists the pending requests held in BackSendInfo's ApplyInfoMap and lets the
 * user accept or refuse each one with a √ or × button. Draw lays the entries out in columns of
 * twenty and stores each entry's button rectangles on its ApplyInfo. OnMouseDown and OnMousUp
 * hit-test against those stored rectangles, so buttons only respond where the last Draw put them.
 * A press switches the button to Click mode, and a release sends a protocol message through the
 * current meeting and switches it to Dis; both calls repaint the parent control. The panel's
 * position and size are queued for saving into TB_UNIT_APPLY, and that table is created on the
 * current meeting's database when it does not exist.
 */
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;


namespace DrawTools
{
    public class DrawApplyList : DrawRectangleBase
    {
        /// <summary>
        /// Counts entries drawn in the current Draw pass and is reset to zero after the loop, so it
        /// never carries into the next pass.
        /// </summary>
        private int mcount;
        /// <summary>
        /// When false, Draw paints only the entry texts and sizes applyListWid to the text alone;
        /// Clone sets it to false.
        /// </summary>
        public bool isShowButton = true;
        public DrawApplyList() { }
        /// <summary>
        /// Starts as a 1x1 rectangle shifted 20 unscaled pixels above the scaled click point, and
        /// Draw grows it afterwards.
        /// </summary>
        public DrawApplyList(int x, int y, DrawArea drawArea)
        {
            ParentControl = drawArea;
            Rectangle = new RectangleF(x * ScaleVal, y * ScaleVal - 20, 1, 1);
            // applyListWid only ever grows in Draw, so it is seeded here only when unset.
            // (int)ScaleVal truncates, so ScaleVal 1.5 gives 200, not 300.
            if (applyListWid.Equals(0))
            {
                applyListWid = 200 * ((int)ScaleVal);
            }
        }

        public override void Draw(Graphics g)
        {
            // addY is the extra downward offset caused by speaking entries. It accumulates over
            // the whole pass, across every column.
            int addY = 0;
            bool isSpeak = false;

            string titleStr = LanguageHelper.get("draw_apply_list_title");
            Font font = new Font("Arial", 12 * ScaleVal, FontStyle.Bold);
            Font yesBtnFor = new Font("Microsoft Yahei,Arial", 10 * ScaleVal, FontStyle.Bold);
            Font fon = new Font("Microsoft Yahei,Arial", 12 * ScaleVal, FontStyle.Bold);
            Pen pens = new Pen(Brushes.Black, 1.5f * ScaleVal);

            SizeF title_size = g.MeasureString(titleStr, fon);
            int height = (int)(title_size.Height);
            int addX = 0;
            // Running maximum entry width over all columns, measured from the panel's left edge to
            // the right edge of the × button.
            int widths = 200 * ((int)ScaleVal);
            int count = 1;
            // Maps a column index to the widest entry recorded for it. Only entries that raise the
            // running maximum are written here.
            Dictionary<int, int> widMap = new Dictionary<int,int>();

            // The values are copied into a new list, so the sort below reorders only this copy,
            // following ApplyInfo's own comparison.
            List<ApplyInfo> apply= BackSendInfo.getInstance().ApplyInfoMap.Values.ToList();
            // The background uses the Rectangle.Height left by the previous Draw, because the
            // height is assigned only after this. On the first pass that height is still 1.
            Rectangle rect = new Rectangle((int)Rectangle.X, (int)Rectangle.Y, (int)(applyListWid * ScaleVal), (int)Rectangle.Height);

            g.FillPath(new SolidBrush(Color.FromArgb(245, 245, 245)), ColorPaint.GetRoundRectangle(rect,3f*ScaleVal));

            if(apply.Count > 0)
            {
                apply.Sort();
                foreach (ApplyInfo app in apply)
                {
                    // Starts a new column at entry 21, 41 and so on. Example: count 21 gives
                    // pageIndex 1 and 21 % 20 == 1, so addX becomes widMap[0] (or widths if column
                    // 0 never passed it) plus 10*ScaleVal. With ScaleVal 1 and no map entry, that
                    // is 200 + 10 = 210.
                    int pageIndex = count / 20;
                    if(pageIndex>0 && (count)%20==1)
                    {
                        addX = 0;
                        int prevWid;
                        addX = (widMap.TryGetValue(pageIndex - 1, out prevWid) ? prevWid : widths) + (int)(10*ScaleVal);
                    }
                    float x = Rectangle.X + (int)(10 * ScaleVal) + addX;
                    
                    string isMicText = $"ID{app.ApplyId}/ {app.ApplyName}";
                    SizeF id_size = g.MeasureString(isMicText, font);

                    // Entries that are speaking set isSpeak but do not advance count or height, so
                    // the entry after each of them moves down one row by addY.
                    if(this.mcount != 0 & isSpeak)
                    {
                        addY += (int)(20 * ScaleVal) + (int)(10 * ScaleVal);
                        isSpeak = false;
                    }
                    int yesX = (int)x;
                    Rectangle yesRect = new Rectangle(yesX, (int)Rectangle.Y + height + addY, (int)(20 * ScaleVal), (int)(20*ScaleVal));
                    int noX = yesX + yesRect.Width + (int)(10 * ScaleVal);
                    Rectangle noRect = new Rectangle(noX, (int)Rectangle.Y + height + addY, (int)(20 * ScaleVal), (int)(20 * ScaleVal));

                    // The text starts 10 unscaled pixels to the right of the × button, and it is
                    // drawn for speaking entries too.
                    g.DrawString(isMicText, font, Brushes.Black, noX+noRect.Width+10, (int)Rectangle.Y + height + addY);

                    this.mcount += 1;
                    
                    SizeF name_size;
                    name_size = new SizeF();
                    name_size.Width = 0;

                    // Speaking entries get empty hit rectangles and leave count and height
                    // unchanged, so they use no row slot of their own.
                    if (app.IsSpeaking)
                    {
                        isSpeak = true;
                        app.YesRect = app.NoRect = new Rectangle();
                    }
                    else
                    {
                        if (isShowButton)
                        {
                            // The width only grows, to fit both buttons, the ID text and a
                            // 40*ScaleVal margin. Example: ScaleVal 1 and text 150 wide gives 20 +
                            // 20 + 150 + 0 + 40 = 230. name_size.Width is always 0 here.
                            applyListWid = applyListWid < yesRect.Width + noRect.Width + id_size.Width + name_size.Width + 40 * ScaleVal ? (int)(yesRect.Width + noRect.Width + id_size.Width + name_size.Width + 40 * ScaleVal) : applyListWid;
                            bool isPaintYes = false;
                            bool isPaintNo = false;
                            string yesText = "√";
                            string noText = "×";

                            Color yesColor = Color.Black;
                            Color noColor = Color.Black;

                            // Inside this non-speaking branch, waiting entries get green buttons
                            // and every other entry gets black ones. Both buttons are painted in
                            // either case.
                            if (app.IsSpeaking && !app.IsWait)
                            {
                                yesColor = Color.Red;
                                noColor = Color.Black;
                                isPaintYes = true;
                                isPaintNo = true;
                            }
                            else if (!app.IsSpeaking && app.IsWait)
                            {
                                yesColor = Color.Green;
                                noColor = Color.Green;
                                isPaintYes = true;
                                isPaintNo = true;
                            }
                            else if(!app.IsSpeaking && !app.IsWait)
                            {
                                yesColor = Color.Black;
                                noColor = Color.Black;
                                isPaintYes = true;
                                isPaintNo = true;
                            }

                            if (isPaintYes)
                            {
                                // The hit rectangle is stored on the ApplyInfo so OnMouseDown and
                                // OnMousUp can hit-test against the last drawn position. Speaking
                                // entries have no buttons, and their rectangles are emptied above.
                                app.YesRect = yesRect;
                                GraphicsPath path = ColorPaint.GetRoundRectangle(yesRect, ScaleVal);
                                RenderButtonExBackground(app.YesButtonMode, g, yesRect, path, yesRect, yesColor);
                                RenderButtonExBorder(g, path, yesColor);
                                RenderButtonExText(app.YesButtonMode, g, yesText, yesBtnFor, yesRect);
                            }

                            if (isPaintNo)
                            {
                                app.NoRect = noRect;
                                GraphicsPath path = ColorPaint.GetRoundRectangle(noRect, ScaleVal);
                                RenderButtonExBackground(app.NoButtonMode, g, noRect, path, noRect, noColor);
                                RenderButtonExBorder(g, path, noColor);
                                RenderButtonExText(app.NoButtonMode, g, noText, yesBtnFor, noRect);
                            }
                        }
                        else
                        {
                            applyListWid = applyListWid < id_size.Width + name_size.Width + 40 * ScaleVal ? (int)( id_size.Width + name_size.Width + 40 * ScaleVal) : applyListWid;
                        }
                        // wid includes addX, because noRect.X is already offset by it, so a
                        // column's recorded width also covers every column to its left.
                        float wid = (noRect.X - Rectangle.X) + noRect.Width;
                        if (wid > widths)
                        {
                            widths = (int)wid;
                            if (widMap.ContainsKey(pageIndex))
                            {
                                if (widths > widMap[pageIndex])
                                {
                                    widMap[pageIndex] = widths;
                                }
                            }
                            else
                            {
                                widMap[pageIndex] = widths;
                            }
                        }
                        // The 20th entry of a column resets height to the title height, and the
                        // next entry, count % 20 == 1, starts the new column at the top.
                        if (count%20 == 0)
                        {
                            height = (int)(title_size.Height);
                        }
                        else
                        {
                            height += (int)(20 * ScaleVal) + (int)(10 * ScaleVal);
                        }
                        count += 1;

                    }
                }
                // Clears the per-pass state so the next Draw starts from the top of the first
                // column.
                this.mcount = 0;
                addY = 0;
                isSpeak = false;
            }

            // The title is centered across the same width as the background, applyListWid *
            // ScaleVal.
            g.DrawString(titleStr, fon, Brushes.Black, Rectangle.X + (applyListWid * ScaleVal - title_size.Width) / 2, Rectangle.Y);

            // The height is fixed at 22 title heights however many entries there are. The cast
            // binds to title_size.Height before the multiply.
            int  heights= 22 * (int)title_size.Height;
            Rectangle.Height = heights;

            // 宽度随画出的背景（applyListWid），列表上的同意/拒绝按钮才点得到
            Rectangle.Width = applyListWid * ScaleVal;
        }

        /// <summary>
        /// Fills the path with a solid tint of the button color, then draws a vertical gradient
        /// over a rounded copy of rect. Click swaps the two gradient factors (0.2 on top, 0.6
        /// below), and Hot raises the top factor to 0.7. Both callers pass the same rectangle as
        /// bounds and rect.
        /// </summary>
        private void RenderButtonExBackground(ApplyButtonMode mode, Graphics g, Rectangle bounds, GraphicsPath path, Rectangle rect, Color color)
        {
            Color c1 = ColorPaint.GetLightColor(color, 0.6f);
            Color c2 = ColorPaint.GetLightColor(color, 0.2f);
            switch (mode)
            {
                case ApplyButtonMode.Hot:
                    c1 = ColorPaint.GetLightColor(color, 0.7f);
                    break;
                case ApplyButtonMode.Click:
                    c1 = ColorPaint.GetLightColor(color, 0.2f);
                    c2 = ColorPaint.GetLightColor(color, 0.6f);
                    break;
            }
            using (Brush brush = new LinearGradientBrush(bounds, c1, c2, LinearGradientMode.Vertical))
            {
                g.FillPath(new SolidBrush(ColorPaint.GetLightColor(color, 0.7f)), path);
                GraphicsPath t = ColorPaint.GetRoundRectangle(System.Drawing.Rectangle.Round(rect), ScaleVal);
                g.FillPath(brush, t);
            }
        }

        private void RenderButtonExBorder(Graphics g, GraphicsPath path, Color color)
        {
            using (Pen p = new Pen(color))
            {
                g.DrawPath(p, path);
            }
        }

        /// <summary>
        /// Centers the text in rect using its measured size. In Click mode it moves one pixel right
        /// and down to give a pressed look.
        /// </summary>
        private void RenderButtonExText(ApplyButtonMode mode, Graphics g, string text, Font fon, Rectangle rect)
        {
            SizeF b = g.MeasureString(text, fon);
            SolidBrush p = new SolidBrush(Color.Black);
            PointF f = new PointF(rect.X + rect.Width / 2 - b.Width / 2, rect.Y + rect.Height / 2 - b.Height / 2);
            if (mode == ApplyButtonMode.Click)
            {
                f = new PointF(f.X + 1, f.Y + 1);
            }
            g.DrawString(text, fon, p, f);
        }

        /// <summary>
        /// Reads the picture column for micId from the owner's SQLite database. A non-empty byte
        /// array is decoded and resized to 80x108 scaled pixels. The resize makes a new bitmap, so
        /// the result stays usable after the decoded one is disposed. Errors are written to the
        /// console, and any other case falls back to the static image at 80x105.
        /// </summary>
        private Image getHeadImage(int micId)
        {
            System.Data.DataTable dt = ParentControl.Owner.Model_mynode.Sqlite.GetDataTable("select picture from TB_PERSON_IMG WHERE ID="+ micId.ToString());
            if(dt.Rows.Count > 0)
            {
                try
                {
                    
                    if(dt.Rows[0][0] is byte[])
                    {
                        byte[] bytes = (byte[])dt.Rows[0][0];
                        if (bytes.Length!=0)
                        {
                            using (Bitmap bitmaps = new Bitmap(new MemoryStream(bytes)))
                            {
                                return new Bitmap(bitmaps, new Size((int)(80 * ScaleVal), (int)(108 * ScaleVal)));
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return new Bitmap(ImagePath.staticImage, new Size((int)(80 * ScaleVal), (int)(105 * ScaleVal)));
        }

        private void getTitle()
        {

        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
        }

        /// <summary>
        /// Finds the first entry whose √ rectangle (checked before its ×) contains the point. √
        /// opens the mic for a waiting entry or turns it on for an idle one. × turns off a speaking
        /// entry or refuses a waiting one. The button is then marked Dis, even when no message was
        /// sent because CurMeet is null.
        /// </summary>
        public void OnMousUp(int x, int y)
        {
            List<ApplyInfo> apply = BackSendInfo.getInstance().ApplyInfoMap.Values.ToList();
            ApplyInfo applySel = null ;
            bool isYes = false;
            if(apply.Count > 0)
            {
                foreach (ApplyInfo app in apply)
                {
                    if (inSlide(x, y, app.YesRect))
                    {
                        applySel = app;
                        isYes = true;
                        break;
                    }else if(this.inSlide(x, y, app.NoRect))
                    {
                        applySel = app;
                        isYes = false;
                        break;
                    }
                }
                if(applySel != null)
                {
                    if (isYes)
                    {
                        if (!applySel.IsSpeaking && applySel.IsWait)
                        {
                            RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.WaitUnitOpenMic(applySel.ApplyId, true));
                        }
                        else if (!applySel.IsSpeaking && !applySel.IsWait)
                        {
                            RootNodeSingle.GetInstance().CurMeet?.SendAll( ProtocolAssembly.TurnID(applySel.ApplyId, true));
                        }
                        applySel.YesButtonMode = ApplyButtonMode.Dis;
                        this.ParentControl.Refresh();
                    }
                    else
                    {
                        if (applySel.IsSpeaking && !applySel.IsWait)
                        {
                            RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.TurnID(applySel.ApplyId, false));
                        }else if(!applySel.IsSpeaking && applySel.IsWait)
                        {
                            RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.WaitUnitOpenMic(applySel.ApplyId, false));
                        }
                        applySel.NoButtonMode = ApplyButtonMode.Dis;
                        this.ParentControl.Refresh();
                    }
                }
            }

        }
        /// <summary>
        /// Uses the same hit-test as OnMousUp, but only marks the hit button as Click and repaints,
        /// so Draw shows it pressed. Nothing is sent until the release.
        /// </summary>
        public void OnMouseDown(int x, int y)
        {
            List<ApplyInfo> apply = BackSendInfo.getInstance().ApplyInfoMap.Values.ToList();
            ApplyInfo applySel = null;
            bool isYes = false;
            if (apply.Count > 0)
            {
                foreach (ApplyInfo app in apply)
                {
                    if (inSlide(x, y, app.YesRect))
                    {
                        applySel = app;
                        isYes = true;
                        break;
                    }
                    else if (this.inSlide(x, y, app.NoRect))
                    {
                        applySel = app;
                        isYes = false;
                        break;
                    }
                }
                if (applySel != null)
                {
                    if (isYes)
                    {
                        applySel.YesButtonMode = ApplyButtonMode.Click;
                        this.ParentControl.Refresh();
                    }
                    else
                    {
                        applySel.NoButtonMode = ApplyButtonMode.Click;
                        this.ParentControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The bounds are inclusive on all four sides, so an empty rectangle at the origin still
        /// matches the point (0, 0).
        /// </summary>
        private bool inSlide(int x, int y, Rectangle rect)
        {
            int aX = rect.X;
            int aY = rect.Y;
            int bX = rect.X + rect.Width;
            int bY = rect.Y + rect.Height;
            return x >= aX && x <= bX && y >= aY && y <= bY;
        }

        public override void OnDoubleClick()
        { }
        /// <summary>
        /// The copy never shows buttons, so it never writes hit rectangles onto the shared
        /// ApplyInfo entries.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawApplyList r = new DrawApplyList();
            r.Rectangle = this.Rectangle;
            this.FillDrawObjectFields(r);
            r.isShowButton = false;
            return r;
        }
        public override void InitContextMenu()
        {

        }

        /// <summary>
        /// The insert is only queued on msqlite's command list, not run here. The width and height
        /// are the values the last Draw left, truncated to int. The table check in CreateDBTable
        /// runs against the current meeting's database, not against msqlite.
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            CreateDBTable();
            GSQLiteCommand gSLCmd2 = new GSQLiteCommand();
            gSLCmd2.GCommandText = @"INSERT INTO TB_UNIT_APPLY(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex);";

            gSLCmd2.ParametersAddWithValue("@PAGE_ID", pageid);
            gSLCmd2.ParametersAddWithValue("@x", (int)Rectangle.X);
            gSLCmd2.ParametersAddWithValue("@y", (int)Rectangle.Y);
            gSLCmd2.ParametersAddWithValue("@width", (int)Rectangle.Width);
            gSLCmd2.ParametersAddWithValue("@height", (int)Rectangle.Height);
            gSLCmd2.ParametersAddWithValue("@tabindex", TabIndex);
            msqlite.InsertIntoSQLiteCmdList(gSLCmd2);
        }

        public void CreateDBTable()
        {
            // The comparison with false means the table is created only when SchemaExist really
            // returns false. If the root node, meeting or database is null, the nullable result is
            // null and nothing is created.
            if (RootNodeSingle.GetInstance()?.CurMeet?.Sqlite?.SchemaExist("TB_UNIT_APPLY") == false)
            {
                string sqlstring = "CREATE TABLE TB_UNIT_APPLY (" +
            "  PAGE_ID INT        NOT NULL," +
            "X         INT NOT NULL," +
            "Y INT        NOT NULL," +
            "WIDTH     INT NOT NULL," +
            "HEIGHT INT        NOT NULL," +
            "TAB_INDEX CHAR(1)  NOT NULL);";

                RootNodeSingle.GetInstance().CurMeet.Sqlite.CreateSchema(sqlstring);
            }
        }
    }
}
