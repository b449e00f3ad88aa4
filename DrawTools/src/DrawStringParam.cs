/*
 * Plain holder for one text run of a title box: the string, the Font object it refers to, and two
 * integer offsets, all public and mutable.
 */
using System.Drawing;

namespace DrawTools
{
    /// <summary>
    /// 标题框中的一段文字：内容、字体，以及在框内的偏移（Width, Height）
    /// </summary>
    public class DrawStringParam
    {
        public DrawStringParam(string text, Font font, int width, int height)
        {
            this.text = text;
            this.font = font;
            Width = width;
            Height = height;
        }
        public string text;
        public Font font;
        public int Width;
        public int Height;
    }
}
