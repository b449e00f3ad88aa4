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
    public static class LogHelper
    {
        public static void WriteLog(Exception ex) { throw new NotImplementedException(); }
        public static void WriteLog(string msg) { throw new NotImplementedException(); }
    }
}
