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
        public void m_MyEvent_GetVoteEvent(string msg) { throw new NotImplementedException(); }
        public void SendAll(string msg) { throw new NotImplementedException(); }
        public bool ExistConnecton() { throw new NotImplementedException(); }
        public ProjectWindowInfo ProjectWindowPage { get; set; }
        public List<MyNetClient> ClientList { get; set; }
        public MyNetClient GetClientByIdx(int idx) { throw new NotImplementedException(); }
        public int CreateNetClient() { throw new NotImplementedException(); }
        public ComArgs Comargs { get; set; }
        public bool CurMeetHostState(string mode) { throw new NotImplementedException(); }
        public bool CurMeetButtonState() { throw new NotImplementedException(); }
        public DateTime MeetStartTime { get; set; }
        public DateTime MeetEndTime { get; set; }
        public string MeetMemo { get; set; }
        public void GetMikeTotal() { throw new NotImplementedException(); }
        public List<ShowData> GetMikeInfo() { throw new NotImplementedException(); }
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
