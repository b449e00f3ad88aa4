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
using KaiwaProjects;

namespace DrawTools
{
    public class BackSendInfo
    {
        public static BackSendInfo getInstance() { throw new NotImplementedException(); }
        public ConcurrentDictionary<int, ApplyInfo> ApplyInfoMap;
        public bool IsNeedICSign;
        public string LastDiscussionName;
        public string LastVoteMode;
        public bool OpenBeep;
        public bool OpenSpeakCtrl;
        public TimeSpan SpeakCloseTime;
    }
}
