/*
 * Undo/redo command for arranging shapes. The constructor snapshots each shape's rectangle by ID
 * together with the picture position, and NewState snapshots the same IDs afterwards. Undo and
 * Redo hand one snapshot and its saved picture position to Restore. NewState must run before the
 * command is redone; otherwise the after map is empty and Redo changes nothing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DrawTools
{
    /// <summary>
    /// 排列命令类（对齐、间隔、等分、弧形）：保存操作前后各图形的位置和尺寸，按ID恢复
    /// </summary>
    public class CommandChangeState : Command
    {
        /// <summary>
        /// 操作前的位置尺寸（ID -> 矩形）
        /// </summary>
        private Dictionary<int, RectangleF> before = new Dictionary<int, RectangleF>();

        /// <summary>
        /// 操作后的位置尺寸（ID -> 矩形）
        /// </summary>
        private Dictionary<int, RectangleF> after = new Dictionary<int, RectangleF>();

        /// <summary>
        /// 操作后图片的左上角坐标和长宽
        /// </summary>
        private PointF curPicPoint2;
        private SizeF curPicSize2;

        /// <summary>
        /// 排列命令的构造函数
        /// </summary>
        /// <param name="list">操作前选中图形的克隆（ID与原图形相同）；取其中全部图形</param>
        /// <param name="pt">操作前图片的左上角坐标</param>
        /// <param name="se">操作前图片的长宽</param>
        public CommandChangeState(GraphicsList list, PointF pt, SizeF se)
        {
            // IDs key both maps, so if two shapes share an ID only the last one's rectangle is
            // kept.
            for (int i = 0; i < list.Count; i++)
            {
                before[list[i].ID] = new RectangleF(list[i].GetPoint, list[i].GetSize);
            }
            this.curPicPoint = pt;
            this.curPicSize = se;
        }

        /// <summary>
        /// 操作后保存同一批图形的新状态
        /// </summary>
        public void NewState(GraphicsList list, PointF pt, SizeF se)
        {
            after.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                // Only IDs captured before the operation are recorded, so the two snapshots always
                // cover the same shapes.
                if (before.ContainsKey(list[i].ID))
                {
                    after[list[i].ID] = new RectangleF(list[i].GetPoint, list[i].GetSize);
                }
            }
            this.curPicPoint2 = pt;
            this.curPicSize2 = se;
        }

        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            Restore(list, before, this.curPicPoint, this.curPicSize, pt, se);
        }

        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            Restore(list, after, this.curPicPoint2, this.curPicSize2, pt, se);
        }

        /// <summary>
        /// 按ID恢复位置尺寸，再从保存时的图片位置换算到当前图片位置
        /// </summary>
        private void Restore(GraphicsList list, Dictionary<int, RectangleF> state, PointF oldPt, SizeF oldSe, PointF pt, SizeF se)
        {
            RectangleF r;
            for (int i = 0; i < list.Count; i++)
            {
                DrawObject o = list[i];
                // Shapes whose ID is not in the snapshot, such as ones added later, keep their
                // current geometry.
                if (state.TryGetValue(o.ID, out r))
                {
                    o.GetPoint = r.Location;
                    o.GetSize = r.Size;
                    this.ReviseObject(ref o, oldPt, pt, oldSe, se);
                }
            }
        }
    }
}
