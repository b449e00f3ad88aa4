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
    public class Showinfo
    {
        public static Showinfo _showinf;
        public event MyEventHandler CopyMeetPage;
        public void OnCopyMeetPage(string meetname, string pagename) { throw new NotImplementedException(); }
        public void OnSetMainStatusBarLabel(string name, string text) { throw new NotImplementedException(); }
    }
}
