/*
 * Builds a freehand stroke. A press starts a Curve at the press point and adds it to the viewer's
 * list. Each left-button move to a new spot appends that point and repaints. Release drops the
 * stroke if it never got a second point. The field holds the stroke in progress between these
 * calls.
 */
using System;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 手绘曲线：按住鼠标移动时记录经过的点
    /// </summary>
    public class CurveTool : Tool
    {
        Curve curve;

        public override void OnMouseDown(ImageCombineViewer v, MouseEventArgs e)
        {
            curve = new Curve();
            curve.GetPointList.Add(e.Location);
            AddNewDraw(v, curve);
        }

        public override void OnMouseMove(ImageCombineViewer v, MouseEventArgs e)
        {
            if (curve == null || e.Button != MouseButtons.Left)
                return;
            // Repeated positions are skipped, so a press and release without moving leaves one
            // point and the stroke is removed.
            if (curve.GetPointList[curve.GetPointList.Count - 1] != e.Location)
            {
                curve.GetPointList.Add(e.Location);
                v.pictureBox1.Invalidate();
            }
        }

        public override void OnMouseUp(ImageCombineViewer v, MouseEventArgs e)
        {
            if (curve == null)
                return;
            if (curve.GetPointList.Count < 2)
                v.DrawList.Remove(curve);
            curve = null;
            v.pictureBox1.Invalidate();
        }
    }
}
