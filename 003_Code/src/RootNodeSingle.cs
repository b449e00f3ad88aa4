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

namespace Code
{
    public class RootNodeSingle : BaseNode
    {
        public static RootNodeSingle GetInstance() { throw new NotImplementedException(); }
        public MeetNode CurMeet { get; set; }
        public BMainFrm MainFrm { get; set; }
        public ValidObj ValidObj { get; set; }
        public ELoginType LoginType { get; set; }
        public void DeletePage(BDigForm page) { throw new NotImplementedException(); }
        public void Reload_TouchScreenManagementData() { throw new NotImplementedException(); }
        public void SetUserlist(List<OperUserInfo> users) { throw new NotImplementedException(); }
        public string ProjectName { get; set; }
    }
}
