/*
 * Drags out a MyRectangle between the press point and the cursor. SetCorner keeps the origin at
 * the top-left and the size positive whichever way the drag goes. On release, a result under 2
 * pixels in width or height is discarded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 矩形框：按下处和松开处为两个对角
    /// </summary>
    public class RectangleTool : Tool
    {
        MyRectangle rect;
        /// <summary>
        /// Holds the fixed corner, because RectanglePoint itself moves when the drag goes up or
        /// left.
        /// </summary>
        Point startPoint;

        public override void OnMouseDown(ImageCombineViewer v, MouseEventArgs e)
        {
            startPoint = e.Location;
            rect = new MyRectangle();
            rect.RectanglePoint = startPoint;
            AddNewDraw(v, rect);
        }

        public override void OnMouseMove(ImageCombineViewer v, MouseEventArgs e)
        {
            if (rect == null || e.Button != MouseButtons.Left)
                return;
            SetCorner(e.Location);
            v.pictureBox1.Invalidate();
        }

        public override void OnMouseUp(ImageCombineViewer v, MouseEventArgs e)
        {
            if (rect == null)
                return;
            SetCorner(e.Location);
            // 太小的矩形（单击）不留下
            if (rect.RectangleSize.Width < 2 || rect.RectangleSize.Height < 2)
                v.DrawList.Remove(rect);
            rect = null;
            v.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Example: a start of (50,40) and a cursor at (20,70) give origin (20,40) and size 30x30.
        /// </summary>
        void SetCorner(Point p)
        {
            rect.RectanglePoint = new Point(Math.Min(startPoint.X, p.X), Math.Min(startPoint.Y, p.Y));
            rect.RectangleSize = new Size(Math.Abs(p.X - startPoint.X), Math.Abs(p.Y - startPoint.Y));
        }
    }
}
