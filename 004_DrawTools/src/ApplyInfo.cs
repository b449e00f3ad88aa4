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
    public class ApplyInfo
    {
        public int ApplyId;
        public string ApplyName;
        public bool IsSpeaking;
        public bool IsWait;
        public ApplyButtonMode YesButtonMode;
        public ApplyButtonMode NoButtonMode;
        public Rectangle YesRect;
        public Rectangle NoRect;
    }
}
