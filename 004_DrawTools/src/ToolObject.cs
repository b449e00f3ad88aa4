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
    public abstract class ToolObject
    {
        protected int initNum() { throw new NotImplementedException(); }
        public Cursor Cursor { get; set; }
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e) { throw new NotImplementedException(); }
        protected bool isOutSide(DrawArea drawArea, Point p) { throw new NotImplementedException(); }
        protected void AddNewObject(DrawArea drawArea, DrawObject o) { throw new NotImplementedException(); }
    }
}
