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
    public class DrawRectangleBase : DrawObject
    {
        public DrawRectangleBase() { }
        public DrawRectangleBase(int x, int y, int width, int height, DrawArea drawArea, Bitmap image) { }
        protected ContextMenuStrip contextMenu;
        public int pageid_2;
        public Bitmap photo;
        public int micid;
        public static RectangleF GetNormalizedRectangle(RectangleF r) { throw new NotImplementedException(); }
        protected void SetRectangle(float x, float y, float width, float height) { throw new NotImplementedException(); }
        protected void CreateButton(Graphics g, float a, Brush foreBrush, Pen pen, Brush backBrush, string text) { throw new NotImplementedException(); }
        public override void InitContextMenu() { throw new NotImplementedException(); }
        public override DrawObject Clone() { throw new NotImplementedException(); }
    }
}
