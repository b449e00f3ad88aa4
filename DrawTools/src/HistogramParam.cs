/*
 * Holds one bar or pie slice's colour, text and visibility as public fields that callers read and
 * replace directly.
 */
using System.Drawing;

namespace DrawTools
{
    /// <summary>
    /// 直方图/饼图中一个柱子（扇区）的颜色、文字和是否显示
    /// </summary>
    public class HistogramParam
    {
        public HistogramParam(Color color, string text, bool isShow)
        {
            this.color = color;
            this.text = text;
            this.isShow = isShow;
        }
        public Color color;
        public string text;
        public bool isShow;
    }
}
