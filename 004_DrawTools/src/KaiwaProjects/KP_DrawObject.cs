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
using DrawTools;

namespace KaiwaProjects
{
    public class KP_DrawObject
    {
        public KP_DrawObject(DrawArea drawArea) { }
        public void AvoidOutOfScreen() { throw new NotImplementedException(); }
        public Rectangle BoundingBox { get; set; }
        public Size CurrentSize { get; set; }
        public Size OriginalSize { get; set; }
        public void Draw(Graphics g, bool isLoadBackgroundImage, Color backColor) { throw new NotImplementedException(); }
        public Bitmap Image { get; set; }
        public string ImagePath { get; set; }
        public void Scroll(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        public void SetPositionX(int x) { throw new NotImplementedException(); }
        public void SetPositionY(int y) { throw new NotImplementedException(); }
        public void SetZoom(double zoom) { throw new NotImplementedException(); }
        public double Zoom { get; set; }
        public void ZoomIn() { throw new NotImplementedException(); }
        public void ZoomOut() { throw new NotImplementedException(); }
        public void ZoomToSelection(Rectangle rc, Point ptScreen) { throw new NotImplementedException(); }
    }
}
