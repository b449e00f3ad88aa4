/*
 * Base class for canvas tools. A placing tool calls AddNewObject from its mouse-down, which sets
 * added and captures the mouse; the base OnMouseUp then records list[0] as a CommandAdd with the
 * page bounding box, releases capture and returns to the pointer tool. initNum and isOutSide are
 * helpers for subclasses.
 */
using System.Drawing;
using System.Windows.Forms;
using Code;
using Code.DataInfo;

namespace DrawTools
{
    /// <summary>
    /// 画布工具的基类。放置类工具在按下时用 AddNewObject 加入图形，
    /// 随后的 OnMouseUp 把新图形记入撤销历史并回到指针工具。
    /// </summary>
    public abstract class ToolObject
    {
        /// <summary>
        /// 上次松开鼠标后是否加入了图形（点在页面外时什么也不加）。
        /// </summary>
        private bool added;

        /// <summary>
        /// 该工具在画布上的光标。
        /// </summary>
        public Cursor Cursor { get; set; }

        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            // Only while no button is down, so a drag keeps whatever cursor the tool set.
            if (e.Button == MouseButtons.None && Cursor != null)
                drawArea.Cursor = Cursor;
        }

        /// <summary>
        /// 刚加入的图形（列表首项）记入撤销历史，然后回到指针工具；没有加入图形时工具保持不变。
        /// </summary>
        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            if (!added)
                return;
            // Cleared first so that a later mouse-up without a new object does nothing.
            added = false;
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            // list[0] is taken as the object just added.
            list[0].Normalize();
            Rectangle box = drawArea.drawAreaDoc.drawing.BoundingBox;
            drawArea.AddCommandToHistory(new CommandAdd(list[0], box.Location, box.Size));
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// 点是否落在页面（背景图）之内；只有落在页面内才放置图形。
        /// </summary>
        protected bool isOutSide(DrawArea drawArea, Point p)
        {
            return drawArea.drawAreaDoc.drawing.BoundingBox.Contains(p);
        }

        /// <summary>
        /// 新图形属于本页面，成为唯一选中的图形并放在最上层。
        /// </summary>
        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            list.UnselectAll();
            o.Selected = true;
            o.pageid = drawArea.Owner.PageId;
            o.pagename = drawArea.Owner.TitleName;
            list.Add(o);
            added = true;
            // Capture keeps the mouse-up coming to the canvas even if the button is released
            // outside it.
            drawArea.Capture = true;
            drawArea.Refresh();
        }

        /// <summary>
        /// 当前会议所有页面的单位总数，没有单位时按 100 人计。
        /// </summary>
        protected int initNum()
        {
            int total = 0;
            MeetNode meet = RootNodeSingle.GetInstance().CurMeet;
            if (meet != null)
            {
                foreach (BDigForm page in meet.ListNodes)
                {
                    total += page.GetUnitTotal();
                }
            }
            // E.g. pages with 30 and 20 units give 50; no meeting or no units gives 100.
            return total == 0 ? 100 : total;
        }
    }
}
