/*
 * Places a background bitmap on the drawing area in client pixels and handles zooming and
 * scrolling it. Zoom changes go through ZoomAt, which keeps one client point over the same image
 * point, resizes the rectangle from the bitmap size and then calls AvoidOutOfScreen.
 * ZoomToSelection scales the image so a selection fills the canvas. SetPositionX and SetPositionY
 * only move the rectangle, and Draw paints it with the image or a flat colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrawTools;

namespace KaiwaProjects
{
    /// <summary>
    /// 画布的背景图：原图、缩放比例和图片在画布上的位置（BoundingBox，客户区像素）。
    /// BoundingBox 的大小始终是原图大小乘以 Zoom；缩放时以画布中心（滚轮时以鼠标点）为不动点，
    /// 移动后由 AvoidOutOfScreen 把图片限制在画布内。
    /// </summary>
    public class KP_DrawObject
    {
        /// <summary>
        /// Zoom is clamped to 0.1..10, and each step multiplies or divides it by 1.25.
        /// </summary>
        private const double MinZoom = 0.1;
        private const double MaxZoom = 10;
        private const double ZoomStep = 1.25;

        private DrawArea drawArea;
        private Bitmap bmp;
        private Rectangle boundingRect;
        private double zoom = 1.0;

        public KP_DrawObject(DrawArea drawArea)
        {
            this.drawArea = drawArea;
        }

        /// <summary>
        /// 背景图。设置新图时保持当前缩放比例和位置。
        /// </summary>
        public Bitmap Image
        {
            get { return bmp; }
            set
            {
                bmp = value;
                if (bmp == null)
                {
                    boundingRect = Rectangle.Empty;
                    return;
                }
                // The old position is kept and only the size follows the zoom, e.g. an 800x600
                // image at zoom 1.25 becomes 1000x750, with fractions truncated.
                boundingRect = new Rectangle(boundingRect.Location,
                    new Size((int)(bmp.Width * zoom), (int)(bmp.Height * zoom)));
                AvoidOutOfScreen();
            }
        }

        /// <summary>
        /// 从文件读入背景图（复制一份，不锁住文件）。
        /// </summary>
        public string ImagePath
        {
            set
            {
                using (Bitmap file = new Bitmap(value))
                {
                    Image = new Bitmap(file);
                }
            }
        }

        /// <summary>
        /// 图片在画布上的矩形（已缩放、已滚动），客户区像素。
        /// </summary>
        public Rectangle BoundingBox
        {
            get { return boundingRect; }
            set { boundingRect = value; }
        }

        public Size OriginalSize
        {
            get { return bmp == null ? Size.Empty : bmp.Size; }
        }

        public Size CurrentSize
        {
            get { return boundingRect.Size; }
        }

        /// <summary>
        /// 缩放系数，1 = 100%。
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set { SetZoom(value); }
        }

        public void SetZoom(double zoom)
        {
            ZoomAt(zoom, new Point(drawArea.Width / 2, drawArea.Height / 2));
        }

        public void ZoomIn()
        {
            SetZoom(zoom * ZoomStep);
        }

        public void ZoomOut()
        {
            SetZoom(zoom / ZoomStep);
        }

        /// <summary>
        /// 鼠标滚轮：向前放大，向后缩小，鼠标下的图片点不动。
        /// </summary>
        public void Scroll(object sender, MouseEventArgs e)
        {
            // One step per event whatever the size of Delta; a Delta of 0 does nothing.
            if (e.Delta > 0)
                ZoomAt(zoom * ZoomStep, e.Location);
            else if (e.Delta < 0)
                ZoomAt(zoom / ZoomStep, e.Location);
        }

        /// <summary>
        /// 把框选的屏幕矩形放大到充满画布。rc 为屏幕坐标，ptScreen 为画布原点的屏幕坐标。
        /// </summary>
        public void ZoomToSelection(Rectangle rc, Point ptScreen)
        {
            if (bmp == null || rc.Width <= 0 || rc.Height <= 0)
                return;
            // 选框在画布客户区中的位置
            double x = rc.X - ptScreen.X;
            double y = rc.Y - ptScreen.Y;
            // The smaller ratio makes the whole selection fit, e.g. an 800x600 canvas and a
            // 200x100 selection give min(4, 6) = 4.
            double factor = Math.Min((double)drawArea.Width / rc.Width, (double)drawArea.Height / rc.Height);
            double newZoom = Clamp(zoom * factor);
            // After clamping, factor is recomputed as the ratio actually applied, so the position
            // stays consistent at the zoom limits.
            factor = newZoom / zoom;
            // 选框左上角对应的图片点移到画布左上角
            int left = (int)Math.Round((boundingRect.X - x) * factor);
            int top = (int)Math.Round((boundingRect.Y - y) * factor);
            zoom = newZoom;
            boundingRect = new Rectangle(left, top, (int)(bmp.Width * zoom), (int)(bmp.Height * zoom));
            AvoidOutOfScreen();
        }

        /// <summary>
        /// 滚动条位置（图片左边移出画布的像素数）。
        /// </summary>
        public void SetPositionX(int x)
        {
            // Unlike the zoom methods, this does not call AvoidOutOfScreen.
            boundingRect.X = -x;
        }

        public void SetPositionY(int y)
        {
            boundingRect.Y = -y;
        }

        /// <summary>
        /// 比画布大的图片不让边缘留空，比画布小的图片不移出画布。
        /// </summary>
        public void AvoidOutOfScreen()
        {
            boundingRect.X = Limit(boundingRect.X, drawArea.Width - boundingRect.Width);
            boundingRect.Y = Limit(boundingRect.Y, drawArea.Height - boundingRect.Height);
        }

        /// <summary>
        /// 画布底色，再画背景图（或用背景色填充图片区域）。
        /// </summary>
        public void Draw(Graphics g, bool isLoadBackgroundImage, Color backColor)
        {
            // With no bitmap, only the workspace colour is painted.
            g.Clear(SystemColors.AppWorkspace);
            if (bmp == null)
                return;
            if (isLoadBackgroundImage)
            {
                g.DrawImage(bmp, boundingRect);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, boundingRect);
                }
            }
        }

        private void ZoomAt(double newZoom, Point fixedPoint)
        {
            // With no bitmap, only the zoom is stored, and it is used when Image is next set.
            newZoom = Clamp(newZoom);
            if (bmp == null)
            {
                zoom = newZoom;
                return;
            }
            double factor = newZoom / zoom;
            // Example: a fixed X of 400, an image left of 100 and zoom going from 1 to 1.25 give
            // left = 400 - 300 * 1.25 = 25, so the image point under x 400 stays there.
            int left = (int)Math.Round(fixedPoint.X - (fixedPoint.X - boundingRect.X) * factor);
            int top = (int)Math.Round(fixedPoint.Y - (fixedPoint.Y - boundingRect.Y) * factor);
            zoom = newZoom;
            boundingRect = new Rectangle(left, top, (int)(bmp.Width * zoom), (int)(bmp.Height * zoom));
            AvoidOutOfScreen();
        }

        private static double Clamp(double z)
        {
            return Math.Max(MinZoom, Math.Min(MaxZoom, z));
        }

        /// <summary>
        /// 把位置 pos 限制在 0 与 bound（= 画布尺寸 - 图片尺寸）之间。
        /// </summary>
        private static int Limit(int pos, int bound)
        {
            // If the image is larger than the canvas, bound is negative and pos stays in bound..0,
            // e.g. a canvas of 800 and an image of 1000 give -200..0. If the image is smaller, pos
            // stays in 0..bound, e.g. an image of 500 gives 0..300.
            int min = Math.Min(0, bound);
            int max = Math.Max(0, bound);
            return Math.Max(min, Math.Min(max, pos));
        }
    }
}
