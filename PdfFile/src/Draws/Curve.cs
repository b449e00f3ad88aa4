/*
 * Open polyline annotation built from GetPointList. GetPath is the single source of the shape for
 * both painting and hit testing, so Polygon changes both by overriding it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PdfFile.Draws
{
    /// <summary>
    /// 曲线（CurveTool 的手绘线，LineTool 的两点直线）
    /// </summary>
    public class Curve : Draw
    {
        /// <summary>
        /// 点连成的路径，Polygon 闭合
        /// </summary>
        protected virtual GraphicsPath GetPath()
        {
            GraphicsPath path = new GraphicsPath();
            // A single point adds nothing, so the path stays empty.
            if (GetPointList.Count > 1)
                path.AddLines(GetPointList.ToArray());
            return path;
        }

        public override void Paint(Graphics g)
        {
            if (GetPointList.Count < 2)
                return;
            using (Pen pen = new Pen(PenColor, PenWidth))
            using (GraphicsPath path = GetPath())
            {
                pen.LineJoin = LineJoin.Round;
                g.DrawPath(pen, path);
            }
            // Only the first and last points get handles, not the intermediate ones.
            if (Selected)
                DrawTracker(g, new Point[] { GetPointList[0], GetPointList[GetPointList.Count - 1] });
        }

        public override int hasHit(Point p)
        {
            if (GetPointList.Count < 2)
                return -1;
            // The hit pen is 6 pixels wider than the stroke, so a 1-pixel line is hit within about
            // 3.5 pixels on each side.
            using (Pen pen = new Pen(Color.Black, PenWidth + 6))
            using (GraphicsPath path = GetPath())
            {
                return path.IsOutlineVisible(p, pen) ? 0 : -1;
            }
        }

        public override void Move(int dx, int dy)
        {
            // Points are structs held in a list, so each one is replaced with a shifted copy.
            for (int i = 0; i < GetPointList.Count; i++)
                GetPointList[i] = new Point(GetPointList[i].X + dx, GetPointList[i].Y + dy);
        }
    }
}
