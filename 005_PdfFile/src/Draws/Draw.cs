using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;
using PdfFile;
using PdfFile.Draws;
using PdfFile.Tools;

namespace PdfFile.Draws
{
    public class Draw
    {
        public List<Point> GetPointList { get; set; }
        public int OldX;
        public int OldY;
        public void OpenContextMenu(Point p, int loginType) { throw new NotImplementedException(); }
        public Point RectanglePoint;
        public Size RectangleSize;
        public bool Selected;
        public int hasHit(Point p) { throw new NotImplementedException(); }
    }
}
