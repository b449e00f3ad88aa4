/*
 * Base class for the drawing tools. Its three mouse handlers are empty, and subclasses override
 * them. When a press starts a new figure, a subclass calls AddNewDraw, which gives the figure the
 * viewer's current colour, pen width and CurrentPoint, clears the selection and puts the figure on
 * the viewer's list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfFile.Draws;

namespace PdfFile.Tools
{
    /// <summary>
    /// 合图控件画线工具的基类。子类按 ImageCombineViewer.DrawTypes 命名为 PdfFile.Tools.&lt;类型&gt;Tool，
    /// 由控件通过反射创建。
    /// </summary>
    public class Tool
    {
        /// <summary>
        /// 按下鼠标时控件的滚动位置
        /// </summary>
        public Point CurrentPoint { get; set; }

        /// <summary>
        /// 本程序集中是否有名为 PdfFile.Tools.name 的工具
        /// </summary>
        public bool IsExistTool(string name)
        {
            // Looks the name up only in this assembly and only as a full class name, so the caller
            // must pass the class name itself, such as "LineTool".
            return typeof(Tool).Assembly.GetType("PdfFile.Tools." + name) != null;
        }

        public virtual void OnMouseDown(ImageCombineViewer v, MouseEventArgs e) { }
        public virtual void OnMouseMove(ImageCombineViewer v, MouseEventArgs e) { }
        public virtual void OnMouseUp(ImageCombineViewer v, MouseEventArgs e) { }

        /// <summary>
        /// 新批注取控件当前的颜色、线宽和滚动位置，加到批注集合最上层
        /// </summary>
        protected void AddNewDraw(ImageCombineViewer v, Draw d)
        {
            d.PenColor = v.currentColor;
            d.PenWidth = v.currentpenWidth;
            d.OldX = CurrentPoint.X;
            d.OldY = CurrentPoint.Y;
            d.Viewer = v;
            v.DrawList.UnselectAll();
            v.DrawList.Add(d);
            v.pictureBox1.Invalidate();
        }
    }
}
