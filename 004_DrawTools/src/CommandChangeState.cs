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
    public class CommandChangeState : Command
    {
        public CommandChangeState(GraphicsList list, PointF pt, SizeF se) { }
        public void NewState(GraphicsList list, PointF pt, SizeF se) { throw new NotImplementedException(); }
        public override void Undo(GraphicsList list, PointF pt, SizeF se) { throw new NotImplementedException(); }
        public override void Redo(GraphicsList list, PointF pt, SizeF se) { throw new NotImplementedException(); }
    }
}
