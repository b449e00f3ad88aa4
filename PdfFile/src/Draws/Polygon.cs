/*
 * Closed version of Curve. Its path returns to the first point, and points inside the shape count
 * as hits in addition to the outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PdfFile.Draws
{
    /// <summary>
    /// 多边形：闭合的曲线，内部也可点选
    /// </summary>
    public class Polygon : Curve
    {
        protected override GraphicsPath GetPath()
        {
            GraphicsPath path = base.GetPath();
            path.CloseFigure();
            return path;
        }

        public override int hasHit(Point p)
        {
            using (GraphicsPath path = GetPath())
            {
                // An interior needs at least three points. Otherwise the outline test of Curve
                // decides.
                if (GetPointList.Count > 2 && path.IsVisible(p))
                    return 0;
            }
            return base.hasHit(p);
        }
    }
}
