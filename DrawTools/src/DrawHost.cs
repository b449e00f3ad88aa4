/*
 * Represents the host unit as a drawable item on a DrawArea: it paints a bitmap and offers a
 * right-click menu that opens network, basic and advanced setup dialogs. It keeps the host's
 * meeting, voting, display and audio options in public fields. The full-argument constructor
 * registers a network client with the current meeting and tracks that client's connection state
 * through its events. SendHostConfigure turns the option fields into protocol command strings
 * appended to SendConfigList, and DigConnect connects the client and then, on a background thread,
 * gives it that list and the microphone info. Clone copies the options to a new instance, and
 * SaveToDataBase writes them as one TB_UNIT_HOST row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
namespace DrawTools
{
    public class DrawHost : DrawRectangleBase
    {
        /// <summary>
        /// Connection state of the host's network client, set only by N_Client_HostSetDialogEvent
        /// from the strings the client raises.
        /// </summary>
        public  enum ConnectState
        {
            Connect,
            Connecting,
            DisConnect

        }
        /// <summary>
        /// Loaded from the Picture folder under the startup path for every instance, including
        /// clones made through the parameterless constructor; its size also fixes the item's
        /// rectangle in the full constructor.
        /// </summary>
        Bitmap bm = new Bitmap(System.IO.Path.Combine(Application.StartupPath, "Picture", "Host.emf"));
        /// <summary>
        /// Returned by the Type property as the type name of this drawable item.
        /// </summary>
        const string entryHost = "Host";
        /// <summary>
        /// Shared singleton through which every method reaches the current meeting, its network
        /// clients, nodes and database.
        /// </summary>
        Code.RootNodeSingle m_RootNodeSingle = Code.RootNodeSingle.GetInstance();
        public string signnum="100";//同时发言人数
        public bool enablespeech=true;//立即打开传声器点击申请自动发言
        public bool forbidspeech;
        public bool showname;
        public bool showoffice;
        public bool showboth=true;//均显示
        public int mickmode;//传声器模式
        public int maxtall=1;

        public bool vote = true;//必须赞同意
        public bool mustsign;
        public bool firstenable;//自动发送开始投票命令
        public bool Bgroupbox5 = true;
        public bool Bgroupbox4 = true;
        public bool SignOption = true;
        public bool Bstart = true;
        public bool Bend = true;
        public bool Btext = true;
        public bool Bstartsign = true;
        public bool conference ;
        public bool endvote;//全部单位投票后自动结束投票
        public bool election;//选举模式
        public bool rating;//评分模式

        public int setbeginid;//设置会议开始人员ID
        public int agentsign;//授权签到
        /// <summary>
        /// Index of this host's client in the current meeting; it stays -1 for instances built with
        /// the parameterless constructor, such as clones, because only the full constructor creates
        /// a client.
        /// </summary>
        public int clientIndex = -1; 
        public string ip = "192.168.10.100";
        public string ipBak = "192.168.11.100";
        private byte[] Buffer = new byte[36];
        public int Port = 10166;
        public int PortBak = 10166;
        /// <summary>
        /// Background thread started by DigConnect to run ThreadSendInfo; DigUnConnect waits for it
        /// and clears the reference.
        /// </summary>
        private System.Threading.Thread threadAdd;//连接线程
        /// <summary>
        /// Command strings built by SendHostConfigure; the same list is given to the client in
        /// ThreadSendInfo and to HostSetupDialog from the network menu item.
        /// </summary>
        List<string> SendConfigList = new List<string>();
        /// <summary>
        /// Volume fields are stored raw; HostAdvanceSetUpConfi adds an offset of 6 or 12 and only
        /// sends values whose offset result is above zero.
        /// </summary>
        public int inputvalue = -40;//输入音量
        public int outputvalue=-40;//输出音量
        public int hightvoice=-12;
        public int lowvoice=-12;
        public int infra = -6;
        public bool isenglish;
        public bool ischinese;
        public bool isagc;
        public bool isanc;
        public bool isafc;
        public bool IsSignVote;
        public bool icserver;
        public bool speaker=true;
        public bool icupdown;
        public bool openrepresent;
        public bool isiccard;
        public bool issign;
        public bool isvote;
        public bool iswater;
        public bool bconne;
        public bool bakconne;

        /// <summary>
        /// Built by InitContextMenu; basicBtn and advBtn keep references to its basic and advanced
        /// items so OpenContextMenu can enable or disable them.
        /// </summary>
        ContextMenuStrip contextMenu = new ContextMenuStrip();
        ToolStripMenuItem basicBtn = null;
        ToolStripMenuItem advBtn = null;

        /// <summary>
        /// Starts disconnected and changes only when the client raises one of the three known state
        /// strings.
        /// </summary>
        public ConnectState ConState = ConnectState.DisConnect;
        /// <summary>
        /// Leaves the menu empty and creates no network client; Clone uses this, and
        /// OpenContextMenu builds the menu lazily when it finds no items.
        /// </summary>
        public DrawHost()
        {

        }
        public override void OnDoubleClick()
        {

        }
        /// <summary>
        /// The width and height arguments are not used; the rectangle takes its size from the
        /// bitmap, so the item always draws at the image's native size.
        /// </summary>
        public DrawHost(float x, float y, float width, float height, DrawArea mcontrol)
        {
            this.ParentControl = mcontrol;
            this.Rectangle = new RectangleF(x, y, bm.Width, bm.Height);
            
            this.InitContextMenu();
            // Creates a new network client in the current meeting for each host constructed this
            // way and remembers its index for all later lookups.
            clientIndex = this.m_RootNodeSingle.CurMeet.CreateNetClient();
            NetCommunicate.MyNetClient n_Client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(clientIndex);
            if (n_Client != null)
            {
                // Subscribes to the client's host events so ConState follows the connection
                // without polling.
                n_Client.HostSetDialogEvent += new EventHandler<Excel.EventClass.TEventArgs>(N_Client_HostSetDialogEvent);
            }
          
        }
        /// <summary>
        /// Maps the event text to ConState; any text other than the three cases leaves the current
        /// state unchanged.
        /// </summary>
        private void N_Client_HostSetDialogEvent(object sender, Excel.EventClass.TEventArgs e)
        {
            string strget = e.EventInfo;
            switch (strget)
            {
                case "IsConnect":
                    this.ConState = ConnectState.Connect;
                    break;
                case "DisConnect":
                    this.ConState = ConnectState.DisConnect;
                    break;
                case "Connecting":
                    this.ConState = ConnectState.Connecting;
                    break;

            }
        }
        /// <summary>
        /// An empty or null IP argument falls back to the ip field, so callers can pass a backup
        /// address or nothing; the port is set to 10166 here rather than taken from the Port field.
        /// </summary>
        public void DigConnect(string IP)
        {
            NetCommunicate.MyNetClient client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(this.clientIndex);
            if (string.IsNullOrEmpty(IP))
                client.Ip = this.ip;
            else
                client.Ip =IP;
            client.Port = 10166;
            client.SocketConnect();
            // Gives the socket connect call 200 ms before the send thread starts reading the
            // client.
            System.Threading.Thread.Sleep(200);
            // Any send thread from an earlier connect is aborted so only one ThreadSendInfo runs
            // per host.
            if (this.threadAdd != null)
            {
                this.threadAdd.Abort();
            }
            this.threadAdd = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadSendInfo));
            // A background thread does not keep the process alive when the application exits.
            this.threadAdd.IsBackground = true;
            this.threadAdd.Start();
        }
        /// <summary>
        /// Closes the socket first, then interrupts the send thread and blocks until it finishes,
        /// so after return no ThreadSendInfo for this host is still running.
        /// </summary>
        public void DigUnConnect()
        {
            NetCommunicate.MyNetClient client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(this.clientIndex);
            if (client != null)
                client.SocketClose();
            if (this.threadAdd != null)
            {
                this.threadAdd.Interrupt();
                this.threadAdd.Join();
                // Clearing the reference lets the next DigConnect start a new thread without
                // trying to abort a finished one.
                this.threadAdd = null;
            }
        }
        /// <summary>
        /// Only sets the client's CancelConnect flag; what stops and when is up to the client, and
        /// nothing happens if no client exists at clientIndex.
        /// </summary>
        public void CancelConnect()
        {
            NetCommunicate.MyNetClient N_Client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(clientIndex);
            if (N_Client != null)
                N_Client.CancelConnect = true;
        }
        /// <summary>
        /// Runs once on the background thread started by DigConnect and ends after handing over
        /// data; it sends nothing itself.
        /// </summary>
        void ThreadSendInfo()
        {
            NetCommunicate.MyNetClient n_Client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(clientIndex);
            n_Client.HostConfigureList = this.SendConfigList;
             // GetMikeTotal is called only when the current role lacks the ConfigurationVoiceData
             // right, and its result is not used here.
             if (!Role.SelfRole.HasRole(Role.MenuRole.ConfigurationVoiceData))
             {
                 m_RootNodeSingle.CurMeet.GetMikeTotal();

             }
             n_Client.UnitDestopList = this.m_RootNodeSingle.CurMeet.GetMikeInfo();
        }

        /// <summary>
        /// Rebuilds the menu from scratch, so RefreshLanguage can call it again to pick up new text
        /// without duplicating items; item 0 is network settings, item 1 a separator, items 2 and 3
        /// the basic and advanced settings.
        /// </summary>
        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            ToolStripMenuItem itemMac = new ToolStripMenuItem(LanguageHelper.get("draw_host_right_menu_network_setting"));
            contextMenu.Items.Add(itemMac);
            itemMac.Click -= new EventHandler(itemIP_Click);
            itemMac.Click += new EventHandler(itemIP_Click);

            contextMenu.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem mode = new ToolStripMenuItem(LanguageHelper.get("draw_host_right_menu_base_setting"));
            contextMenu.Items.Add(mode);
            mode.Click -= new EventHandler(itemsetmode_Click);
            mode.Click += new EventHandler(itemsetmode_Click);
            // Basic and advanced settings start disabled; OpenContextMenu enables them only while
            // the client reports a connection.
            mode.Enabled = false;
            this.basicBtn = mode;

            ToolStripMenuItem Advance = new ToolStripMenuItem(LanguageHelper.get("draw_host_right_menu_high_level_setting"));
            contextMenu.Items.Add(Advance);
            Advance.Click -= new EventHandler(itemAdvance_Click);
            Advance.Click += new EventHandler(itemAdvance_Click);
            Advance.Enabled = false;
            this.advBtn = Advance;
        }
        public override void RefreshLanguage()
        {
            InitContextMenu();
        }
        /// <summary>
        /// Requires a connected client; otherwise it shows a message and returns before touching
        /// any node. Every entry of ListNodes is cast to BDigForm, so any other node type makes the
        /// cast throw.
        /// </summary>
        void itemSend_Click(object send, EventArgs e)
        {
            NetCommunicate.MyNetClient n_Client = this.m_RootNodeSingle.CurMeet.GetClientByIdx(clientIndex);
            if (n_Client == null || n_Client.Client == null)
            {
                MessageBox.Show(LanguageHelper.get("draw_host_not_connect"), "Stop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            ///这一段代码用于更新所有座牌上的身份信息
            ///

            string strids = null;
            foreach (Code.DataInfo.IBaseNode mynode2 in this.m_RootNodeSingle.CurMeet.ListNodes)
            {
                // Each node receives the accumulated string by reference and returns it extended
                // with its own IDs, so after the loop strids holds the IDs of all nodes, or stays
                // null if none added any.
                strids = ((Code.BDigForm)mynode2).OngetIDs(ref strids);
            }

            if (strids != null)
            {
                // Removes the final character of the accumulated string before it is placed inside
                // the SQL IN list.
                strids = strids.Remove(strids.Length - 1, 1);
                DataTable table = m_RootNodeSingle.CurMeet.Sqlite.GetDataTable("select id,name,job from TB_PERSON_INFO where id in (" + strids + ")");
                // Every node is offered every row of the result, so the update makes nodes × rows
                // calls and each node picks the rows that apply to it.
                foreach (Code.DataInfo.IBaseNode mynode2 in this.m_RootNodeSingle.CurMeet.ListNodes)
                {
                    Code.BDigForm drw = (Code.BDigForm)mynode2;
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        drw.OnUpdateRectangle(int.Parse(table.Rows[j]["id"].ToString()), table.Rows[j]["name"].ToString(), table.Rows[j]["job"].ToString(), table.Rows[j]["sex"].ToString());
                    }
                }
            }


            // i is passed by reference and returned by each node, so it ends as the running total
            // reported in the completion message.
            int i = 0;
            foreach (Code.DataInfo.IBaseNode mynode2 in this.m_RootNodeSingle.CurMeet.ListNodes)
            {
                i = ((Code.BDigForm)mynode2).OnUpDestCard(ref i);
            }

            MessageBox.Show(string.Format(LanguageHelper.get("draw_host_update_complete"), i), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        void itemAdvance_Click(object se,EventArgs ex)
        { 
           // Both setup dialogs receive this host so they can read and change its option fields;
           // ShowDialog blocks until the dialog closes.
           HostAdvanceSetup Chair_Advance = new DrawTools.HostAdvanceSetup(this.m_RootNodeSingle,this);
            Chair_Advance.StartPosition = FormStartPosition.CenterScreen;
            Chair_Advance.ShowDialog();
        }
        void itemsetmode_Click(object sen, EventArgs e)
        {
            HostSetup hostSetupDlg = new HostSetup(this.m_RootNodeSingle,this);
            hostSetupDlg.StartPosition = FormStartPosition.CenterScreen;
            hostSetupDlg.ShowDialog();
        }

        void itemIP_Click(object sender, EventArgs e)
        {
            // Passes the current primary and backup addresses, the shared command list and the
            // hosts on the parent DrawArea.
            HostSetupDialog dlg = new HostSetupDialog(this, this.SendConfigList, this.ip, this.ipBak,"",this.ParentControl.GetHostList());
            dlg.ShowDialog();
        }
        void itemMac_Click(object sender, EventArgs e)
        {
            NetWorkSet networkset = new NetWorkSet();
            // X and Y are rounded to whole pixels before conversion; without a parent control the
            // point stays in control coordinates.
            Point ps = new Point((int)Math.Round(this.X), (int)Math.Round(this.Y));//相对于主窗体的位置
            if (ParentControl != null)
                ps = ParentControl.PointToScreen(ps);//转化为相对于窗体所在屏幕的位置
            networkset.DesktopLocation = ps;
            networkset.StartPosition = FormStartPosition.Manual;
            networkset.ShowDialog();
        }
        /// <summary>
        /// Builds the menu on first use for instances created without it, such as clones.
        /// </summary>
        public override void OpenContextMenu(bool isMultiSelect, int permission,Point pos)
        {
            if (contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }
            //如果是主持人右键菜单，只有第一项能看到，其他的都关闭
            for (int i = 0; i < contextMenu.Items.Count; i++)
            {
                // Only the network settings item stays visible for every user; the separator and
                // both settings items show only for a project user login.
                if (i != 0)
                    contextMenu.Items[i].Visible = permission == (int)ELoginType.PROJECT_USER_LOGIN;
            }
            // Uses the client class's static isConnected2 flag rather than this host's ConState to
            // decide whether the settings items can be used.
            if(NetCommunicate.MyNetClient.isConnected2)
            {
                this.advBtn.Enabled = true;
                this.basicBtn.Enabled = true;
            }
            else
            {
                this.advBtn.Enabled = false;
                this.basicBtn.Enabled = false;
            }
           
            contextMenu.Show(pos);
        }

        /// <summary>
        /// The copy shares this rectangle and projection point and gets the option fields through
        /// SaveState; it has no network client and no menu until one is opened.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawHost ret = new DrawHost();
            ret.Rectangle = this.Rectangle;
            SaveState(ret);
            ret.prejectivepot = this.prejectivepot;
            FillDrawObjectFields(ret);
            return ret;
        }
        /// <summary>
        /// Copies only the speech, display, voting and audio option fields listed here; addresses,
        /// ports, signnum, setbeginid, agentsign, iswater and the dialog state flags keep the
        /// target's defaults.
        /// </summary>
        private void SaveState(DrawHost hs)
        {
            hs.enablespeech = this.enablespeech;
            hs.forbidspeech = this.forbidspeech;
            hs.showname = this.showname;
            hs.showoffice = this.showoffice;
            hs.showboth = this.showboth;
            hs.mickmode = this.mickmode;
            hs.maxtall = this.maxtall;
            hs.mustsign = this.mustsign;
            hs.firstenable = this.firstenable;
            hs.conference = this.conference;
            hs.vote = this.vote;
            hs.endvote = this.endvote;
            hs.election = this.election;
            hs.rating = this.rating;
            hs.inputvalue = this.inputvalue;
            hs.outputvalue = this.outputvalue;
            hs.hightvoice = this.hightvoice;
            hs.lowvoice = this.lowvoice;
            hs.infra = this.infra;
            hs.isenglish = this.isenglish;
            hs.ischinese = this.ischinese;
            hs.isafc = this.isafc;
            hs.isagc = this.isagc;
            hs.isanc = this.isanc;
            hs.icserver = this.icserver;
            hs.icupdown = this.icupdown;
            hs.speaker = this.speaker;
            hs.openrepresent = this.openrepresent;
            hs.isiccard = this.isiccard;
            hs.issign = this.issign;
            hs.isvote = this.isvote;
            hs.IsSignVote = this.IsSignVote;
        }
        /// <summary>
        /// SignMode and QuitSign are a pair: one clears Bstartsign, Btext and Bgroupbox4 and the
        /// other sets them back, each also raising its command through the owner's event.
        /// </summary>
        public void SignMode()
        { 
            this.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetVote("HostStartSign");
            this.Bstartsign = false;
            this.Btext = false;
            this.Bgroupbox4 = false;
        }
        /// <summary>
        /// VoteMode and QuitVote toggle Bgroupbox5, Bstart and SignOption the same way; EndVote
        /// only raises its command and leaves the flags as they are.
        /// </summary>
        public void VoteMode()
        {

            this.Bgroupbox5 = false;
            this.Bstart = false;
            this.SignOption = false;
            this.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetVote("HostStartVote");
        }
        public void EndVote()
        {
            this.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetVote("HostEndVote");
        }
        public void QuitVote()
        {

            this.Bgroupbox5 = true;//投票设定可用
            this.Bstart = true;      //启动端与结束投票按钮可用
            this.SignOption = true;   //投票议题可用
            this.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetVote("HostQuitVote");
        }
        public void QuitSign()
        {
            this.Bstartsign = true;//启动按钮指针
            this.Btext = true;
            this.Bgroupbox4 = true;//签到类型可用
            this.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetVote("HostEndSign");
        }
        /// <summary>
        /// 设置会议参数
        /// </summary>
        public void SendHostConfigure()
        {
            // Basic options are appended before advanced ones, and each call appends to
            // SendConfigList again without removing earlier entries.
            HostSetUpConfigure();
            HostAdvanceSetUpConfi();
        }
        void HostSetUpConfigure()
        {
            string strfirst = string.Empty;
            string strvotemode = string.Empty;
            
            // Options with an empty false branch add a command only when set, so turning one off
            // sends nothing for it.
            if (!enablespeech)
            {
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.EnableOpenMic);
            }
            if (!forbidspeech)
            {
            }
            else
            {
                 this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.Forbident);
            }
            // Besides building commands, this copies mustsign into the current meeting when one
            // exists.
            if (this.m_RootNodeSingle.CurMeet != null)
                this.m_RootNodeSingle.CurMeet.IsVoteMuteSign = this.mustsign;
            // The voting code has two digits: the first is 1 when firstenable is set, the second
            // is 1 when mustsign is set, so firstenable true and mustsign false sends "10".
            if (!firstenable)
            {
                if (mustsign == false)
                {
                    this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.VotingSet("00"));
                }
                else
                {
                    this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.VotingSet("01"));
                }
            }
            else
            {
                if (mustsign == false)
                {
                    this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.VotingSet("10"));
                }
                else
                {
                    this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.VotingSet("11"));
                }
            }
            if (!showname)
            {
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.ShowName);
            }
            if (!showoffice)
            {
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.ShowOffice);
            }
            if (!showboth)
            {
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.ShowBoth);
            }
            // strvotemode becomes the mic mode digit followed by the maxtall digit, for example
            // "21" for mode 2 and maxtall 1. A value outside 0 to 3 adds no digit.
            string strmode = mickmode.ToString();
            switch (strmode)
            {
                case "0":

                    strvotemode = "0";
                    break;
                case "1":

                    strvotemode = "1";
                    break;
                case "2":

                    strvotemode = "2";
                    break;
                case "3":

                    strvotemode = "3";
                    break;

            }
            string strmax = maxtall.ToString();
            switch (strmax)
            {
                case "0":

                    strvotemode += "0";
                    break;
                case "1":

                    strvotemode += "1";
                    break;
                case "2":

                    strvotemode += "2";
                    break;

                case "3":

                    strvotemode += "3";
                    break;
            }
            // MicModeSet is always added, even if both values fell outside their cases and the
            // string stayed empty.
            this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.MicModeSet(strvotemode));
        }
        void HostAdvanceSetUpConfi()
        {
            //设置输入、输出音量
            if ((this.inputvalue + 6) > 0)
            {
                string strvalue = NetCommunicate.ConverHex.ConverToHex(2, this.inputvalue + 6);

                string strorderinput = NetCommunicate.ProtocolAssembly.Voice_Infrared(strvalue, "1");
                this.SendConfigList.Add(strorderinput);
            }

            if (this.outputvalue + 6 > 0)
            {
                string strvalue = NetCommunicate.ConverHex.ConverToHex(2, this.outputvalue + 6);

                string strorderoutput = NetCommunicate.ProtocolAssembly.Voice_Infrared(strvalue, "4");
                this.SendConfigList.Add(strorderoutput);
            }

            //设置调音器音量 范围 -12 ~+12
            if (this.lowvoice + 12 > 0)
            {
                string strvalue = NetCommunicate.ConverHex.ConverToHex(2, this.lowvoice + 12);

                string strorderlow = NetCommunicate.ProtocolAssembly.Voice_Infrared(strvalue, "3");
                this.SendConfigList.Add(strorderlow);
            }
            if (this.hightvoice + 12 > 0)
            {
                string strvalue = NetCommunicate.ConverHex.ConverToHex(2, this.hightvoice + 12);

                string strorderhigh = NetCommunicate.ProtocolAssembly.Voice_Infrared(strvalue, "2");
                this.SendConfigList.Add(strorderhigh);
            }
            //设置红外接受音量 范围 -6 ~+6
            if (this.infra + 6 > 0)
            {
                string strvalue = NetCommunicate.ConverHex.ConverToHex(2, this.infra + 6);

                string strorderinfra = NetCommunicate.ProtocolAssembly.Voice_Infrared(strvalue, "5");
                this.SendConfigList.Add(strorderinfra);
            }


            // Both language commands are added when both flags are set, English first, and none
            // when both are clear.
            if (this.isenglish == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.LanguageSet("1"));
            }
            if (this.ischinese == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.LanguageSet("0"));
            }
            // From here each option adds exactly one of its two codes, so this part always appends
            // nine commands: three AgnfC codes followed by the IC, sign, vote, IC card, water and
            // speaker settings.
            if (this.isafc == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("5"));
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("6"));
            }
            if (this.isagc == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("1"));
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("2"));
            }
            if (this.isanc == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("3"));
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.AgnfC("4"));
            }

            // icupdown chooses between the IC update command and the IC server command; the
            // icserver field is not read here.
            if (this.icupdown == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.OpenICUpdate);
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.ICServer);
            }

            if (this.issign == true)
            {
                // Sign and vote rights are sent as MikeRight commands with the same first argument
                // "FFF" and a code pair per option.
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.MikeRight("FFF", "A"));
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.MikeRight("FFF", "B"));
            }

            if (this.isvote == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.MikeRight("FFF", "8"));
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.MikeRight("FFF", "9"));
            }
            if (this.isiccard == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.NeedICCard);
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.NoNeedICCard);
            }

            if (this.iswater == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.OpenWaterServer);
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.CloseWaterServer);
            }
            if (this.speaker == true)
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.OpenSpeaker);
            }
            else
            {
                this.SendConfigList.Add(NetCommunicate.ProtocolAssembly.CloseSpeaker);
            }

        }
        /// <summary>
        /// Scales the bitmap into the normalized rectangle, so a rectangle stored with negative
        /// width or height still draws.
        /// </summary>
        public override void Draw(Graphics g)
        {
            g.DrawImage(bm, GetNormalizedRectangle(this.Rectangle));
        }

        public override ContextMenuStrip ContextMenu
        {
            set { contextMenu = value; }
            get { return contextMenu; }
        }

        public override string Type
        {
            get { return entryHost; }
        }

        /// <summary>
        /// Fractional rectangle values are truncated to int. Some columns take fields with other
        /// names: FORBID_VOTE stores isvote, FORBID_SIGN issign, OPEN_IC_SERVER icupdown and
        /// SHOW_VERSION openrepresent, so loading code must map them back the same way.
        /// </summary>
        public override void SaveToDataBase(Code.Sqlite.DigSqlite msqlite)
        {
            Code.Sqlite.GSQLiteCommand mtable = new Code.Sqlite.GSQLiteCommand();
            ///2015.8.21新增主机副机IP
            mtable.GCommandText = @"INSERT INTO TB_UNIT_HOST(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,ADDR,PORT,BAK_ADDR,BAK_PORT,
                  ENGLISH,CHINESE,AGC,ANC,AFC,INPUT_VOICE,OUTPUT_VOICE,HIGHT_VOICE,LOWER_VOICE,INFRIA,SPEAKER,NEED_ICCARD,FORBID_VOTE,FORBID_SIGN,OPEN_IC_SERVER,SHOW_VERSION,WATERSERVER,
                  ENABLE_SPEECH,FORBID_SPEECH,MUST_SIGN,FIRST_VALID,VOTE,ELECTION,RATING,SIGN_NUMBER,SHOW_NAME,SHOW_OFFICE,SHOW_BOTH,SET_BEGIN_ID,AGENT_SIGN,MIKE_MODE,MAX_TALL,VOTING_NAME) 
           VALUES (@PAGE_ID, @x, @y,@width,@height,@tabindex,@addr, @port,@bak_addr,@bak_port,
                    @english,@chinese,@agc,@anc,@afc,@input,@output,@hightvoice,@lowervoice,@infria,@speaker,@needic,@notvote,@notsign,@openicserver,@showversion,@waterserver,
                    @speech,@notspeech,@sign,@valid,@vote,@election,@rating,@signnum,@showname,@showoffice,@showboth,@beginid,@agentsign,@mikemode,@maxtall,@VOTING_IsSignVote);";
            mtable.ParametersAddWithValue("@PAGE_ID", pageid);
            mtable.ParametersAddWithValue("@x", (int)this.Rectangle.X);
            mtable.ParametersAddWithValue("@y", (int)this.Rectangle.Y);
            mtable.ParametersAddWithValue("@width", (int)this.Rectangle.Width);
            mtable.ParametersAddWithValue("@height", (int)this.Rectangle.Height);
            mtable.ParametersAddWithValue("@tabindex", this.TabIndex);
            mtable.ParametersAddWithValue("@addr", this.ip);
            mtable.ParametersAddWithValue("@port", this.Port);
            mtable.ParametersAddWithValue("@bak_addr", this.ipBak);
            mtable.ParametersAddWithValue("@bak_port", this.PortBak);
            mtable.ParametersAddWithValue("@english", this.isenglish);
            mtable.ParametersAddWithValue("@chinese", this.ischinese);
            mtable.ParametersAddWithValue("@agc", this.isagc);
            mtable.ParametersAddWithValue("@anc", this.isanc);
            mtable.ParametersAddWithValue("@afc", this.isafc);
            mtable.ParametersAddWithValue("@input", this.inputvalue);
            mtable.ParametersAddWithValue("@output", this.outputvalue);
            mtable.ParametersAddWithValue("@hightvoice", this.hightvoice);
            mtable.ParametersAddWithValue("@lowervoice", this.lowvoice);
            mtable.ParametersAddWithValue("@infria", this.infra);
            mtable.ParametersAddWithValue("@speaker", this.speaker);
            mtable.ParametersAddWithValue("@needic", this.isiccard);
            mtable.ParametersAddWithValue("@notvote", this.isvote);
            mtable.ParametersAddWithValue("@notsign", this.issign);
            mtable.ParametersAddWithValue("@openicserver", this.icupdown);
            mtable.ParametersAddWithValue("@showversion", this.openrepresent);
            mtable.ParametersAddWithValue("@waterserver", this.iswater);
            mtable.ParametersAddWithValue("@speech", this.enablespeech);
            mtable.ParametersAddWithValue("@notspeech", this.forbidspeech);
            mtable.ParametersAddWithValue("@sign", this.mustsign);
            mtable.ParametersAddWithValue("@valid", this.firstenable);
            mtable.ParametersAddWithValue("@vote", this.vote);
            mtable.ParametersAddWithValue("@election", this.election);
            mtable.ParametersAddWithValue("@rating", this.rating);
            mtable.ParametersAddWithValue("@signnum", this.signnum);
            mtable.ParametersAddWithValue("@showname", this.showname);
            mtable.ParametersAddWithValue("@showoffice", this.showoffice);
            mtable.ParametersAddWithValue("@showboth", this.showboth);
            mtable.ParametersAddWithValue("@beginid", this.setbeginid);
            mtable.ParametersAddWithValue("@agentsign", this.agentsign);
            mtable.ParametersAddWithValue("@mikemode", this.mickmode);
            mtable.ParametersAddWithValue("@maxtall", this.maxtall);
            mtable.ParametersAddWithValue("@VOTING_IsSignVote", this.IsSignVote);
            // The built command is handed to the msqlite command list rather than executed here.
            msqlite.InsertIntoSQLiteCmdList(mtable);
        }

    }
}
