/*
 * Implements a drawable, clickable button on a DrawArea canvas that has two behaviours, chosen by
 * Bdefault and Bdefine. A default button runs a meeting session selected by code1 (voting,
 * election, rating, sign-in or projection). Each click broadcasts protocol commands through the
 * current meeting, raises its vote event and switches the owner's project window, with IsStart,
 * IsEnd and IsQuit tracking the phase. A custom button sends code2 on a repeating timer while it
 * is held down. Draw picks its rendering from the same flags, and SaveToDataBase writes the
 * button's fields as one row of TB_UNIT_BUTTON.
 */
using Code;
using Code.Sqlite;
using NetCommunicate;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DrawTools
{
    using Code.DataInfo;
    using System.Timers;

    /// <summary>
    /// Summary description for DrawButton.
    /// </summary>
    public class DrawButton : DrawRectangleBase
    {
        /// <summary>
        /// Every instance, clones included, is built through this constructor. It therefore
        /// subscribes to the owner node's event and computes the default sign-in count.
        /// </summary>
        public DrawButton(DrawArea control)
        {
            ParentControl = control;
            // Each raised event resets this button to its "start" label and colours. See
            // m_MyEvent_GetEvent.
            ParentControl.Owner.Model_mynode.m_MyEvent.GetEvent += new EventHandler<GEvengArg>(m_MyEvent_GetEvent);//接收站立式成员进入签到窗口委托事件
            initNum();

        }

        private Code.RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
        const String entryUnit = "Button";
        public String TextName = "Button";
        public String startProject = "开始投影";
        public String endProject = "结束投影";
        public bool Bdefault = true;
        public string SignNum = "";
        public int ProjectID = -1;
        public Color PenColor;
        public string code1;
        public string code2;
        public string drawProjectName;
        public bool Bdefine;
        public string ProjectPage;
        public bool IsEnd;
        public bool IsQuit;
        /// <summary>
        /// Only the custom-button mouse handlers change this. It selects the gradient in
        /// RenderButtonExBackground and the 1-pixel text offset in RenderButtonExText.
        /// </summary>
        private ButtonMode mode;
        enum ButtonMode { Normal, Hover, Pressed }
        /// <summary>
        /// Chains to the control constructor, then sets the placement size. For example, with
        /// ScaleVal 1.5 the button is 270 x 60 at (x, y).
        /// </summary>
        public DrawButton(int x, int y, DrawArea control) : this(control)
        {
            showText = showStartText;
            PenColor = Color.FromArgb(214, 7, 28);//边框颜色
            this.Color = Color.FromArgb(50, 51, 45);//填充颜色
            this.Rectangle = new RectangleF(x, y, 180 * ScaleVal, 40 * ScaleVal);
            this.InitContextMenu();
            initNum();
        }
        // 签到初始化人数改为自动检测
        private void initNum()
        {
            // Sums GetUnitTotal over every node of the current meeting. For example, nodes
            // reporting 30 and 45 give SignNum "75".
            int total = 0;
            if (this.m_RootNodeSingle.CurMeet != null)
            {
                foreach (BDigForm var in this.m_RootNodeSingle.CurMeet.ListNodes)
                {
                    total += var.GetUnitTotal();
                }
            }

            // If there is no current meeting, or the total is 0, SignNum falls back to "100".
            if (total == 0)
            {
                SignNum = "100";
            }
            else
            {
                SignNum = total + "";
            }
        }

        /// <summary>
        /// 收到改变投票按钮事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void m_MyEvent_GetEvent(object sender, GEvengArg e)
        {
            //1:投票；选举；评级；投影；签到
            //2:开始；结束；退出
            //开始：绿色#00994f
            //结束：橙色#e97800
            if (code1 == "投票")
            {
                // Only code1 decides the outcome here, not the event data. Each branch restores
                // the "start" label and its own colour pair, and resets the size to 180 x 40 times
                // ScaleVal while keeping X and Y. Any other code1 value leaves the button
                // unchanged.
                showText = "开始投票";
                forceBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
                backBrush = new SolidBrush(Color.FromArgb(0, 153, 79));
                RectangleF rec1 = new RectangleF();
                rec1.X = this.Rectangle.X;
                rec1.Y = this.Rectangle.Y;
                rec1.Width = (float)(180 * ScaleVal);
                rec1.Height = (float)(40 * ScaleVal);
                this.Rectangle = rec1;
                return;
            }
            if (code1 == "选举")
            {
                showText = "开始选举";
                forceBrush = new SolidBrush(forceColor = Color.FromArgb(255, 255, 255));
                backBrush = new SolidBrush(Color = backColor = Color.FromArgb(233, 120, 0));
                RectangleF rec1 = new RectangleF();
                rec1.X = this.Rectangle.X;
                rec1.Y = this.Rectangle.Y;
                rec1.Width = (float)(180 * ScaleVal);
                rec1.Height = (float)(40 * ScaleVal);
                this.Rectangle = rec1;
                return;
            }
            if (code1 == "评级")
            {
                showText = "开始评级";
                forceBrush = new SolidBrush(forceColor = Color.FromArgb(255, 255, 255));
                backBrush = new SolidBrush(Color = backColor = Color.FromArgb(8, 95, 249));
                RectangleF rec1 = new RectangleF();
                rec1.X = this.Rectangle.X;
                rec1.Y = this.Rectangle.Y;
                rec1.Width = (float)(180 * ScaleVal);
                rec1.Height = (float)(40 * ScaleVal);
                this.Rectangle = rec1;
                return;
            }
            if (code1 == "签到")
            {
                showText = "开始签到";
                forceBrush = new SolidBrush(forceColor = Color.FromArgb(255, 255, 255));
                backBrush = new SolidBrush(Color = backColor = Color.FromArgb(23, 64, 137));
                RectangleF rec1 = new RectangleF();
                rec1.X = this.Rectangle.X;
                rec1.Y = this.Rectangle.Y;
                rec1.Width = (float)(180 * ScaleVal);
                rec1.Height = (float)(40 * ScaleVal);
                this.Rectangle = rec1;
                return;
            }
            if (code1 == "投影")
            {
                showText = "开始投影";
                forceBrush = new SolidBrush(forceColor = Color.FromArgb(235, 113, 0));
                backBrush = new SolidBrush(Color = backColor = Color.FromArgb(0, 137, 225));
                RectangleF rec1 = new RectangleF();
                rec1.X = this.Rectangle.X;
                rec1.Y = this.Rectangle.Y;
                rec1.Width = (float)(180 * ScaleVal);
                rec1.Height = (float)(40 * ScaleVal);
                this.Rectangle = rec1;
                return;
            }
        }
        #region move
        /// <summary>
        /// Left empty, so dragging a resize handle does not change this button.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {

        }
        #endregion
        #region Draw 对象绘制
        /// <summary>
        /// Bdefault is checked first, so it wins when both flags are true. When neither flag is
        /// set, nothing is drawn.
        /// </summary>
        public override void Draw(Graphics g)
        {
            if (Bdefault)
            {
                float a = 12;
                // Projection buttons show drawProjectName. Other default buttons show showText.
                // Both go through getShowText for localisation.
                if (this.code1 == "投影")
                    this.CreateButton(g, a, forceBrush, new Pen(Color.Black, (2 * ScaleVal)), backBrush, getShowText(drawProjectName));
                else
                    this.CreateButton(g, a, forceBrush, new Pen(Color.Black, (2 * ScaleVal)), backBrush, getShowText(showText));
            }
            else if (Bdefine)
            {
                float fontSize;
                // TextName length picks the size: up to 6 characters gives 16, 7 to 9 gives 10,
                // and longer gives 8, each multiplied by ScaleVal.
                if (TextName.Length <= 6)
                {
                    fontSize = 16 * ScaleVal;
                }
                else if (TextName.Length <= 9)
                {
                    fontSize = 10 * ScaleVal;
                }
                else
                {
                    fontSize = 8 * ScaleVal;
                }
                Font font = new Font("Arial", fontSize, FontStyle.Regular);
                SolidBrush fontBrush = new SolidBrush(Color.Black);
                SizeF stringSize = new SizeF();
                stringSize = g.MeasureString(TextName, font).ToSize();
                Pen drawPen = new Pen(PenColor, 4 * ScaleVal);
                // The normalized rectangle is rounded to integer pixels, then turned into a
                // rounded path with corner radius 10 times ScaleVal. The background and border
                // share this path.
                Rectangle rectDraw = System.Drawing.Rectangle.Round(DrawRectangleBase.GetNormalizedRectangle(this.Rectangle));
                GraphicsPath path = ColorPaint.GetRoundRectangle(rectDraw, 10 * ScaleVal);
                this.RenderButtonExBackground(g, rectDraw, path);
                this.RenderButtonExBorder(g, path);
                this.RenderButtonExText(g);
            }

        }
        /// <summary>
        /// 自定义内容，该方法只给系统投票使用
        /// </summary>
        public String getShowText(string t)
        {
            // Maps each fixed Chinese label to its LanguageHelper key. Any other text, including
            // null or a user-entered name, is returned unchanged.
            switch (t)
            {
                case "开始投票": return Code.LanguageHelper.get("set_project_window_lv_event_item_start_vote");
                case "结束投票": return Code.LanguageHelper.get("set_project_window_lv_event_item_end_vote");
                case "退出投票": return Code.LanguageHelper.get("set_project_window_lv_event_item_exit_vote");
                case "开始选举": return Code.LanguageHelper.get("set_project_window_lv_event_item_start_xuanju");
                case "结束选举": return Code.LanguageHelper.get("set_project_window_lv_event_item_end_xuanju");
                case "退出选举": return Code.LanguageHelper.get("set_project_window_lv_event_item_exit_xuanju");
                case "开始评级": return Code.LanguageHelper.get("set_project_window_lv_event_item_start_pinji");
                case "结束评级": return Code.LanguageHelper.get("set_project_window_lv_event_item_end_pinji");
                case "退出评级": return Code.LanguageHelper.get("set_project_window_lv_event_item_exit_pinji");
                case "开始签到": return Code.LanguageHelper.get("set_project_window_lv_event_item_start_sign");
                case "结束签到": return Code.LanguageHelper.get("set_project_window_lv_event_item_end_sign");
                case "开始投影": return Code.LanguageHelper.get("draw_button_start_project");
                case "结束投影": return Code.LanguageHelper.get("draw_button_end_project");
                case "自定义控件": return Code.LanguageHelper.get("draw_button_custom");
                default: return t;
            }
        }
        /// <summary>
        /// 画按钮背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="path"></param>
        private void RenderButtonExBackground(Graphics g, Rectangle bounds, GraphicsPath path)
        {
            // Normal mode fades from 60% to 20% lightening of Color. Hover lightens the top to
            // 70%. Pressed reverses the gradient to 20% to 60%, so the button looks pushed in.
            Color start = ColorPaint.GetLightColor(Color, 0.6f);
            Color end = ColorPaint.GetLightColor(Color, 0.2f);
            switch (this.mode)
            {
                case ButtonMode.Hover:
                    start = ColorPaint.GetLightColor(Color, 0.7f);
                    break;
                case ButtonMode.Pressed:
                    start = ColorPaint.GetLightColor(Color, 0.2f);
                    end = ColorPaint.GetLightColor(Color, 0.6f);
                    break;
            }
            // The gradient spans the full bounds vertically. The using block disposes only this
            // gradient brush.
            using (Brush brush = new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical))
            {
                // First fills the path with a flat 70% lightened colour. The gradient is then
                // painted over a path rebuilt from the same rectangle.
                g.FillPath(new SolidBrush(ColorPaint.GetLightColor(Color, 0.7f)), path);
                GraphicsPath path1 = ColorPaint.GetRoundRectangle(System.Drawing.Rectangle.Round(DrawRectangleBase.GetNormalizedRectangle(this.Rectangle)), 10 * ScaleVal);
                g.FillPath(brush, path1);
            }
        }
        /// <summary>
        /// 画按钮边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="path"></param>
        private void RenderButtonExBorder(Graphics g, GraphicsPath path)
        {
            // The outline uses the unlightened fill Color at the default 1-pixel pen width.
            using (Pen borderPen = new Pen(Color))
            {
                g.DrawPath(borderPen, path);
            }
        }
        /// <summary>
        /// 画按钮文字
        /// </summary>
        /// <param name="g"></param>
        private void RenderButtonExText(Graphics g)
        {
            float fontSize = 10 * ScaleVal;
            Font font = new Font("Arial", fontSize, FontStyle.Regular);
            SizeF stringSize = g.MeasureString(TextName, font);
            SolidBrush fontBrush = new SolidBrush(Color.Black);
            // Centers the text by subtracting half the measured size from the rectangle's center.
            // For example, X 100, width 180 and text width 60 give 100 + 90 - 30 = 160.
            PointF textPoint = new PointF(
                    (Rectangle.X + Rectangle.Width / 2) - (stringSize.Width / 2),
                    (Rectangle.Y + Rectangle.Height / 2) - (stringSize.Height / 2));
            if (this.mode == ButtonMode.Pressed)
            {
                // While pressed, the text moves 1 pixel right and down, matching the inverted
                // gradient.
                textPoint = new PointF(textPoint.X + 1, textPoint.Y + 1);
            }
            g.DrawString(TextName, font, fontBrush, textPoint);
        }
        #endregion

        #region OverRide
        /// <summary>
        /// OpenContextMenu relies on the order built in InitContextMenu: index 0 is the set/send
        /// item and index 1 is the colour item.
        /// </summary>
        private ContextMenuStrip contextMenu = new ContextMenuStrip();
        /// <summary>
        /// 初始化右键菜单
        /// </summary>
        public override void InitContextMenu()
        {
            // Clearing first lets RefreshLanguage rebuild the items in the new language without
            // duplicating them.
            contextMenu.Items.Clear();
            ToolStripMenuItem itemnew1 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_button_right_menu_set_send"));
            contextMenu.Items.Add(itemnew1);
            itemnew1.Click -= new EventHandler(itemSet_Click);
            itemnew1.Click += new EventHandler(itemSet_Click);
            ToolStripMenuItem itemnew2 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_button_right_menu_set_color"));
            contextMenu.Items.Add(itemnew2);
            itemnew2.Click -= new EventHandler(ColorSet_Click);
            itemnew2.Click += new EventHandler(ColorSet_Click);
        }
        /// <summary>
        /// 刷新菜单语言
        /// </summary>
        public override void RefreshLanguage()
        {
            // Rebuilds the menu texts and reloads the projection start and end labels from the
            // current language.
            this.InitContextMenu();
            startProject = Code.LanguageHelper.get("draw_button_start_project");
            endProject = Code.LanguageHelper.get("draw_button_end_project");
        }
        /// <summary>
        /// 对drawButton控件的定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemSet_Click(object sender, EventArgs e)
        {
            ButtonSet bts = new ButtonSet(this);
            // The dialog opens at the button's top-left corner, converted to screen coordinates.
            // Without a parent control, the raw canvas coordinates are used.
            Point pos = new Point((int)System.Math.Round(this.X), (int)System.Math.Round(this.Y));
            if (ParentControl != null)
            pos = ParentControl.PointToScreen(pos);
            bts.DesktopLocation = pos;
            bts.StartPosition = FormStartPosition.Manual;
            // Modal, so the canvas waits until the ButtonSet dialog closes.
            bts.ShowDialog();
        }
        /// <summary>
        /// 颜色设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorSet_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            // The dialog starts from backColor. On OK, the chosen colour updates Color, backColor
            // and backBrush together, so both drawing modes pick it up.
            colorDialog.Color = backColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.Color = backColor = colorDialog.Color;
                backBrush = new SolidBrush(backColor);
            }
            // Runs even when the dialog is cancelled.
            ParentControl.Refresh();
        }
        private void itemSetImage_Click(object sender, EventArgs e)
        {
            ButtonImageSetup bts = new ButtonImageSetup(this);
            Point pos = new Point((int)System.Math.Round(this.X), (int)System.Math.Round(this.Y));
            if (ParentControl != null)
                pos = ParentControl.PointToScreen(pos);
            bts.DesktopLocation = pos;
            bts.StartPosition = FormStartPosition.Manual;
            if (bts.ShowDialog() == DialogResult.OK)
            {
                // Applies to every selected DrawButton on the canvas, not only this one.
                for (int i = 0; i < ParentControl.drawAreaDoc.GraphicsList.Count; i++)
                {
                    if (ParentControl.drawAreaDoc.GraphicsList[i].Selected && ParentControl.drawAreaDoc.GraphicsList[i] is DrawButton)
                    {
                        DrawButton rec = (DrawButton)ParentControl.drawAreaDoc.GraphicsList[i];
                        _ = bts.PushImage;
                        _ = bts.ReleaseImage;
                        // Resets the stored size to 180 x 40, then scales Width and Height by
                        // ScaleVal.
                        rec.GetSize = new SizeF(180, 40);
                        rec.Width = rec.Width * ScaleVal;
                        rec.Height = rec.Height * ScaleVal;
                        ParentControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 打开右键菜单
        /// </summary>
        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
            // Builds the menu on demand if it has no items.
            if (contextMenu.Items.Count == 0)
            {
                this.InitContextMenu();
            }
            // During an active session (end or quit phase), both items are disabled and the menu
            // is not shown at all.
            if (IsEnd || IsQuit)
            {
                this.ContextMenu.Items[1].Enabled = false;
                this.ContextMenu.Items[0].Enabled = false;
                return;
            }
            if (IsStart)
            {
                this.ContextMenu.Items[1].Enabled = true;
                this.ContextMenu.Items[0].Enabled = true;
            }
            // A login of type COMMAND_USER_LOGIN gets no menu. Instead, the whole canvas selection
            // is cleared.
            if (permission == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                this.ParentControl.drawAreaDoc.GraphicsList.UnselectAll();
                return;
            }
            if (Bdefault && code1 == "投影")
            {
                this.ContextMenu.Items[1].Enabled = true;
            }
            else if (Bdefault)
            {
                this.ContextMenu.Items[1].Enabled = true;
            }
            else if (Bdefine)
            {
                this.ContextMenu.Items[1].Enabled = true;
            }
            // The menu is shown at pos. It is reached only when the session is idle and the
            // permission is not COMMAND_USER_LOGIN.
            contextMenu.Show(pos);

        }
        //复制克隆一个新对象
        public override DrawObject Clone()
        {
            // The clone comes from the control constructor, so it subscribes to the event and
            // computes SignNum itself. The fields below then overwrite its state.
            DrawButton newDrawButton = new DrawButton(ParentControl);
            newDrawButton.showText = showText;
            newDrawButton.Rectangle = Rectangle;
            newDrawButton.code1 = code1;
            newDrawButton.code2 = code2;
            newDrawButton.Bdefault = Bdefault;
            newDrawButton.Bdefine = Bdefine;
            newDrawButton.Color = Color;
            newDrawButton.PenColor = PenColor;
            newDrawButton.ProjectPage = ProjectPage;
            newDrawButton.TextName = TextName;
            newDrawButton.prejectivepot = prejectivepot;
            newDrawButton.drawProjectName = drawProjectName;
            newDrawButton.startProject = startProject;
            newDrawButton.endProject = endProject;
            newDrawButton.ProjectID = ProjectID;
            newDrawButton.interval = interval;
            newDrawButton.countdownTS = countdownTS;
            newDrawButton.discussionName = discussionName;
            // The Brush references are assigned rather than recreated, so the clone and the source
            // share the same brush objects until one of them assigns a new brush.
            newDrawButton.forceBrush = forceBrush;
            newDrawButton.backBrush = backBrush;
            FillDrawObjectFields(newDrawButton);
            return newDrawButton;
        }
        #endregion
        #region get set
        public override ContextMenuStrip ContextMenu { get => contextMenu; set => contextMenu = value; }
        //类型
        public override string Type
        {
            // Returns the constant "Button", which identifies this object type.
            get { return entryUnit;}
        }
        //是否开始投票
        public bool IsStart = true;
        //双击事件出发方法
        public override void OnDoubleClick()
        {

        }
        public string showText = "";
        public string discussionName = "";
        public string showStartText = "自定义控件";
        public Color forceColor = Color.FromArgb(236, 118, 0);
        public Color backColor = Color.FromArgb(131, 191, 62);
        public Brush forceBrush = new SolidBrush(Color.FromArgb(236, 118, 0));
        public Brush backBrush = new SolidBrush(Color.FromArgb(131, 191, 62));
        Timer time;
        LinearGradientBrush _Linebrush;

        /// <summary>
        /// For vote, election and rating, successive clicks cycle through start, end and quit, then
        /// back to start. Sign-in has only start and end. Projection raises an event and leaves the
        /// flags unchanged. A custom button enters the pressed mode and starts sending code2.
        /// </summary>
        public void OnMouseDown()
        {
            if (Bdefault)
            {
                switch (code1)
                {
                    case "投票":
                        {
                            // Without a connection, the click is rejected with a message and no
                            // flags change.
                            if (!m_RootNodeSingle.CurMeet.ExistConnecton())
                            {
                                MessageBox.Show(Code.LanguageHelper.get("draw_button_disconnect"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (IsStart)
                            {
                                // A start is refused while another button session or a host vote
                                // is active, so only one session runs at a time.
                                if (m_RootNodeSingle.CurMeet.CurMeetButtonState()|| m_RootNodeSingle.CurMeet.CurMeetHostState("投票"))
                                {
                                    MessageBox.Show(Code.LanguageHelper.get("draw_button_vote_or_sign_ing"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                else
                                {
                                    // Before starting, every connected client has CurrentMode set
                                    // to false.
                                    foreach (MyNetClient con in m_RootNodeSingle.CurMeet.ClientList)
                                    {
                                        con.CurrentMode = false;
                                    }

                                    // The mode command and EnterVoting are concatenated into a
                                    // single broadcast message.
                                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.VoteMode + ProtocolAssembly.EnterVoting);
                                    BackSendInfo.getInstance().LastDiscussionName = discussionName;
                                    EnabledCountdown(true);

                                    // The event and the window switch run after the broadcast and
                                    // the countdown start. The phase then moves to IsEnd, so the
                                    // next click ends the vote.
                                    m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("开始投票");
                                    ParentControl.Owner.m_MyEvent_switchProjectWindow("StartVotePage");//给ButtonVote传值显示界面

                                    IsStart = false;
                                    IsEnd = true;
                                }
                            }
                            else if (IsEnd)
                            {
                                // The end phase broadcasts CheckVoting, stops the countdown and
                                // moves to IsQuit.
                                IsEnd = false;
                                IsQuit = true;
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.CheckVoting);
                                EnabledCountdown(false);
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("结束投票");
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("EndVotePage");//给ButtonVote传值显示界面
                            }
                            else if (IsQuit)
                            {
                                // Quitting returns to IsStart and records "投票" as the last vote
                                // mode. The countdown is then stopped again.
                                IsQuit = false;
                                IsStart = true;
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.QuitVoting);
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("退出投票");
                                BackSendInfo.getInstance().LastVoteMode = "投票";
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("QuitVotePage");//给ButtonVote传值显示界面
                                EnabledCountdown(false);

                            }
                            break;
                        }
                    case "选举":
                        {
                            if (!m_RootNodeSingle.CurMeet.ExistConnecton())
                            {
                                MessageBox.Show(Code.LanguageHelper.get("draw_button_disconnect"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (IsStart)
                            {
                                if (m_RootNodeSingle.CurMeet.CurMeetButtonState() || m_RootNodeSingle.CurMeet.CurMeetHostState("投票"))
                                {
                                    MessageBox.Show(Code.LanguageHelper.get("draw_button_vote_or_sign_ing"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                else
                                {
                                    foreach (MyNetClient con in m_RootNodeSingle.CurMeet.ClientList)
                                    {
                                        con.CurrentMode = false;
                                    }
                                    // Follows the same start sequence as voting, but sends
                                    // ElectionMode ahead of EnterVoting.
                                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ElectionMode + ProtocolAssembly.EnterVoting);
                                    BackSendInfo.getInstance().LastDiscussionName = discussionName;
                                    EnabledCountdown(true);

                                    m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("开始选举");
                                    ParentControl.Owner.m_MyEvent_switchProjectWindow("StartElectionPage");//给ButtonVote传值显示界面
                                    IsStart = false;
                                    IsEnd = true;
                                }
                            }
                            else if (IsEnd)
                            {
                                IsEnd = false;
                                IsQuit = true;
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("结束选举");
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("EndElectionPage");//给ButtonVote传值显示界面
                                EnabledCountdown(false);
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.CheckVoting);
                            }
                            else if (IsQuit)
                            {
                                IsQuit = false;
                                IsStart = true;
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("退出选举");
                                BackSendInfo.getInstance().LastVoteMode = "选举";
                                EnabledCountdown(false);
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("QuitElectionPage");//给ButtonVote传值显示界面
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.QuitVoting);
                            }
                            break;
                        }
                    case "签到":
                        {
                            if (!m_RootNodeSingle.CurMeet.ExistConnecton())
                            {
                                MessageBox.Show(Code.LanguageHelper.get("draw_button_disconnect"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (IsStart)
                            {
                                if (m_RootNodeSingle.CurMeet.CurMeetButtonState()|| m_RootNodeSingle.CurMeet.CurMeetHostState("投票"))
                                {
                                    MessageBox.Show(Code.LanguageHelper.get("draw_button_vote_or_sign_ing"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                else
                                {
                                    foreach (MyNetClient con in m_RootNodeSingle.CurMeet.ClientList)
                                    {
                                        con.CurrentMode = false;
                                    }
                                    if (BackSendInfo.getInstance().IsNeedICSign)
                                    {
                                        // SignNum must hold a decimal integer, otherwise int.Parse
                                        // throws a FormatException. For example, "75" becomes 75,
                                        // which is passed with 3 to ConverToHex to build the
                                        // EnterSign argument.
                                        int signNum = int.Parse(SignNum);
                                        string strn = ConverHex.ConverToHex(3, signNum);
                                        m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.EnterSign(strn));
                                    }
                                    else
                                    {
                                        int signNum = int.Parse(SignNum);
                                        string strn = ConverHex.ConverToHex(3, signNum);
                                        m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.EnterSign(strn));
                                    }
                                    m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("开始签到");
                                    ParentControl.Owner.m_MyEvent_switchProjectWindow("StartSignPage");//给ButtonVote传值显示界面
                                    IsStart = false;
                                    IsEnd = true;
                                }
                            }
                            else if (IsEnd)
                            {
                                if (BackSendInfo.getInstance().IsNeedICSign)
                                {
                                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.EndSign);
                                }
                                else
                                {
                                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.EndSign);
                                }
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("结束签到");
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("EndSignPage");//给ButtonVote传值显示界面
                                // Sign-in has no quit phase. Ending it returns straight to
                                // IsStart, and MainFrm's exiticsign is then called if MainFrm is
                                // set.
                                IsStart = true;
                                IsEnd = false;

                                if (m_RootNodeSingle.MainFrm != null)
                                {
                                    m_RootNodeSingle.MainFrm?.exiticsign();
                                }
                            }
                            break;
                        }
                    case "评级":
                        {
                            if (!m_RootNodeSingle.CurMeet.ExistConnecton())
                            {
                                MessageBox.Show(Code.LanguageHelper.get("draw_button_disconnect"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (IsStart)
                            {
                                if (m_RootNodeSingle.CurMeet.CurMeetButtonState()|| m_RootNodeSingle.CurMeet.CurMeetHostState("投票"))
                                {
                                    MessageBox.Show(Code.LanguageHelper.get("draw_button_vote_or_sign_ing"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                else
                                {
                                    foreach (MyNetClient con in m_RootNodeSingle.CurMeet.ClientList)
                                    {
                                        con.CurrentMode = false;
                                    }
                                    // Rating uses RatingMode ahead of EnterVoting. Otherwise it
                                    // follows the same three-phase cycle as voting.
                                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.RatingMode + ProtocolAssembly.EnterVoting);
                                    BackSendInfo.getInstance().LastDiscussionName = discussionName;
                                    EnabledCountdown(true);

                                    m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("开始评级");
                                    ParentControl.Owner.m_MyEvent_switchProjectWindow("StartRatingPage");//给ButtonVote传值显示界面
                                    IsStart = false;
                                    IsEnd = true;
                                }
                            }
                            else if (IsEnd)
                            {
                                IsEnd = false;
                                IsQuit = true;
                                EnabledCountdown(false);
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("结束评级");
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("EndRatingPage");//给ButtonVote传值显示界面
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.CheckVoting);
                            }
                            else if (IsQuit)
                            {
                                IsQuit = false;
                                IsStart = true;
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("退出评级");
                                BackSendInfo.getInstance().LastVoteMode = "评级";
                                EnabledCountdown(false);
                                ParentControl.Owner.m_MyEvent_switchProjectWindow("QuitRatingPage");//给ButtonVote传值显示界面
                                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.QuitVoting);
                            }
                            break;
                        }
                    case "投影":
                        {
                            if (IsStart)
                            {
                                // Projection needs more than one screen. With a single screen, a
                                // message is shown and nothing is raised.
                                if (System.Windows.Forms.Screen.AllScreens.Length <= 1)
                                {
                                    MessageBox.Show(Code.LanguageHelper.get("draw_button_check_only_one_screen"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                }
                                // The project ID is appended to the event text. For example,
                                // ProjectID 3 gives "开始投影:3".
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("开始投影:" + ProjectID);
                                break;
                            }
                            else if (IsEnd)
                            {
                                m_RootNodeSingle.CurMeet.m_MyEvent_GetVoteEvent("结束投影:" + ProjectID);
                            }

                            break;
                        }
                }
            }
            else if (Bdefine)
            {
                // The redraw shows the pressed gradient. Sending then repeats until OnMousUp
                // disables the timer.
                mode = ButtonMode.Pressed;
                TimeInterval();
                ParentControl.Refresh();
            }
        }
        /// <summary>
        /// OnMouseDown must have run first on a custom button, because that is where the timer is
        /// created.
        /// </summary>
        public void OnMousUp()
        {
            if (Bdefine)
            {
                mode = ButtonMode.Hover;
                ParentControl.Refresh();
                // Stops the repeats, but the Timer object remains until the next press replaces
                // it.
                time.Enabled = false;
            }
        }
        private void TimeInterval()
        {
            // Each press creates a new System.Timers.Timer. Its constructor throws an
            // ArgumentException when interval is 0 or negative, so a custom button needs a
            // positive interval.
            time = new Timer(interval);
            time.Elapsed += SendData;
            // With AutoReset set, Elapsed repeats every interval milliseconds on a thread-pool
            // thread. For example, 200 gives five sends per second while the button is held.
            time.AutoReset = true;
            time.Enabled = true;
        }
        public int interval;
        private void SendData(Object send, ElapsedEventArgs e)
        {
            // Broadcasts code2 unchanged. If there is no current meeting, nothing is sent.
            m_RootNodeSingle.CurMeet?.SendAll(code2);
        }
        #endregion
        /// <summary>
        /// Queues one insert command on msqlite instead of running it here. Position and size are
        /// cast to int, so 10.7 is stored as 10.
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand c = new GSQLiteCommand { GCommandText = @"INSERT INTO TB_UNIT_BUTTON(PAGE_ID,X,Y,WIDTH,HEIGHT, TAB_INDEX, PUSH_CODE, RELEASE_CODE,B_DEFAULT,B_DEFINE,SIGN_NUM,PicPath,INTERVAL,BUTTON_NAME,PROJECT_TITLE,PROJECT_PAGEID,START_PROJECT_NAME,END_PROJECT_NAME,COLOR_R,COLOR_G,COLOR_B) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @code1, @code2,@default,@bdefine,@signum,@PicPath,@interval,@btnname,@protitle,@projectid,@startproject,@endproject,@R,@G,@B);" };
            c.ParametersAddWithValue("@PAGE_ID", pageid);
            c.ParametersAddWithValue("@x", (int)this.Rectangle.X);
            c.ParametersAddWithValue("@y", (int)this.Rectangle.Y);
            c.ParametersAddWithValue("@width", (int)this.Rectangle.Width);
            c.ParametersAddWithValue("@height", (int)this.Rectangle.Height);
            c.ParametersAddWithValue("@tabindex", ID);
            c.ParametersAddWithValue("@code1", code1);
            c.ParametersAddWithValue("@code2", code2);
            // PicPath packs three values into one comma-separated string: showText, discussionName
            // and the countdown. For example, this gives "开始投票,Topic,00:05:00". The hh format
            // holds only the hours part, so 25 hours is stored as 01:00:00.
            c.ParametersAddWithValue("@PicPath", showText + "," + discussionName + "," + countdownTS.ToString(@"hh\:mm\:ss"));
            c.ParametersAddWithValue("@default", Bdefault);
            c.ParametersAddWithValue("@bdefine", Bdefine);
            c.ParametersAddWithValue("@signum", SignNum);
            c.ParametersAddWithValue("@interval", interval);
            c.ParametersAddWithValue("@btnname", TextName);
            c.ParametersAddWithValue("@protitle", ProjectPage);
            c.ParametersAddWithValue("@projectid", ProjectID);
            c.ParametersAddWithValue("@startproject", startProject);
            c.ParametersAddWithValue("@endproject", endProject);
            // Only the RGB parts of Color are stored. Alpha is not saved.
            c.ParametersAddWithValue("@R", Convert.ToInt32(Color.R));
            c.ParametersAddWithValue("@G", Convert.ToInt32(Color.G));
            c.ParametersAddWithValue("@B", Convert.ToInt32(Color.B));
            msqlite.InsertIntoSQLiteCmdList(c);
        }

        /// <summary>
        /// A zero duration means no countdown is started.
        /// </summary>
        public TimeSpan countdownTS = TimeSpan.Zero;
        public Code.DataInfo.VoteCountdown voteCountdown;

        /// <summary>
        /// Always disposes any running countdown first, so repeated starts or stops never leave two
        /// countdowns running.
        /// </summary>
        private void EnabledCountdown(bool enabled)
        {
            voteCountdown?.Dispose();
            voteCountdown = null;

            // A countdown is created only when starting with a positive duration. For example,
            // 00:01:30 gives 90000 ms, so it starts.
            if (enabled && countdownTS.TotalMilliseconds > 0)
            {
                voteCountdown = new Code.DataInfo.VoteCountdown(discussionName, countdownTS);
                voteCountdown.EndVoteEvent += (sender, e) => {
                    // The end event is marshalled to MainFrm's UI thread with Invoke, so that the
                    // button state and the redraw change on that thread.
                    RootNodeSingle.GetInstance().MainFrm.Invoke(new Action(() => {
                        if (IsEnd)
                        {
                            // If the session is still in its end phase when time runs out, this
                            // simulates the end click. That broadcasts the end command and moves
                            // the session to quit.
                            OnMouseDown();
                        }
                        ParentControl.Refresh();
                    }));
                };
                voteCountdown.Start();
            }
        }
    }
}
