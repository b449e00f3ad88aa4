/*
 * Builds a Polygon one click at a time. The first press creates it with two copies of the point;
 * the last copy is a rubber-band vertex that mouse moves keep on the cursor. Each later press
 * fixes that vertex and adds a new one. There is no mouse-up handler, so the figure stays in
 * progress until it is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 多边形：每次单击加一个顶点，鼠标移动时最后一条边跟着鼠标；
    /// 有三个以上顶点时单击第一个顶点附近结束
    /// </summary>
    public class PolygonTool : Tool
    {
        Polygon polygon;

        public override void OnMouseDown(ImageCombineViewer v, MouseEventArgs e)
        {
            // A polygon that was removed from the viewer's list in the meantime is abandoned, and
            // a new one is started.
            if (polygon == null || !v.DrawList.drawlist.Contains(polygon))
            {
                polygon = new Polygon();
                polygon.GetPointList.Add(e.Location);
                // 最后一个点跟随鼠标
                polygon.GetPointList.Add(e.Location);
                AddNewDraw(v, polygon);
                return;
            }
            int last = polygon.GetPointList.Count - 1;
            Point first = polygon.GetPointList[0];
            // Closing needs last >= 3, meaning at least three fixed vertices besides the
            // rubber-band one, and a press within 6 pixels of the first vertex on each axis. The
            // rubber-band point is then dropped and the polygon stays as drawn.
            if (last >= 3 && Math.Abs(e.X - first.X) <= 6 && Math.Abs(e.Y - first.Y) <= 6)
            {
                polygon.GetPointList.RemoveAt(last);
                polygon = null;
            }
            else
            {
                polygon.GetPointList[last] = e.Location;
                polygon.GetPointList.Add(e.Location);
            }
            v.pictureBox1.Invalidate();
        }

        public override void OnMouseMove(ImageCombineViewer v, MouseEventArgs e)
        {
            if (polygon == null)
                return;
            polygon.GetPointList[polygon.GetPointList.Count - 1] = e.Location;
            v.pictureBox1.Invalidate();
        }
    }
}
