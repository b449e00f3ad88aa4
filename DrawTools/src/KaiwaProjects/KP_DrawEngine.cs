/*
 * Keeps one BufferedGraphics sized to the drawing area, recreated by CreateDoubleBuffer when the
 * size changes, for callers to draw into through Buffer.
 */
using System.Drawing;
using DrawTools;

namespace KaiwaProjects
{
    /// <summary>
    /// 画布的双缓冲：整幅画面先画进 Buffer，再一次贴到屏幕上。
    /// </summary>
    public class KP_DrawEngine
    {
        private DrawArea drawArea;
        private BufferedGraphicsContext context = new BufferedGraphicsContext();
        private BufferedGraphics buffer;

        public KP_DrawEngine(DrawArea drawArea)
        {
            this.drawArea = drawArea;
        }

        /// <summary>
        /// 当前缓冲（画布尺寸为 0 时为 null）。
        /// </summary>
        public BufferedGraphics Buffer
        {
            get { return buffer; }
        }

        public void CreateDoubleBuffer(int width, int height)
        {
            // The old buffer is released first, so a zero or negative size leaves Buffer null
            // rather than stale.
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
            if (width <= 0 || height <= 0)
                return;
            // The context's maximum is set just above the requested size so the allocation fits
            // within the buffer the context keeps.
            context.MaximumBuffer = new Size(width + 1, height + 1);
            using (Graphics g = drawArea.CreateGraphics())
            {
                buffer = context.Allocate(g, new Rectangle(0, 0, width, height));
            }
        }
    }
}
