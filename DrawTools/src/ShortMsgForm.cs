/*
 * Shows pending tea requests from meeting clients in a list box and lets the operator acknowledge
 * or cancel them over the network. The request strings live in each MyNetClient's WaterMsgLisg on
 * the shared RootNodeSingle meeting. The form rebuilds its rows from those lists on load, when a
 * client cancels, and when the meeting's getSelectID event reports handled IDs. Each row comes
 * from a localized template, with seat and name looked up through the first meeting node. Rows are
 * added through ShowText, which marshals to the UI thread, and a trailing "√" marks a row as
 * handled so that the clear button can remove it and send a cancel.
 */
using Code;
using Code.DataInfo;
using Excel.EventClass;
using NetCommunicate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
    public class ShortMsgForm : Form
    {
        private GraphicsList graphicsList;
        /// <summary>
        /// Delegate to AddInfo, assigned in the constructor; ShowText invokes it on the list box's
        /// thread, so it must be set before any message arrives.
        /// </summary>
        private SetTextCallBack textcall = null;
        private SetTextCallBack textcallback = null;
        private List<GraphicsList> GList;
        private IContainer components;
        private GroupBox groupBox1;
        private Button button1;
        private ListBox MS_listBox;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 处理ToolStripMenuItem;
        private Button btn_dealwith;
        private Button button2;
        /// <summary>
        /// Shared meeting state: the client list, the nodes and the meeting events all come from
        /// CurMeet on this singleton.
        /// </summary>
        private RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
        /// <summary>
        /// Signature used to re-invoke dealWithWaterApplyEvent on the UI thread through
        /// Control.Invoke.
        /// </summary>
        public delegate void MyEventDelegate(object sender, MyEventArgs e);

        public ShortMsgForm(List<GraphicsList> listG)
        {
            InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, GetType(), false);
            textcall = AddInfo;
            // From here on, the meeting's getSelectID event drives DealWithWaterApply with a
            // ';'-separated list of handled IDs.
            this.m_RootNodeSingle.CurMeet.m_MyEvent.getSelectID += new MyEventHandler(dealWithWaterApplyEvent);
            GList = listG;
            // Only clients already in ClientList at construction are subscribed; their handlers
            // change the list box only through ShowText or Invoke.
            foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
            {
                n_Client.MessageEvent += new EventHandler<TEventArgs>(NetClient_MessageEvent);
                n_Client.CancelWaterEvent += new EventHandler<EventArgs>(N_Client_CancelWaterEvent);
            }
        }
        /// <summary>
        /// 接受消息
        /// </summary>
        /// <param name="sen"></param>
        /// <param name="e"></param>
        private void NetClient_MessageEvent(object sen, TEventArgs e)
        {
            // e.EventInfo is the raw request string; it fills the template's first slot, with seat
            // and name after it.
            string id = MatchSeat(e.EventInfo);
            string name = MatchName(e.EventInfo);
            string msg = string.Format(LanguageHelper.get("short_msg_form"), e.EventInfo, id, name);
            ShowText(msg);
        }
        /// <summary>
        /// 客户端取消茶水申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void N_Client_CancelWaterEvent(object sender, EventArgs e)
        {
            MyNetClient n_Client = sender as MyNetClient;
            try
            {
                //重新显示当前R中申请茶水信息
                this.Invoke(new EventHandler(delegate
                {
                    // Invoke waits until the clear has run, so the rows added below go into an
                    // empty list.
                    MS_listBox.Items.Clear();
                }));
                // The clear above is marshalled to the UI thread, but these lists are read on the
                // raising thread, so they must not change while they are enumerated.
                foreach (string item in m_RootNodeSingle.CurMeet.ClientList.Where(c => c.Client != null).SelectMany(c => c.WaterMsgLisg))
                {
                    string id = MatchSeat(item);
                    string name = MatchName(item);
                    string msg = string.Format(LanguageHelper.get("short_msg_form"), item, id, name);
                    ShowText(msg);
                    // The list box is refreshed after each row; any exception during the rebuild
                    // is swallowed, which can leave the list only partly filled.
                    this.Invoke(new EventHandler(delegate
                    {
                        MS_listBox.Refresh();
                    }));
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns whatever the first node in ListNodes gives for MatchUnit(true, id); the loop
        /// returns on its first pass, so later nodes are never asked, and with no nodes the result
        /// is null. Each node must be a BDigForm or the cast throws.
        /// </summary>
        private string MatchSeat(string id)
        {
            string seatName = null;
            foreach (IBaseNode _node in m_RootNodeSingle.CurMeet.ListNodes)
            {
                seatName = ((BDigForm)_node).MatchUnit(true, id);
                return seatName;
            }
            return null;
        }
        /// <summary>
        /// Same lookup as MatchSeat but with MatchUnit(false, id), whose result is shown as the
        /// name.
        /// </summary>
        private string MatchName(string id)
        {
            string name = null;
            foreach (IBaseNode _node in m_RootNodeSingle.CurMeet.ListNodes)
            {
                name = ((BDigForm)_node).MatchUnit(false, id);
                return name;
            }
            return null;
        }
        /// <summary>
        /// 关闭form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShortMsgForm_FormClosed(object sender, EventArgs e)
        {
            m_RootNodeSingle.CurMeet.m_MyEvent.OnWaterCloseEvent();
        }
        private void ShortMsgForm_Load(object sender, EventArgs e)
        {
            // Initial fill: only clients whose Client is non-null contribute, one row per stored
            // request, in list order.
            foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
            {
                if (n_Client.Client != null)
                {
                    foreach (string item in n_Client.WaterMsgLisg)
                    {
                        string id = MatchSeat(item);
                        string name = MatchName(item);
                        string msg = string.Format(LanguageHelper.get("short_msg_form"), item, id, name);
                        ShowText(msg);
                    }
                }
            }
        }
        /// <summary>
        /// 申请茶水
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dealWithWaterApplyEvent(object sender, MyEventArgs e)
        {
            // When called off the UI thread, Invoke re-enters this same method on the form's
            // thread with the same arguments, and the else branch then runs there.
            if (this.InvokeRequired)
            {
                MyEventDelegate myEventDelegate = dealWithWaterApplyEvent;
                this.Invoke(myEventDelegate, new object[] { sender, e });
            }
            else
            {
                DealWithWaterApply(e.str);
            }
        }
        /// <summary>
        /// Removes each ID in str from every connected client's stored requests, then relists what
        /// remains. Example: "3;7" gives ["3","7"]; the first entry equal to "3" and then the first
        /// equal to "7" are removed, and on the last id (i == 1) each client's remaining entries
        /// are shown. An empty str splits to [""], so the last-id pass still runs and the list is
        /// rebuilt without removals.
        /// </summary>
        public void DealWithWaterApply(string str)
        {
            try
            {
                //重新显示当前R中申请茶水信息
                this.Invoke(new EventHandler(delegate
                {
                    MS_listBox.Items.Clear();
                }));
                string[] id = str.Split(new char[] { ';' });
                // The query counts the same elements as id.Length.
                for (int i = 0; i < (from s in id
                                    select s).Count(); i++)
                {
                    foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
                    {
                        if (n_Client.Client != null && n_Client.WaterMsgLisg.Contains(id[i]))
                        {
                            foreach (string msg in n_Client.WaterMsgLisg)
                            {
                                if (msg == id[i])
                                {
                                    // Breaking right after Remove stops the foreach from
                                    // continuing over a list that just changed, which would throw,
                                    // and removes only the first equal entry.
                                    n_Client.WaterMsgLisg.Remove(msg);
                                    break;
                                }
                            }
                        }
                        if (n_Client.Client != null && i == id.Length - 1)
                        {
                            foreach (string item in n_Client.WaterMsgLisg)
                            {
                                string seat = MatchSeat(item);
                                string userName = MatchName(item);
                                // The template gets only the text before the first ':' of the
                                // entry, while the seat and name lookups still use the whole
                                // entry.
                                string message = string.Format(LanguageHelper.get("short_msg_form_apply_for_tea"), item.Split(new char[] { ':' })[0], seat, userName);
                                ShowText(message);
                                MS_listBox.Refresh();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the removal or the rebuild is shown in a message box instead of
                // being propagated.
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowText(string msg)
        {
            // Control.Invoke runs AddInfo on the list box's thread and waits for it, so the row
            // exists when this returns; the list box handle must already be created.
            this.MS_listBox.Invoke(textcall, new object[] { msg });
        }
        private delegate void SetTextCallBack(string msg);
        private void AddInfo(string msg)
        {
            // Caps the list: once it holds 1001 rows, the next add clears it first, so the box
            // never holds more than 1001 rows.
            if (this.MS_listBox.Items.Count > 1000)
            {
                this.MS_listBox.Items.Clear();
            }
            this.MS_listBox.Items.Add(msg);
            // Selecting the last row scrolls it into view, keeping the newest message visible.
            this.MS_listBox.SelectedIndex = this.MS_listBox.Items.Count - 1;
            this.MS_listBox.Focus();
        }
        /// <summary>
        /// 全部处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Handles every stored request of every client, whether or not its Client is set,
            // without removing anything from WaterMsgLisg.
            foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
            {
                foreach (string item in n_Client.WaterMsgLisg)
                {
                    // Every node updates its image for this request before the packet is sent.
                    foreach (IBaseNode node in m_RootNodeSingle.CurMeet.ListNodes)
                    {
                        ((BDigForm)node).ChangeWaterImage(item);
                    }
                    // One packet is sent per stored request; int.Parse throws if the stored request
                    // is not a plain integer.
                    n_Client.SendData(ProtocolAssembly.ApplyWaterDealWith(int.Parse(item)));
                }
            }
            // Appends "-√" to each row that lacks it; the check stops rows from being marked
            // twice, and button2 later removes exactly the marked rows.
            for (int i = 0; i < MS_listBox.Items.Count; i++)
            {
                string str = MS_listBox.Items[i].ToString();
                if (str.LastIndexOf("√") < 0)
                {
                    MS_listBox.Items[i] = str + "-√";
                }
            }
        }
        private void MS_listBox_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is read without a selection check; any exception is reported in the
                // catch below.
                string str = MS_listBox.SelectedItem.ToString();
                // A row starting with "ID" carries the request ID from index 3 up to the first
                // space, e.g. "ID:12 ..." gives end 5 and Substring(3, 2) = "12"; other rows are
                // only removed from the list.
                if (str.Substring(0, 2) == "ID")
                {
                    int end = str.IndexOf(" ");
                    foreach (IBaseNode node in m_RootNodeSingle.CurMeet.ListNodes)
                    {
                        ((BDigForm)node).ChangeWaterImage(str.Substring(3, end - 3));
                    }
                    // The ID is converted with ConverHex.ConverToHex(4, …) and that text is parsed
                    // back as base 16 before being sent to all clients; CurMeet?. skips the send
                    // when there is no current meeting.
                    string str1 = ConverHex.ConverToHex(4, int.Parse(str.Substring(3, end - 3)));
                    m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ApplyWaterDealWith(Convert.ToInt32(str1, 16)));
                    foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
                    {
                        foreach (string msg in n_Client.WaterMsgLisg)
                        {
                            // Stored entries are matched by their text before the first ':', and
                            // only the first match per client is removed.
                            if (msg.Split(new char[] { ':' })[0] == str.Substring(3, end - 3))
                            {
                                n_Client.WaterMsgLisg.Remove(msg);
                                break;
                            }
                        }
                    }
                }
                // The row is removed whether or not it began with "ID".
                MS_listBox.Items.RemoveAt(MS_listBox.SelectedIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// 处理选中茶水
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_dealwith_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the context-menu handler, this keeps the row and only marks it, leaving
                // the client lists untouched; nothing is sent for rows that do not start with
                // "ID".
                if (MS_listBox.SelectedItems.Count > 0)
                {
                    string str = MS_listBox.SelectedItem.ToString();
                    if (str.Substring(0, 2) == "ID")
                    {
                        int end = str.IndexOf(" ");
                        foreach (IBaseNode node in m_RootNodeSingle.CurMeet.ListNodes)
                        {
                            ((BDigForm)node).ChangeWaterImage(str.Substring(3, end - 3));
                        }
                        string str2 = ConverHex.ConverToHex(4, int.Parse(str.Substring(3, end - 3)));
                        m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ApplyWaterDealWith(Convert.ToInt32(str2, 16)));
                    }
                    if (str.LastIndexOf("√") < 0)
                    {
                        // str += writes the marked text into the row, so a second click finds the
                        // "√" and does not mark it again.
                        MS_listBox.Items[MS_listBox.SelectedIndex] = str += "-√";
                    }
                }
                else
                {
                    MessageBox.Show(LanguageHelper.get("short_msg_form_select_row"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch { }
        }
        /// <summary>
        /// 选中处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MS_listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 清除已送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            List<string> CancelWaterClinetList = new List<string>();
            List<int> CancelWaterClinetIndexList = new List<int>();
            // The first pass collects the marked rows and their indices in ascending order.
            for (int i = 0; i < MS_listBox.Items.Count; i++)
            {
                if (MS_listBox.Items[i].ToString().LastIndexOf("√") >= 0)
                {
                    CancelWaterClinetList.Add(MS_listBox.Items[i].ToString());
                    CancelWaterClinetIndexList.Add(i);
                }
            }
            // Removing from the highest index down keeps the remaining indices valid; e.g. marks
            // at 1 and 3 remove row 3 and then row 1, whereas removing row 1 first would shift the
            // other mark to index 2.
            for (int i = CancelWaterClinetIndexList.Count - 1; i >= 0; i--)
            {
                MS_listBox.Items.RemoveAt(CancelWaterClinetIndexList[i]);
            }
            //通知客户端
            foreach (var item in CancelWaterClinetList)
            {
                // Each marked row is parsed like the handlers above, taking the text from index 3
                // to the first space as the ID; int.Parse throws on any other text, and no handler
                // here catches it.
                int end = item.IndexOf(" ");
                string str = ConverHex.ConverToHex(4, int.Parse(item.Substring(3, end - 3)));
                // A cancel packet goes to all clients, and then the first entry with that ID
                // before ':' is dropped from each client's list.
                m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ApplyWaterCancel(Convert.ToInt32(str, 16)));
                foreach (MyNetClient n_Client in m_RootNodeSingle.CurMeet.ClientList)
                {
                    foreach (string msg in n_Client.WaterMsgLisg)
                    {
                        if (msg.Split(new char[] { ':' })[0] == item.Substring(3, end - 3))
                        {
                            n_Client.WaterMsgLisg.Remove(msg);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only hides the window: base.Dispose is not called, so the controls and the event
        /// handlers subscribed in the constructor stay alive with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.Hide();
        }

        /// <summary>
        /// Designer-built layout: one group box fills the form and holds the list box and three
        /// buttons wired to their click handlers. The context menu with its single item is created
        /// but not assigned to any control here. FormClosed and Load are hooked to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShortMsgForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btn_dealwith = new System.Windows.Forms.Button();
            this.MS_listBox = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.btn_dealwith);
            this.groupBox1.Controls.Add(this.MS_listBox);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(461, 382);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "接收消息";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(311, 347);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(101, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "清除已送";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btn_dealwith
            // 
            this.btn_dealwith.Location = new System.Drawing.Point(12, 347);
            this.btn_dealwith.Name = "btn_dealwith";
            this.btn_dealwith.Size = new System.Drawing.Size(90, 23);
            this.btn_dealwith.TabIndex = 5;
            this.btn_dealwith.Text = "处理茶水信息";
            this.btn_dealwith.UseVisualStyleBackColor = true;
            this.btn_dealwith.Click += new System.EventHandler(this.btn_dealwith_Click);
            // 
            // MS_listBox
            // 
            this.MS_listBox.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular);
            this.MS_listBox.FormattingEnabled = true;
            this.MS_listBox.ItemHeight = 20;
            this.MS_listBox.Location = new System.Drawing.Point(12, 20);
            this.MS_listBox.Name = "MS_listBox";
            this.MS_listBox.Size = new System.Drawing.Size(433, 304);
            this.MS_listBox.TabIndex = 2;
            this.MS_listBox.SelectedIndexChanged += new System.EventHandler(this.MS_listBox_SelectedIndexChanged);
            this.MS_listBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MS_listBox_MouseDown);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(126, 347);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "全部茶水处理";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.处理ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 26);
            this.contextMenuStrip1.Text = "处理";
            // 
            // 处理ToolStripMenuItem
            // 
            this.处理ToolStripMenuItem.Name = "处理ToolStripMenuItem";
            this.处理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.处理ToolStripMenuItem.Text = "处理茶水消息";
            this.处理ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // ShortMsgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.ClientSize = new System.Drawing.Size(461, 382);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShortMsgForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "消息记录";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShortMsgForm_FormClosed);
            this.Load += new System.EventHandler(this.ShortMsgForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
