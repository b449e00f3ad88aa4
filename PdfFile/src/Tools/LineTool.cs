/*
 * Draws a straight segment as a two-point Curve. The press stores the start twice, moves and
 * release overwrite only the second point, and a release at the press point removes the line
 * again.
 */
using System;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 直线：按下处为起点，松开处为终点
    /// </summary>
    public class LineTool : Tool
    {
        Curve line;

        public override void OnMouseDown(ImageCombineViewer v, MouseEventArgs e)
        {
            line = new Curve();
            line.GetPointList.Add(e.Location);
            // The second point exists from the start, so later handlers can assign index 1 instead
            // of appending.
            line.GetPointList.Add(e.Location);
            AddNewDraw(v, line);
        }

        public override void OnMouseMove(ImageCombineViewer v, MouseEventArgs e)
        {
            if (line == null || e.Button != MouseButtons.Left)
                return;
            line.GetPointList[1] = e.Location;
            v.pictureBox1.Invalidate();
        }

        public override void OnMouseUp(ImageCombineViewer v, MouseEventArgs e)
        {
            if (line == null)
                return;
            line.GetPointList[1] = e.Location;
            // 没有拖动的点击不留下批注
            if (line.GetPointList[0] == line.GetPointList[1])
                v.DrawList.Remove(line);
            line = null;
            v.pictureBox1.Invalidate();
        }
    }
}
