using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;

namespace Code.DataInfo
{
    public class MeetNode : BaseNode
    {
        public bool IsCurrent { get; set; }
        public bool IsSignVote { get; set; }
        public bool IsVoteMuteSign { get; set; }
        public bool IsForbidenIDSign { get; set; }
        public DigSqlite Sqlite { get; set; }
        public MyEvent m_MyEvent;
        /// <summary>
        /// 会议按钮（"开始投票"、"结束签到"…）和主机（"HostStartVote"…）的表决、签到事件交给各页面
        /// </summary>
        public void m_MyEvent_GetVoteEvent(string msg)
        {
            foreach (BDigForm page in Pages())
            {
                switch (msg)
                {
                    case "开始投票": case "开始选举": case "开始评级": case "HostStartVote":
                        page.CheckVoteResult();
                        break;
                    case "结束投票": case "结束选举": case "结束评级": case "HostEndVote":
                        page.OnVoteStatis(msg);
                        break;
                    case "退出投票": case "退出选举": case "退出评级": case "HostQuitVote":
                        page.OnEndVoteChangeImage();
                        break;
                    case "结束签到": case "HostEndSign":
                        page.OnEndSign();
                        break;
                }
            }
        }
        /// <summary>
        /// 发给会议的所有主机
        /// </summary>
        public void SendAll(string msg) { foreach (MyNetClient client in ClientList.ToArray()) client.SendData(msg); }
        public bool ExistConnecton() { return ClientList.Exists(client => client.Client != null); }
        public ProjectWindowInfo ProjectWindowPage { get; set; }
        /// <summary>
        /// 会议的主机连接（每个 DrawHost 一个）
        /// </summary>
        public List<MyNetClient> ClientList { get; set; } = new List<MyNetClient>();
        public MyNetClient GetClientByIdx(int idx) { return idx >= 0 && idx < ClientList.Count ? ClientList[idx] : null; }
        public int CreateNetClient() { ClientList.Add(new MyNetClient(this)); return ClientList.Count - 1; }
        public ComArgs Comargs { get; set; }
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
        private IEnumerable<BDigForm> Pages() { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<BDigForm>(ListNodes)); }
    }

    public class MyEvent
    {
        public event EventHandler<GEvengArg> GetEvent;
        public event MyEventHandler ChangeInfo;
        public event MyEventHandler getSelectID;
        public void OnGetEvent(string s) { throw new NotImplementedException(); }
        public void OnReFresh(bool b) { throw new NotImplementedException(); }
        public void OnGetVote(string s) { throw new NotImplementedException(); }
        public void OnGetSelectID(string ids) { throw new NotImplementedException(); }
        public void OnChangeInfo(string introduction, int micId) { throw new NotImplementedException(); }
        public void OnWaterCloseEvent() { throw new NotImplementedException(); }
    }
}
