/*
 * Rectangle annotation whose bounds come from RectanglePoint and RectangleSize. It paints the
 * outline with corner handles, counts its whole inflated area as a hit, and moves by offsetting
 * its corner.
 */
using System;
using System.Drawing;

namespace PdfFile.Draws
{
    /// <summary>
    /// 矩形框：RectanglePoint 左上角，RectangleSize 大小；右键有菜单
    /// </summary>
    public class MyRectangle : Draw
    {
        Rectangle Bounds
        {
            get { return new Rectangle(RectanglePoint, RectangleSize); }
        }

        public override void Paint(Graphics g)
        {
            using (Pen pen = new Pen(PenColor, PenWidth))
            {
                g.DrawRectangle(pen, Bounds);
            }
            if (Selected)
            {
                Rectangle r = Bounds;
                DrawTracker(g, new Point[] { r.Location, new Point(r.Right, r.Top), new Point(r.Left, r.Bottom), new Point(r.Right, r.Bottom) });
            }
        }

        public override int hasHit(Point p)
        {
            Rectangle r = Bounds;
            // Grows by 3 plus half the pen width on each side, so a width-4 pen hits up to 5
            // pixels outside. Interior points hit too.
            r.Inflate(3 + PenWidth / 2, 3 + PenWidth / 2);
            return r.Contains(p) ? 0 : -1;
        }

        public override void Move(int dx, int dy)
        {
            // Offsets the field directly; the size is unchanged.
            RectanglePoint.Offset(dx, dy);
        }
    }
}
