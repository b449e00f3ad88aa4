/*
 * Places a new seat where the canvas is clicked. The seat is numbered one past the highest MicID
 * among existing DrawRectangle objects, and its default size is scaled by the document zoom before
 * it is added.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 放置一个座位（话筒单元），编号接在本页已有座位之后，大小随当前缩放。
    /// </summary>
    public class ToolRectangle : ToolObject
    {
        public ToolRectangle()
        {
            Cursor = Cursors.Cross;
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // Clicks for which isOutSide returns false place nothing.
            if (!isOutSide(drawArea, e.Location))
                return;

            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            // Starting at 0 gives the first seat on an empty page MicID 1. Gaps are not reused, so
            // seats 1 and 4 lead to 5.
            int maxId = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is DrawRectangle && list[i].MicID > maxId)
                    maxId = list[i].MicID;
            }

            // Zoom is a percentage, so 150 gives a factor of 1.5 for width and height.
            float zoom = (float)(drawArea.drawAreaDoc.Zoom / 100.0);
            DrawRectangle seat = new DrawRectangle(e.X, e.Y, drawArea);
            seat.MicID = maxId + 1;
            seat.Width = seat.Width * zoom;
            seat.Height = seat.Height * zoom;
            AddNewObject(drawArea, seat);
        }
    }
}
