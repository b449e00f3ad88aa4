/*
 * Static color and shape helpers. Two methods blend an RGB color toward white or toward black by a
 * fraction clamped to 0..1, and a third builds a closed rounded-rectangle path from four corner
 * arcs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawTools
{
    /// <summary>
    /// 提供额外颜色的辅助类。
    /// </summary>
    class ColorPaint
    {
        /// <summary>
        /// 加端和颜色。
        /// </summary>
        /// <param name="originalColor">原始颜色</param>
        /// <param name="degree">0~1的浮点数</param>
        /// <returns>加端后的颜色</returns>
        public static Color GetLightColor(Color originalColor, float degree)
        {
            // Clamps degree so that 0 returns the channels unchanged and 1 returns pure white;
            // values outside 0..1 saturate instead of overshooting the byte range.
            degree = degree < 0f ? 0f : degree > 1f ? 1f : degree;
            byte r = originalColor.R, g = originalColor.G, b = originalColor.B;
            // Moves each channel toward 255 and truncates to byte: r = 100 at degree 0.5 gives 155
            // * 0.5 + 100 = 177.5, stored as 177.
            r = (byte)((255 - r) * degree + r);
            g = (byte)((255 - g) * degree + g);
            b = (byte)((255 - b) * degree + b);
            // The three-argument FromArgb produces an opaque color, so the input's alpha is not
            // carried over.
            return Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// 减端和颜色。
        /// </summary>
        /// <param name="originalColor">原始颜色</param>
        /// <param name="degree">0~1的浮点数</param>
        /// <returns>减端后的颜色</returns>
        public static Color GetDarkColor(Color originalColor, float degree)
        {
            degree = degree < 0f ? 0f : degree > 1f ? 1f : degree;
            byte r = originalColor.R, g = originalColor.G, b = originalColor.B;
            // Moves each channel toward 0: r = 200 at degree 0.25 gives -50 + 200 = 150, and
            // degree 1 yields black.
            r = (byte)((0 - r) * degree + r);
            g = (byte)((0 - g) * degree + g);
            b = (byte)((0 - b) * degree + b);
            return Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// 获取圆角矩形的画笔。
        /// </summary>
        /// <param name="bounds">矩形区域</param>
        /// <param name="radius">半径</param>
        /// <returns>画笔</returns>
        public static GraphicsPath GetRoundRectangle(RectangleF bounds, float radius)
        {
            // Each corner arc is drawn inside a diameter-by-diameter square placed in one corner
            // of bounds.
            float diameter = radius * 2;
            GraphicsPath path = new GraphicsPath();
            SizeF asize = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(bounds.Location, asize);
            RectangleF arc2 = new RectangleF(new PointF(bounds.X + bounds.Width - diameter, bounds.Y), asize);
            RectangleF arc3 = new RectangleF(new PointF(bounds.X, bounds.Y + bounds.Height - diameter), asize);
            RectangleF arc4 = new RectangleF(new PointF(bounds.X + bounds.Width - diameter, bounds.Y + bounds.Height - diameter), asize);

            // The arcs run clockwise from the top-left. GraphicsPath joins consecutive arcs with
            // straight segments that form the top, right and bottom edges, and CloseAllFigures
            // adds the left edge.
            path.AddArc(arc, 180, 90);
            path.AddArc(arc2, 270, 90);
            path.AddArc(arc4, 0, 90);
            path.AddArc(arc3, 90, 90);
            path.CloseAllFigures();
            return path;
        }
    }
}
