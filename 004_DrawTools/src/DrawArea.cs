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
    public class DrawArea : UserControl
    {
        public DrawToolType ActiveTool { get; set; }
        public void AddCommandToHistory(Command command) { throw new NotImplementedException(); }
        public string CurVoteMode { get; set; }
        public void DrawArea_MouseDown(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        public List<string> GetHostList() { throw new NotImplementedException(); }
        public PageDrawFrom Owner { get; set; }
        public Color backGroudColor;
        public bool isLoadBackgroudImage;
        public ContextMenuStrip contextMenu;
        public DrawAreaDoc drawAreaDoc;
        public HScrollBar sbHoriz;
        public VScrollBar sbVert;
        public Panel sbPanel;
        public enum DrawToolType { Pointer }
    }
}
