/*
 * Selects and drags annotations. A press hit-tests the viewer's list, updates the selection and
 * starts a drag; each left-button move shifts every selected Draw; release stops the drag.
 * lastPoint makes each move incremental: a drag through (10,10), (15,12) and (20,20) moves by
 * (5,2) and then by (5,8).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 选择工具：点选批注（按住 Ctrl 多选），拖动移动选中的批注
    /// </summary>
    public class PointerTool : Tool
    {
        bool moving;
        Point lastPoint;

        public override void OnMouseDown(ImageCombineViewer v, MouseEventArgs e)
        {
            Draw d = v.DrawList.HitTest(e.Location);
            if (d == null)
            {
                v.DrawList.UnselectAll();
            }
            else
            {
                // Pressing an already selected item keeps the whole selection, so a group can be
                // dragged together; with Ctrl held, an unselected item joins the selection.
                if (!d.Selected && (Control.ModifierKeys & Keys.Control) == 0)
                    v.DrawList.UnselectAll();
                d.Selected = true;
                moving = true;
                lastPoint = e.Location;
            }
            v.pictureBox1.Invalidate();
        }

        public override void OnMouseMove(ImageCombineViewer v, MouseEventArgs e)
        {
            if (!moving || e.Button != MouseButtons.Left)
                return;
            int dx = e.X - lastPoint.X;
            int dy = e.Y - lastPoint.Y;
            foreach (Draw d in v.DrawList.drawlist)
            {
                if (d.Selected)
                    d.Move(dx, dy);
            }
            lastPoint = e.Location;
            v.pictureBox1.Invalidate();
        }

        public override void OnMouseUp(ImageCombineViewer v, MouseEventArgs e)
        {
            moving = false;
        }
    }
}
