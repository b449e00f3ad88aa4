/*
 * Extends the text item with a mainType that decides what it shows. When mainType is "发言人", every
 * Draw rebuilds text from a static dictionary of speaker timers keyed by microphone id; startTimer
 * and stopTimer fill and empty that dictionary, and all instances share it. When mainType is "简介",
 * a double-click picks a person record and loads its introduction from TB_PERSON_INFO. The public
 * constructor subscribes to the owner's ChangeInfo event, which replaces text whenever the event's
 * infoid matches this object's. The base Draw then measures and renders whatever text holds, and
 * SaveToDataBase writes it together with the type settings.
 */
using Code;
using Code.Sqlite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    internal class DrawTextDynamic : DrawText
    {
        private const string entryText = "DynamicText";
        /// <summary>
        /// Static, so one speaker list feeds every instance. Both timer methods also lock on it so
        /// that their check, remove, stop and add steps run as one unit.
        /// </summary>
        private static readonly ConcurrentDictionary<int, SpeakerStore> micId2TimerMap = new ConcurrentDictionary<int, SpeakerStore>();
        /// <summary>
        /// Compared against ChangeInfo event ids, used as the TB_PERSON_INFO row id on
        /// double-click, and saved into the MICID column.
        /// </summary>
        public int infoid;
        public override string Type
        {
            get { return entryText; }
        }

        /// <summary>
        /// Separate from the base class's private menu; the ContextMenu override and
        /// InitContextMenu in this class use this one.
        /// </summary>
        private ContextMenuStrip contextMenu = new ContextMenuStrip();
        /// <summary>
        /// Draw compares this with "发言人" and OnDoubleClick compares it with "简介"; any other value
        /// leaves text as edited.
        /// </summary>
        public string mainType = "";
        public string subType = "";
        public string showType = "";
        /// <summary>
        /// Saved into the TOTAL_PEOPLE column.
        /// </summary>
        public int totalPeople = 100;
        public string str_name = "";   // 用于岗位类型，写入名称而非简介，简介放置到text中

        /// <summary>
        /// Within this class only Clone calls this constructor, and unlike the public one it does
        /// not subscribe to ChangeInfo.
        /// </summary>
        private DrawTextDynamic()
        {
        }

        /// <summary>
        /// 启用计时器
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isMaster">是否为会议主持人</param>
        public void startTimer(int micId, string name, string sex, bool isMaster)
        {
            lock (micId2TimerMap)
            {
                SpeakerStore store = null;
                // Calling startTimer twice for the same micId stops and drops the first store, so
                // the speaker's timing starts again from a fresh store.
                if (micId2TimerMap.ContainsKey(micId))
                {
                    //计时器已经存在，则先移除再重开（重新计时）
                    micId2TimerMap.TryRemove(micId, out store);
                    store.Stop();
                }
                //创建新计时器
                micId2TimerMap.TryAdd(micId, store = new SpeakerStore(this.ParentControl, micId, name, sex, isMaster));
                store?.Start();
            }
        }


        /// <summary>
        /// 关闭计时器
        /// </summary>
        /// <param name="micId"></param>
        public void stopTimer(int micId)
        {
            lock (micId2TimerMap)
            {
                SpeakerStore store = null;
                // An unknown micId is ignored.
                if (micId2TimerMap.ContainsKey(micId))
                {
                    micId2TimerMap[micId].Stop();
                    micId2TimerMap.TryRemove(micId, out store);    //计时器销毁
                }
            }
        }

        //双击加载提示信息
        public override void OnDoubleClick()
        {
            if (mainType == "简介")
            {
                // SetInfoID works on this object, and the lookup below runs only when it closes
                // with OK.
                SetInfoID setinfoid = new SetInfoID(this);
                setinfoid.ShowDialog();
                if (setinfoid.DialogResult == DialogResult.OK)
                {
                    // This localized placeholder stays in place when no row is found or the
                    // introduction is empty.
                    text = LanguageHelper.get("draw_text_dynamic_introduction");
                    DataTable tdt= ParentControl.Owner.Model_mynode.Sqlite.GetDataTable("select introduction from TB_PERSON_INFO WHERE ID="+infoid.ToString());
                    if (tdt.Rows.Count>0)
                    {
                        if (tdt.Rows[0][0].ToString() != "")
                        {
                            text = tdt.Rows[0][0].ToString();
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="x">坐标</param>
        /// <param name="y"></param>
        /// <param name="textToDraw">字符串</param>
        /// <param name="name">字体名称</param>
        /// <param name="size">大小</param>
        /// <param name="textColor">颜色</param>
        /// <param name="n">字体样式</param>
        /// <param name="isVertical">是否竖版</param>
        /// <param name="drawArea"></param>
        public DrawTextDynamic(int x, int y, string textToDraw, string name, float size, Color textColor, int n, bool isVertical, DrawArea drawArea)
        {
            ParentControl = drawArea;
            Rectangle = new RectangleF(x, y, 1, 1);
            text = textToDraw?.Trim();    // 删除 开头结尾空格
            fonName = name;
            fonSize = size;
            Color = textColor;
            nStyle = n;
            // Requires drawArea with an Owner and model. From this point on, every ChangeInfo
            // raised there reaches m_MyEvent_ChangeInfo.
            ParentControl.Owner.Model_mynode.m_MyEvent.ChangeInfo += new Code.DataInfo.MyEventHandler(m_MyEvent_ChangeInfo);
            this.isVertical = isVertical;
        }

        #region MyEvent
        public void m_MyEvent_ChangeInfo(object send, Code.DataInfo.MyEventArgs e)
        {
            // Events for other ids return before Refresh, so only matching objects repaint. A
            // match with a null str still repaints without changing text.
            if (this.infoid == e.infoid)// 处理接收到的信息显示在控件上
            {
                if (e.str != null)
                {
                    this.text = e.str;
                }
            }
            else
            {
                return;
            }
            this.ParentControl.Refresh();
        }
        #endregion

        /// <summary>
        /// 处理发言人栏显示模式内容
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // In speaker mode text is overwritten on every paint, so manual edits are replaced and
            // the saved CONTEXT holds the list from the last paint.
            if (this.mainType == "发言人")
            {
                string content = "";
                // The order follows the dictionary's enumeration, which ConcurrentDictionary does
                // not guarantee to match insertion order.
                foreach (var item in micId2TimerMap)
                {
                    string name = item.Value.Name;
                    if (!string.IsNullOrEmpty(item.Value.Sex))
                    {
                        // The sex prefix is shown only when the language is fr-FR.
                        if (LanguageHelper.LANG == "fr-FR")
                        {
                            name = item.Value.Sex + " " + item.Value.Name;
                        }
                    }
                    content += " " + name;
                    // The host gets no time. For example, a host "A" and a speaker "B" showing
                    // "00:05" produce " A\r\n B(00:05)\r\n".
                    content += item.Value.IsMaster ? "\r\n" :  //主持人不显示时间
                        "(" + item.Value.ShowDateTime + ")\r\n";
                }
                this.text = "【" + LanguageHelper.get("draw_dynamic_speaker") + "】\r\n" + content;
            }
            // The base Draw trims, measures and resizes Rectangle to fit the rebuilt text.
            base.Draw(g);
        }

        /// <summary>
        /// isVertical, nStyle and showType are copied here, so a clone renders and saves like
        /// the original.
        /// </summary>
        public override DrawObject Clone()
        {
            // Built through the private constructor; the speaker map is static, so it is not part
            // of the copy.
            DrawTextDynamic clone = new DrawTextDynamic();
            clone.Rectangle = this.Rectangle;
            clone.fon = fon;
            clone.fonName = this.fonName;
            clone.Color = this.Color;
            clone.text = text;
            clone.fonSize = fonSize;
            clone.mainType = this.mainType;
            clone.subType = this.subType;
            clone.totalPeople = this.totalPeople;
            clone.infoid = this.infoid;
            clone.isVertical = this.isVertical;
            clone.nStyle = this.nStyle;
            clone.showType = this.showType;
            clone.prejectivepot = prejectivepot;
            FillDrawObjectFields(clone);
            return clone;
        }

        #region PROPERTIES
        public override ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
            set { this.contextMenu = value; }
        }

        #endregion

        #region METHODS
        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            // The first item opens TextDialog and the second opens NewTextDialog, both on this
            // object.
            var menuItem = contextMenu.Items.Add(LanguageHelper.get("draw_text_dynamic_font_digsner"));

            menuItem.Click -= item_Click;
            menuItem.Click += item_Click;

            var menuItemType = contextMenu.Items.Add(LanguageHelper.get("draw_text_dynamic_font_type"));
            menuItemType.Click -= NewitemType_Click;   // 可动态文本，设置类型
            menuItemType.Click += NewitemType_Click;
        }

        public override void RefreshLanguage()
        {
            this.InitContextMenu();
        }

        /// <summary>
        /// 右键菜单打开 设置动态文本类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NewitemType_Click(object sender, EventArgs e)
        {
            // NewTextDialog edits this object directly, and the parent repaints only on OK.
            NewTextDialog ntd = new NewTextDialog(this); //实例化对话框
            if (ntd.ShowDialog() == DialogResult.OK)
            {
                ParentControl.Refresh();
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            TextDialog td = new TextDialog(this); //实例化对话框 动态文本通用属性编辑框
            // SetDynamicUI is called before ShowDialog so the dialog is configured before it
            // appears.
            td.SetDynamicUI();
            if (td.ShowDialog() == DialogResult.OK)
            {
                ParentControl.Refresh();
            }
        }

        private void itemType_Click(object sender, EventArgs e)
        {
            SetDynamicTextDlg dlg = new SetDynamicTextDlg(this);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.mainType = dlg.MainType;
                this.subType = dlg.SubType;
                this.showType = dlg.ShowType;
                this.totalPeople = dlg.TotalPeople;

            }
        }

        /// <summary>
        /// 右键菜单打开 显示设置框
        /// </summary>
        /// <param name="isSignal">是否多选</param>
        /// <param name="permission">权限</param>
        public override void OpenContextMenu(bool isSignal, int permission, Point pos)
        {
            if (contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }
            // Users with the COMMAND_USER_LOGIN permission get no menu, as in the base class.
            if (permission == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                return;
            }

            contextMenu.Show(pos);
        }
        #endregion
        #region DATAINTEFACE
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand sqlitecmd = new GSQLiteCommand();
            // TB_UNIT_DYTEXT repeats the TB_UNIT_TEXT columns and adds MAIN_TYPE, SUB_TYPE,
            // TOTAL_PEOPLE and MICID.
            sqlitecmd.GCommandText = @"INSERT INTO TB_UNIT_DYTEXT(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER,MAIN_TYPE,SUB_TYPE,TOTAL_PEOPLE,MICID) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @context,@fontName, @fontSize, @fontStype, @fontColor,@isver, @mainType, @subType, @people,@micid);";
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
            sqlitecmd.ParametersAddWithValue("@mainType", this.mainType);
            sqlitecmd.ParametersAddWithValue("@subType", this.subType);
            sqlitecmd.ParametersAddWithValue("@people", this.totalPeople);
            // infoid is the value stored in MICID.
            sqlitecmd.ParametersAddWithValue("@micid", this.infoid);
            msqlite.InsertIntoSQLiteCmdList(sqlitecmd);
        }
        #endregion
    }
}
