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
    public class PageDrawFrom : BDigForm
    {
        public static Image bmp_copy;
        public static ToolStripComboBox toolStripCbZoom_copy;
        public ToolStripComboBox toolStripCbZoom;
        public MeetNode Model_mynode;
        public void OnExecutedMainFrmSacaleCombox(SacaleComboxEventArgrs e) { throw new NotImplementedException(); }
        public void m_MyEvent_switchProjectWindow(string name) { throw new NotImplementedException(); }
    }
}
