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
    public class BeepInfo
    {
        public static BeepInfo getInstance() { throw new NotImplementedException(); }
        public void start() { throw new NotImplementedException(); }
        public void stop() { throw new NotImplementedException(); }
    }
}
