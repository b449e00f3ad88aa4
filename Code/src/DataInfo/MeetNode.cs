/*
 * Represents one meeting in the tree; its children are the pages, and it owns that meeting's
 * database, host connections, communication arguments, projection settings and event hub. Messages
 * raised through m_MyEvent.OnGetVote are passed to each BDigForm child by m_MyEvent_GetVoteEvent.
 * Refresh and tea-window close requests go to the main window when one exists. Setting TitleName
 * also points the database at a file named after the meeting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Code.Sqlite;
using NetCommunicate;

namespace Code.DataInfo
{
    /// <summary>
    /// 会议节点：子节点是页面（BDigForm），保存会议数据库、通讯参数、投影页面设置和会议事件。
    /// </summary>
    public class MeetNode : BaseNode
    {
        public MeetNode()
        {
            this.m_NodeType = EnumNoteType.MEET_TYPE;
            // These handlers are attached to the current MyEvent instance, so assigning a new
            // object to the public m_MyEvent field leaves them behind.
            m_MyEvent.GetVoteEvent += m_MyEvent_GetVoteEvent;
            // 刷新和关闭茶水窗口交给主窗口处理（有主窗口时）
            m_MyEvent.ReFresh += (b) => RootNodeSingle.GetInstance().MainFrm?.RefreshMain();
            m_MyEvent.WaterClose += () => RootNodeSingle.GetInstance().MainFrm?.WaterCloseEvent();
        }

        /// <summary>
        /// 会议名字，会议数据库文件随名字为 database\会议名.db
        /// </summary>
        public override string TitleName
        {
            get { return base.TitleName; }
            // Sqlite is created by its initializer before any constructor body runs, so it exists
            // here. A title "A" gives PathDataBase + "A.db".
            set { base.TitleName = value; Sqlite.Filename = Utility.PathDataBase + value + ".db"; }
        }

        /// <summary>
        /// 是否为当前会议（即根节点的CurMeet）
        /// </summary>
        public bool IsCurrent { get { return RootNodeSingle.GetInstance().CurMeet == this; } }
        public bool IsSignVote { get; set; }
        public bool IsVoteMuteSign { get; set; }
        public bool IsForbidenIDSign { get; set; }
        /// <summary>
        /// 会议数据库
        /// </summary>
        public DigSqlite Sqlite { get; } = new DigSqlite();
        /// <summary>
        /// 会议事件
        /// </summary>
        public MyEvent m_MyEvent = new MyEvent();
        /// <summary>
        /// 会议按钮（"开始投票"、"结束签到"、"开始投影:页面编号"…）和主机（"HostStartVote"…）的表决、签到、
        /// 投影事件交给各页面；开始时页面先换到该类型（OnChangetype）
        /// </summary>
        public void m_MyEvent_GetVoteEvent(string msg)
        {
            // Pages() returns a snapshot array, so each message reaches every page that existed
            // when it was raised.
            foreach (BDigForm page in Pages())
            {
                switch (msg)
                {
                    case "开始投票": case "开始选举": case "开始评级": case "HostStartVote":
                        // "开始选举" maps to "选举", "开始评级" maps to "评级", and the other two start
                        // messages map to "投票".
                        page.OnChangetype(msg == "开始选举" ? "选举" : msg == "开始评级" ? "评级" : "投票");
                        page.CheckVoteResult();
                        break;
                    case "开始签到": case "HostStartSign":
                        page.OnChangetype("签到");
                        break;
                    case "结束投票": case "结束选举": case "结束评级": case "HostEndVote":
                        // The page receives the raw message, so it can tell which kind of vote
                        // ended, and whether the message came from a host.
                        page.OnVoteStatis(msg);
                        break;
                    case "退出投票": case "退出选举": case "退出评级": case "HostQuitVote":
                        page.OnEndVoteChangeImage();
                        break;
                    case "结束签到": case "HostEndSign":
                        page.OnEndSign();
                        break;
                    default:
                        // The prefixes are five characters long, so Substring(5) leaves the page
                        // number, and "开始投影:3" gives 3. A non-numeric remainder throws
                        // FormatException, and any unmatched message is ignored.
                        if (msg.StartsWith("开始投影:"))
                            page.OpenProjectChangButtonState(int.Parse(msg.Substring(5)));
                        else if (msg.StartsWith("结束投影:"))
                            page.CloseProjectChangeButtonState(int.Parse(msg.Substring(5)));
                        break;
                }
            }
        }
        /// <summary>
        /// 发给会议的所有主机
        /// </summary>
        public void SendAll(string msg) { foreach (MyNetClient client in ClientList.ToArray()) client.SendData(msg); }
        /// <summary>
        /// True when any connection object has a non-null Client, and false for an empty list.
        /// </summary>
        public bool ExistConnecton() { return ClientList.Exists(client => client.Client != null); }
        /// <summary>
        /// 投影联动页面设置
        /// </summary>
        public ProjectWindowInfo ProjectWindowPage { get; set; } = new ProjectWindowInfo();
        /// <summary>
        /// 会议的主机连接（每个 DrawHost 一个）
        /// </summary>
        public List<MyNetClient> ClientList { get; set; } = new List<MyNetClient>();
        /// <summary>
        /// An out-of-range index returns null rather than throwing.
        /// </summary>
        public MyNetClient GetClientByIdx(int idx) { return idx >= 0 && idx < ClientList.Count ? ClientList[idx] : null; }
        /// <summary>
        /// Returns the index of the new connection, so with two clients already present it returns
        /// 2.
        /// </summary>
        public int CreateNetClient() { ClientList.Add(new MyNetClient(this)); return ClientList.Count - 1; }
        /// <summary>
        /// 会议通讯参数和表决记录
        /// </summary>
        public ComArgs Comargs { get; set; } = new ComArgs();
        /// <summary>
        /// 是否有页面的主机正在进行 mode 会话
        /// </summary>
        public bool CurMeetHostState(string mode) { return System.Linq.Enumerable.Any(Pages(), page => page.DrawHostState(mode)); }
        /// <summary>
        /// 是否有页面的按钮正在进行表决或签到
        /// </summary>
        public bool CurMeetButtonState() { return System.Linq.Enumerable.Any(Pages(), page => page.DrawButtonState()); }
        public DateTime MeetStartTime { get; set; }
        public DateTime MeetEndTime { get; set; }
        public string MeetMemo { get; set; }
        public void GetMikeTotal() { foreach (BDigForm page in Pages()) page.MikeTotal(); }
        /// <summary>
        /// 各页面的单元桌牌信息
        /// </summary>
        public List<ShowData> GetMikeInfo()
        {
            List<ShowData> list = new List<ShowData>();
            foreach (BDigForm page in Pages())
                list = page.GetMikeInfo(list) ?? list;
            return list;
        }
        /// <summary>
        /// ToArray fixes the page set up front, so changes to ListNodes during a loop do not break
        /// the enumeration.
        /// </summary>
        private IEnumerable<BDigForm> Pages() { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<BDigForm>(ListNodes)); }
    }

    /// <summary>
    /// 会议内的事件：按钮刷新、动态文本、选中话筒、表决、刷新和茶水窗口关闭
    /// </summary>
    public class MyEvent
    {
        public event EventHandler<GEvengArg> GetEvent;
        public event MyEventHandler ChangeInfo;
        public event MyEventHandler getSelectID;
        public event Action<string> GetVoteEvent;
        public event Action<bool> ReFresh;
        public event Action WaterClose;

        /// <summary>
        /// Each On method raises its event only when handlers exist, and does nothing otherwise.
        /// </summary>
        public void OnGetEvent(string s)
        {
            GetEvent?.Invoke(this, new GEvengArg(s));
        }

        public void OnReFresh(bool b)
        {
            ReFresh?.Invoke(b);
        }

        public void OnGetVote(string s)
        {
            GetVoteEvent?.Invoke(s);
        }

        public void OnGetSelectID(string ids)
        {
            // The selected IDs travel in str; infoid is left at 0.
            getSelectID?.Invoke(this, new MyEventArgs { str = ids });
        }

        public void OnChangeInfo(string introduction, int micId)
        {
            // The microphone id goes into infoid and the introduction text into str.
            ChangeInfo?.Invoke(this, new MyEventArgs { infoid = micId, str = introduction });
        }

        public void OnWaterCloseEvent()
        {
            WaterClose?.Invoke();
        }
    }
}
