/*
 * A placement tool: a press inside the page runs CreateUnitMatrix and switches back to the
 * pointer, and presses outside do nothing. It adds nothing through AddNewObject, so the base
 * mouse-up does nothing.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 在页面上点击后按对话框设置把座位排成行列（矩阵）。
    /// </summary>
    public class ToolLine : ToolObject
    {
        public ToolLine()
        {
            Cursor = Cursors.Cross;
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            if (!isOutSide(drawArea, e.Location))
                return;
            drawArea.drawAreaDoc.CreateUnitMatrix();
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }
    }
}
